/*
 * Delegate shape for building a Node from a 3D viewport and a plane hit point.
 */
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
        private delegate Node AddPortalObjectFn(ViewPort3D portal, in Vector2 objPlaneHit);
    }
}

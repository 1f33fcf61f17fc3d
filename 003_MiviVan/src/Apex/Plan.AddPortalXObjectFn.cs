/*
 * Delegate shape for building a Node from a 2D viewport and a pick position.
 */
using System.Windows.Forms;

using MiviVan;

namespace Apex
{
	public partial class Plan
	{
        private delegate Node AddPortal2dObjectFn(ViewPort2D portal2D, in Vector2 pickPos);
	}
}

/*
 * Abstract solid model base that forwards attribute assignment to its base without compression.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcSolidModel : IfcGeometricRepresentationItem
	{

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

/*
 * Abstract tessellated item that only forwards attribute assignment to its base, without
 * compression.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcTessellatedItem : IfcGeometricRepresentationItem
	{

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

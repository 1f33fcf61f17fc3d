/*
 * Abstract base for topological items such as edges and vertices; it forwards assignment to its
 * base without compression.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcTopologicalRepresentationItem : IfcRepresentationItem
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

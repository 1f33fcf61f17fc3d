/*
 * Abstract layer between representations and shape kinds that only forwards attribute reading to
 * the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcShapeModel : IfcRepresentation
    {
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
		}
    }
}

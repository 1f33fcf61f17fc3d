/*
 * Abstract layer for styled representations that only forwards attribute reading to the base.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcStyleModel : IfcRepresentation
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}

/*
 * Abstract base for structural items; it only forwards to the base class and ignores the compress
 * flag.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcStructuralItem : IfcProduct, IStructuralAnalysisDomain
    {

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

        }
    }
}

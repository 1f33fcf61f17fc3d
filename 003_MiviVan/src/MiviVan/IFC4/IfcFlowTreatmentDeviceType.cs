/*
 * Abstract pass-through: the base is called with compress false, and nothing is compressed here.
 */
namespace MiviVan.IFC4
{
    using Apex;

    public abstract class IfcFlowTreatmentDeviceType : IfcDistributionFlowElementType
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}

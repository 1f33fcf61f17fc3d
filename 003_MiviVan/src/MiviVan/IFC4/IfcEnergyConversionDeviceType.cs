/*
 * Abstract pass-through: it forwards to the base with compress always false, so no compression
 * happens at this level, whatever the caller passes.
 */
namespace MiviVan.IFC4
{
    using Apex;

    public abstract class IfcEnergyConversionDeviceType : IfcDistributionFlowElementType
    {
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }
    }
}

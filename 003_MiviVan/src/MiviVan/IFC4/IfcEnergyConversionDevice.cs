/*
 * Adds no attributes of its own. It defers compression past the base read, compresses the
 * sub-nodes once if compress is true, and keeps the inherited archive layout.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcEnergyConversionDevice4)]
    public class IfcEnergyConversionDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCENERGYCONVERSIONDEVICE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
    }
}

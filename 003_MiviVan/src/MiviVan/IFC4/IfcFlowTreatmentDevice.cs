/*
 * Adds no attributes of its own. The base reads with compression off, then the sub-nodes are
 * compressed once when compress is true, and serialization comes unchanged from the base.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcFlowTreatmentDevice4)]
    public class IfcFlowTreatmentDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWTREATMENTDEVICE";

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

/*
 * Adds no attributes of its own. The base read runs uncompressed, then one compression pass
 * follows on request, and serialization is inherited as is.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcFlowStorageDevice4)]
    public class IfcFlowStorageDevice : IfcDistributionFlowElement
    {
        public const string TypeName = "IFCFLOWSTORAGEDEVICE";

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

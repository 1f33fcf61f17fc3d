/*
 * Adds no attributes to the slab. The base reads without compressing, then one compression pass
 * follows when compress is true, and the archive layout is inherited.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcSlabElementedCase4)]
    public class IfcSlabElementedCase : IfcSlab, IBuildingElementsDomain
    {
        public const string TypeName = "IFCSLABELEMENTEDCASE";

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

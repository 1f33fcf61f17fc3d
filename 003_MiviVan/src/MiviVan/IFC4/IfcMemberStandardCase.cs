/*
 * Adds no attributes to the member. The base reads without compressing, then one compression pass
 * runs here on request, and the archive layout is inherited.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcMemberStandardCase4)]
    public class IfcMemberStandardCase : IfcMember, IBuildingElementsDomain
    {
        public const string TypeName = "IFCMEMBERSTANDARDCASE";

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

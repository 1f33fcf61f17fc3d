/*
 * Adds nothing to the wall's attributes. The base read is uncompressed, one compression pass runs
 * here on request, and the archive layout comes from the base.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcWallStandardCase4)]
    public class IfcWallStandardCase : IfcWall, IBuildingElementsDomain
    {
        public const string TypeName = "IFCWALLSTANDARDCASE";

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

/*
 * Adds no attributes to the wall. The base reads with compression off, then the sub-nodes are
 * compressed once if asked, and serialization is inherited unchanged.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcWallElementedCase4)]
    public class IfcWallElementedCase : IfcWall, IBuildingElementsDomain
    {
        public const string TypeName = "IFCWALLELEMENTEDCASE";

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

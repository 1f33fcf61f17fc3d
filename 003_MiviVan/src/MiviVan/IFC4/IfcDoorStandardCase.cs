/*
 * Adds no attributes to the door. It lets the base read its attributes without compressing,
 * compresses the sub-nodes once afterwards when asked, and keeps the inherited serialization
 * unchanged.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcDoorStandardCase4)]
    public class IfcDoorStandardCase : IfcDoor, IBuildingElementsDomain
    {
        public const string TypeName = "IFCDOORSTANDARDCASE";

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

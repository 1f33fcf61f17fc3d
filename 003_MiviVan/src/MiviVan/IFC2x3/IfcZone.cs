/*
 * Group subtype with no attributes of its own. It compresses sub-nodes after the base read only if
 * asked.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcZone)]
    public class IfcZone : IfcGroup
    {
        public const string TypeName = "IFCZONE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}

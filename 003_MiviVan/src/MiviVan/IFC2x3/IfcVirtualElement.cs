/*
 * Element with no attributes of its own. The base reads everything with compression off, and
 * sub-nodes are compressed here when asked.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcVirtualElement)]
    public class IfcVirtualElement : IfcElement
    {
        public const string TypeName = "IFCVIRTUALELEMENT";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}

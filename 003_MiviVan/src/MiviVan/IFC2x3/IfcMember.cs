/*
 * Member element that reads only its base attributes and then compresses its sub nodes on every
 * call.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcMember)]
    public class IfcMember : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCMEMBER";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // This runs regardless of the compress flag.
            CompressSubNodes();
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

/*
 * Column element that reads only its base attributes and then compresses its sub nodes on every
 * call.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcColumn)]
    public class IfcColumn : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCCOLUMN";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // This runs whether or not compress is true.
            CompressSubNodes();
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

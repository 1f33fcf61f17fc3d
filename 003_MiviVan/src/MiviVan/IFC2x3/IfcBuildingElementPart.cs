/*
 * Component part that reads nothing beyond its base, compresses its sub nodes on every call and
 * passes rendering straight to the base.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcBuildingElementPart)]
    public class IfcBuildingElementPart : IfcBuildingElementComponent, IStructuralElementsDomain
    {
        public const String TypeName = "IFCBUILDINGELEMENTPART";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // This is unconditional, so compress false still compresses here.
            CompressSubNodes();
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

/*
 * Plate element, also marked IIfcUsedToDefaultToTransparent, that reads only its base attributes
 * and compresses its sub nodes on every call.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcPlate)]
    public class IfcPlate : IfcBuildingElement, IIfcUsedToDefaultToTransparent, IBuildingElementsDomain
    {
        public const String TypeName = "IFCPLATE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // This runs regardless of compress.
            CompressSubNodes();
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

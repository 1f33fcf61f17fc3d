/*
 * Beam element that reads only its base attributes and then compresses its sub nodes on every
 * call.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcBeam)]
    public class IfcBeam : IfcBuildingElement, IBuildingElementsDomain
    {
        public const String TypeName = "IFCBEAM";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // This runs even when compress is false, unlike IfcActor.
            CompressSubNodes();
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

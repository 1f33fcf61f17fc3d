/*
 * Proxy element that reads an optional composition type from attribute 8, stores it as a nullable
 * byte, archives it after the base data and exposes it as a nullable enum.
 */
using System;
using Apex;
using MiviVan;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcBuildingElementProxy)]
    public class IfcBuildingElementProxy : IfcBuildingElement
    {
        public const String TypeName = "IFCBUILDINGELEMENTPROXY";

        private Nullable<SByte> compositionType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // A missing value stays null, and CompositionType then returns null rather than a
            // default, unlike IfcCovering, which maps null to NOTDEFINED.
            compositionType = GetOptionalEnum<IfcElementCompositionEnum>(8);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref compositionType);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        [ApexResource(340)]
        public IfcElementCompositionEnum? CompositionType => (IfcElementCompositionEnum?)compositionType;
    }
}

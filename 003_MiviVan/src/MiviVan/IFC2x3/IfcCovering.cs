/*
 * Covering element with an optional predefined type at attribute 8, kept as a nullable byte and
 * archived after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcCovering)]
    public class IfcCovering : IfcBuildingElement
    {
        public const String TypeName = "IFCCOVERING";

        private Nullable<SByte> predefinedType;

        [ApexResource(340)]
        public IfcCoveringTypeEnum PredefinedType => predefinedType.HasValue ? (IfcCoveringTypeEnum)predefinedType : IfcCoveringTypeEnum.NOTDEFINED;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            predefinedType = GetOptionalEnum<IfcCoveringTypeEnum>(8);
            // This compresses on every call, whatever the compress flag says.
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }
    }
}

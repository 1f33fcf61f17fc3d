/*
 * Slab element with an optional predefined type at attribute 8, kept as a nullable byte and
 * archived after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcSlab)]
    public class IfcSlab : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCSLAB";

        private Nullable<SByte> predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // A missing value stays null, and PredefinedType then reports NOTDEFINED, so absence
            // and an explicit NOTDEFINED look the same.
            predefinedType = GetOptionalEnum<IfcSlabTypeEnum>(8);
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

        [ApexResource(340)]
        public IfcSlabTypeEnum PredefinedType => predefinedType.HasValue ? (IfcSlabTypeEnum)predefinedType : IfcSlabTypeEnum.NOTDEFINED;
    }
}

/*
 * Railing element with an optional predefined type at attribute 8, kept as a nullable byte and
 * archived after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcRailing)]
    public class IfcRailing : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCRAILING";

        private Nullable<SByte> predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // A missing value stays null, and PredefinedType then reports NOTDEFINED, hiding the
            // difference from an explicit NOTDEFINED.
            predefinedType = GetOptionalEnum<IfcRailingTypeEnum>(8);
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
        public IfcRailingTypeEnum PredefinedType => predefinedType.HasValue ? (IfcRailingTypeEnum)predefinedType : IfcRailingTypeEnum.NOTDEFINED;
    }
}

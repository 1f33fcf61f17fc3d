/*
 * Holds an annotation whose predefined type is read only from files of schema IFC4x3_RC1 or later,
 * and is reported as NOTDEFINED otherwise.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcAnnotation4)]
    public class IfcAnnotation : IfcProduct
    {
        public new const string TypeName = "IFCANNOTATION";

        private sbyte? predefinedType;

        [ApexResource(340, MinSchema = IfcFileSchema.gs.IFC4x3_RC1)]
        public IfcAnnotationTypeEnum? PredefinedType { get { return (IfcAnnotationTypeEnum?)(predefinedType ?? (sbyte)IfcAnnotationTypeEnum.NOTDEFINED); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Older schemas have no attribute at position 7, so the field stays null there.
            if (context.Schema >= IfcFileSchema.gs.IFC4x3_RC1)
                predefinedType = GetOptionalEnum<IfcAnnotationTypeEnum>(7);

            if (compress) CompressSubNodes();
        }
    }
}

/*
 * Stair element with an optional shape type at attribute 8, stored as a nullable byte, archived
 * after the base data and returned as a nullable enum.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcStair)]
    public class IfcStair : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCSTAIR";

        private Nullable<SByte> shapeType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // A missing shape type stays null, and ShapeType does not substitute NOTDEFINED for
            // it.
            shapeType = GetOptionalEnum<IfcStairTypeEnum>(8);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref shapeType);
        }

        protected override void Render(RenderContext context)
        {
            base.Render(context);
        }

        [ApexResource(340)]
        public IfcStairTypeEnum? ShapeType => (IfcStairTypeEnum?)shapeType;
    }
}

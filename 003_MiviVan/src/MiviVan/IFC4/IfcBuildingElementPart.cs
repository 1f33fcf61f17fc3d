/*
 * Reads the part's optional predefined type from attribute index 8 into a nullable sbyte, exposes
 * it cast back to the enum, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcBuildingElementPart4)]
    public class IfcBuildingElementPart : IfcElementComponent, IBuildingComponentsDomain
    {
        public const string TypeName = "IFCBUILDINGELEMENTPART";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcBuildingElementPartTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcBuildingElementPartTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcBuildingElementPartTypeEnum>(this, 8);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref this.predefinedType);
        }
    }
}

/*
 * Reads the projection's optional predefined type from attribute index 8 after the base
 * attributes, stores it in a nullable sbyte, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcProjectionElement4)]
    public class IfcProjectionElement : IfcFeatureElementAddition
    {
        public const string TypeName = "IFCPROJECTIONELEMENT";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcProjectionElementTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcProjectionElementTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // This runs before the optional compression step, which must stay last.
            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcProjectionElementTypeEnum>(this, 8);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Appended after all the base fields, so the archive holds this value last.
            ar.Serialize(ref this.predefinedType);
        }
    }
}

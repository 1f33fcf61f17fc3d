/*
 * Reads the proxy's optional predefined type from attribute index 8 into a nullable sbyte, exposes
 * it cast back to the enum, and writes it to the archive after the base fields.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcBuildingElementProxy4)]
    public class IfcBuildingElementProxy : IfcBuildingElement, IBuildingElementsDomain
    {
        public const string TypeName = "IFCBUILDINGELEMENTPROXY";
        private System.Nullable<sbyte> predefinedType;

        [ApexResource(350)]
        public System.Nullable<IfcBuildingElementProxyTypeEnum> PredefinedType { get { return this.predefinedType.HasValue ? (IfcBuildingElementProxyTypeEnum?)this.predefinedType.Value : null; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // A null result stays null, both through PredefinedType and through Serialize.
            this.predefinedType =
                IfcNode.GetOptionalEnum<IfcBuildingElementProxyTypeEnum>(this, 8);

            if(compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }

        /// <summary>
        /// The base fields are written first, and this field is appended last.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref this.predefinedType);
        }
    }
}

/*
 * Reads the part type's required predefined type from attribute index 9, one past the index used
 * by IfcBuildingElementPart, stores it as an sbyte, and writes it after the base fields in the
 * archive.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcBuildingElementPartType4)]
    public class IfcBuildingElementPartType : IfcElementComponentType
    {
        public const string TypeName = "IFCBUILDINGELEMENTPARTTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcBuildingElementPartTypeEnum PredefinedType { get { return (IfcBuildingElementPartTypeEnum)this.predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base runs with compress false, so no compression happens before index 9 is read
            // below.
            base.AssignAttributes(parent, context, false);

            this.predefinedType =
                IfcNode.GetEnum<IfcBuildingElementPartTypeEnum>(this, 9);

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

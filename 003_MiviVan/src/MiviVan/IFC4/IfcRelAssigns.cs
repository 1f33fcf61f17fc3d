/*
 * A relationship that assigns a set of object definitions, read as required children, plus an
 * optional object type from attribute 5 that is serialized after the base data.
 */
namespace MiviVan.IFC4
{
    using Apex;

    // ReSharper disable once InconsistentNaming
    public abstract class IfcRelAssigns : IfcRelationship
    {

        /// <summary>
        /// Kept as a nullable sbyte; RelatedObjectsType casts it back to IfcObjectTypeEnum and
        /// stays null when the attribute is absent.
        /// </summary>
        private sbyte? relatedObjectsType;

        [ApexResource(320)]
        // ReSharper disable once ConvertToAutoProperty
        public virtual IfcObjectDefinition[] RelatedObjects => this.GetChilds<IfcObjectDefinition>();

        [ApexResource(321)]
        public IfcObjectTypeEnum? RelatedObjectsType => this.relatedObjectsType.HasValue ? (IfcObjectTypeEnum)this.relatedObjectsType : default(IfcObjectTypeEnum?);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.relatedObjectsType = this.GetOptionalEnum<IfcObjectTypeEnum>(5);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.relatedObjectsType);
        }
    }
}

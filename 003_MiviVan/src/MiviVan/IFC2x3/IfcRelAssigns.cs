/*
 * Abstract assignment relationship whose related objects are its object-definition children minus
 * the last one. Its optional related-object type is read from attribute position 5, kept as a
 * nullable sbyte and written after the base data.
 */
using System.Linq;
namespace MiviVan.IFC2x3
{
    public abstract class IfcRelAssigns : IfcRelationship
    {
        private sbyte? relatedObjectsType;

        [Apex.ApexResource(310)]
        public virtual IfcObjectDefinition[] RelatedObjects
        {
            get
            {
                // With 4 children the first 3 are returned. With none, Take receives -1 and yields
                // an empty array.
                return GetChilds<IfcObjectDefinition>().Take(GetChilds<IfcObjectDefinition>().Count() - 1).ToArray();
            }
        }

        [Apex.ApexResource(311)]
        public IfcObjectTypeEnum? RelatedObjectsType
        {
            get
            {
                // No stored type gives null; otherwise the sbyte is cast to IfcObjectTypeEnum.
                if (!relatedObjectsType.HasValue)
                    return null;

                return (IfcObjectTypeEnum)relatedObjectsType.GetValueOrDefault();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            relatedObjectsType = GetOptionalEnum<IfcObjectTypeEnum>(5);
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref relatedObjectsType);
        }
    }
}

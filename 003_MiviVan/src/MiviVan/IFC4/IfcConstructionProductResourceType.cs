/*
 * Reads and archives one construction product resource type: the base reads its attributes without
 * compressing, the required predefined type is read from attribute 11, and only then are sub-nodes
 * compressed if asked.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcConstructionProductResourceType4)]
    public class IfcConstructionProductResourceType : IfcConstructionResourceType, IConstructionManagementDomain
    {
        /// <summary>
        /// IFCCONSTRUCTIONPRODUCTRESOURCETYPE
        /// </summary>
        public const string TypeName = "IFCCONSTRUCTIONPRODUCTRESOURCETYPE";

        /// <summary>
        /// Cast from the enum into one signed byte, so values outside -128 to 127 would not
        /// round-trip.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcConstructionProductResourceTypeEnum PredefinedType
        {
            get => (IfcConstructionProductResourceTypeEnum)predefinedType;
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = (sbyte)GetEnum<IfcConstructionProductResourceTypeEnum>(this, 11);

            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }
}

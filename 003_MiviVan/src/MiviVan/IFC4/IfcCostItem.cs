/*
 * Reads and archives one cost item: the optional predefined type comes from attribute 6 and is
 * archived after the base data, while cost values and cost quantities are looked up among child
 * nodes when read. Unlike the resource classes, the predefined type can also be set.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcCostItem4)]
    public class IfcCostItem : IfcControl
    {
        /// <summary>
        /// IFCCOSTITEM
        /// </summary>
        public const string TypeName = "IFCCOSTITEM";

        private sbyte? predefinedType;

        /// <summary>
        /// An enumeration, specifying properties of the costitem type. IfcCostItemTypeEnum
        /// </summary>
        [ApexResource(340)]
        public IfcCostItemTypeEnum? PredefinedType
        {
            get => (IfcCostItemTypeEnum?)predefinedType;
            // A null value clears the field; otherwise the enum is narrowed to a signed byte.
            set => predefinedType = value == null ? (sbyte?)null : (sbyte)value.Value;
        }

        [ApexResource(341)]
        public IfcCostValue[] CostValues
        {
            get { return GetOptionalChilds<IfcCostValue>(this); }
        }

        [ApexResource(342)]
        public IfcPhysicalQuantity[] CostQuantities
        {
            get { return GetOptionalChilds<IfcPhysicalQuantity>(this); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Read before compression, which happens only once, at the end.
            predefinedType = (sbyte?)GetOptionalEnum<IfcCostItemTypeEnum>(this, 6);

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

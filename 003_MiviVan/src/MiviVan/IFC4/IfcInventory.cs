/*
 * Reads and archives one inventory: AssignAttributes reads attributes 5, 6 and 8 to 10 into fields
 * or child nodes, while jurisdiction and responsible persons are looked up among child nodes on
 * each get. Serialize always writes the type and date, and writes the two cost values only for
 * newer archive versions.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcInventory4)]
    public class IfcInventory : IfcGroup
    {
        /// <summary>
        /// IFCINVENTORY
        /// </summary>
        public const string TypeName = "IFCINVENTORY";

        private string lastUpdateDate;
        /// <summary>
        /// Null when attribute 5 is absent.
        /// </summary>
        private sbyte? predefinedType;
        private IfcCostValue currentValue;
        private IfcCostValue originalValue;

        [ApexResource(330)]
        public IfcInventoryTypeEnum? PredefinedType
        {
            get => (IfcInventoryTypeEnum?)predefinedType;
        }
        
        [ApexResource(331)]
        public IfcActorSelect Jurisdiction
        {
            get { return GetOptionalChild<IfcActorSelect>(this); }
        }

        [ApexResource(332)]
        public IfcPerson[] ResponsiblePersons
        {
            get { return GetOptionalChilds<IfcPerson>(this); }
        }

        [ApexResource(333)]
        public string LastUpdateDate { get => lastUpdateDate; }

        [ApexResource(334)]
        public IfcCostValue CurrentValue { get => currentValue; }

        [ApexResource(335)]
        public IfcCostValue OriginalValue { get => originalValue; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = (sbyte?)GetOptionalEnum<IfcInventoryTypeEnum>(this, 5);
            // Unlike the base call, this passes the caller's compress flag on.
            IfcSelect.AssignAttributes<IfcActorSelect>(this, 6, context, compress);
            // Read from attribute 8, with the third argument as the fallback when it is absent.
            lastUpdateDate = GetOptionalValue(this, 8, "");
            // If the result is not an IfcCostValue, the as cast leaves the field null.
            currentValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 9) as IfcCostValue;
            originalValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 10) as IfcCostValue;

            if (compress)
                CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The type and the date are archived, and from version 61 currentValue and
            // originalValue.
            ar.Serialize(ref predefinedType);
            ar.Serialize(ref lastUpdateDate);
            if (ar.Version > 60)
            {
                // Both cost values are archived together, current before original.
                ar.Serialize(ref currentValue);
                ar.Serialize(ref originalValue);
            }
        }
    }
}

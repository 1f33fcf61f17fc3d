///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcAsset is an aggregation of anything that is valuable, useful or owned, e.g. equipment. It implements the functionality of an IfcGroup and is usually used for sources of energy, materials and personnel.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcAsset4)]
    public class IfcAsset : IfcGroup
    {
        public new const string TypeName = "IFCASSET";
        private string identification;
        private string incorporationDate;
        /// <summary>
        /// The cost values are taken from attributes 6–8, or set to null when absent. They are
        /// serialized from version 61.
        /// </summary>
        private IfcCostValue originalValue;
        private IfcCostValue currentValue;
        private IfcCostValue totalReplacementCost;

        [Apex.ApexResource(330)]
        public string Identification { get { return identification; } }

        [Apex.ApexResource(331)]
        public IfcCostValue OriginalValue { get { return originalValue; } }

        [Apex.ApexResource(332)]
        public IfcCostValue CurrentValue { get { return currentValue; } }

        [Apex.ApexResource(333)]
        public IfcCostValue TotalReplacementCost { get { return totalReplacementCost; } }

        /// <summary>
        /// Owner and User are child nodes 0 and 1. These indices follow from the order in which
        /// AssignAttributes parses the selects at attributes 9 and 10.
        /// </summary>
        [Apex.ApexResource(334)]
        public IfcActorSelect Owner { get { return GetChild<IfcActorSelect>(0); } }

        [Apex.ApexResource(335)]
        public IfcActorSelect User { get { return GetChild<IfcActorSelect>(1); } }

        [Apex.ApexResource(336)]
        public IfcPerson ResponsiblePerson { get { return GetOptionalChild<IfcPerson>(); } }

        [Apex.ApexResource(337)]
        public string IncorporationDate { get { return incorporationDate; } }

        /// <summary>
        /// Child node 3 holds the depreciated value.
        /// </summary>
        [Apex.ApexResource(338)]
        public IfcCostValue DepreciatedValue { get { return GetChild<IfcCostValue>(3); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attribute indices start at 5 because the group's attributes occupy 0–4.
            identification = GetOptionalValue(5, "");
            originalValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 6) as IfcCostValue;
            currentValue = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 7) as IfcCostValue;
            totalReplacementCost = IfcNull.SetOptionalValueAsNull<IfcCostValue>(this, 8) as IfcCostValue;
            // Parses the owner and user selects so they become child nodes.
            AssignAttributes<IfcActorSelect>(9, context, compress);
            AssignAttributes<IfcActorSelect>(10, context, compress);
            incorporationDate = GetOptionalValue(12, "");
            if (compress) CompressSubNodes();
        }

            /// <summary>
            /// The two strings are archived, and from version 61 the three cost values. Actors are
            /// rebuilt from child nodes.
            /// </summary>
            public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.identification);
            ar.Serialize(ref this.incorporationDate);
            if (ar.Version > 60)
            {
                ar.Serialize(ref this.originalValue);
                ar.Serialize(ref this.currentValue);
                ar.Serialize(ref this.totalReplacementCost);
            }
        }
    }
}

///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcAppliedValue indicates a mathematically based value that is subject to formulation or calculation based on rules. IfcAppliedValue supports the association of values from external rule sets enabling the support of a range of calculations include aggregation of component costs, determination of repurchase values, and projection of anticipated maintenance costs.
    /// A Dimensional Exponent value of 1 is assumed if no Dimensional Exponents entity exists.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcAppliedValue4)]
    public class IfcAppliedValue : IfcEntity
    {
        public new const string TypeName = "IFCAPPLIEDVALUE";
        private string description;
        private string applicableDate;
        private string fixedUntilDate;
        private string category;
        private string condition;
        /// <summary>
        /// Nullable so that an omitted operator stays null rather than becoming the first enum
        /// value.
        /// </summary>
        private sbyte? arithmeticOperator;

        [Apex.ApexResource(309)]
        public override string Name { get { return base.Name; } set { base.Name = value; } }

        [Apex.ApexResource(310)]
        public string Description { get { return description; } set { description = value; } }

        /// <summary>
        /// Read from the child nodes rather than a field. It is not written by Serialize.
        /// </summary>
        [Apex.ApexResource(311)]
        public IfcAppliedValueSelect AppliedValue { get { return GetOptionalChild<IfcAppliedValueSelect>(); } }

        /// <summary>
        /// Read from the child nodes. Attribute 3 is never assigned in AssignAttributes.
        /// </summary>
        [Apex.ApexResource(312)]
        public IfcMeasureWithUnit UnitBasis { get { return GetOptionalChild<IfcMeasureWithUnit>(); } }

        [Apex.ApexResource(313)]
        public string ApplicableDate { get { return applicableDate; } set { applicableDate = value; } }

        [Apex.ApexResource(314)]
        public string FixedUntilDate { get { return fixedUntilDate; } set { fixedUntilDate = value; } }

        [Apex.ApexResource(315)]
        public string Category { get { return category; } set { category = value; } }

        [Apex.ApexResource(316)]
        public string Condition { get { return condition; } set { condition = value; } }

        [Apex.ApexResource(317)]
        public IfcArithmeticOperatorEnum? ArithmeticOperator { get { return arithmeticOperator.HasValue ? (IfcArithmeticOperatorEnum?)arithmeticOperator.GetValueOrDefault() : default(IfcArithmeticOperatorEnum?); } }

        /// <summary>
        /// Read lazily from the child nodes. It is not part of the archived fields.
        /// </summary>
        [Apex.ApexResource(318)]
        public IfcAppliedValue[] Components { get { return GetOptionalChilds<IfcAppliedValue>(); } }

        /// <summary>
        /// Absent optional strings become "" rather than null. Attributes 3 and 9 (unit basis and
        /// components) are skipped here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            Name = GetOptionalValue(0, "");
            description = GetOptionalValue(1, "");
            // The applied-value select at attribute 2 is parsed as a child node. This happens
            // before compress, so compression sees it.
            AssignAttributes<IfcAppliedValueSelect>(2, context, compress);
            applicableDate = GetOptionalValue(4, "");
            fixedUntilDate = GetOptionalValue(5, "");
            category = GetOptionalValue(6, "");
            condition = GetOptionalValue(7, "");
            arithmeticOperator = GetOptionalEnum<IfcArithmeticOperatorEnum>(8);
            // Compression runs only after all child selects are assigned.
            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            // Name is not written here. Only the fields declared in this class follow the base
            // data, in this order.
            base.Serialize(ar);
            ar.Serialize(ref this.description);
            ar.Serialize(ref this.applicableDate);
            ar.Serialize(ref this.fixedUntilDate);
            ar.Serialize(ref this.category);
            ar.Serialize(ref this.condition);
            ar.Serialize(ref this.arithmeticOperator);
        }
    }
}

/*
 * Describes four IFC unit entities. Each one reads its attributes from numbered slots of the
 * parsed entity in AssignAttributes, compressing sub-nodes only after the base has run with
 * compression off. In its Serialize, each one writes what the base writes plus any fields it holds
 * itself.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcContextDependentUnit4)]
    public class IfcContextDependentUnit : IfcNamedUnit
    {
        public const string TypeName = "IFCCONTEXTDEPENDENTUNIT";

        [ApexResource(320)]
        public override string Name { get { return base.Name; } set { base.Name = value; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attribute 2, or an empty string when it is absent. This class's Serialize adds
            // nothing, so Name is archived only if the base archives it.
            Name = IfcNode.GetValue(this, 2, "");

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }

    [ApexResource(ClassID.IfcConversionBasedUnit4)]
    public class IfcConversionBasedUnit : IfcNamedUnit
    {
        public const string TypeName = "IFCCONVERSIONBASEDUNIT";

        [ApexResource(315)]
        public override string Name { get { return base.Name; } set { base.Name = value; } }

        [ApexResource(320)]
        public IfcMeasureWithUnit ConversionFactor { get { return GetChild<IfcMeasureWithUnit>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            Name = IfcNode.GetValue(this, 2, "");

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }

    [ApexResource(ClassID.IfcDerivedUnit4)]
    public class IfcDerivedUnit : IfcEntity
    {
        public const string TypeName = "IFCDERIVEDUNIT";

        [ApexResource(310)]
        public IfcDerivedUnitElement[] Elements { get { return GetChilds<IfcDerivedUnitElement>(this); } }

        [ApexResource(311)]
        public IfcDerivedUnitEnum UnitType { get { return (IfcDerivedUnitEnum)unitType; } }

        [ApexResource(312)]
        public string UserDefinedType { get { return userDefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attribute 1, stored as the raw sbyte and cast to IfcDerivedUnitEnum by UnitType.
            // Elements is not stored here; its getter reads the child nodes.
            unitType = GetEnum<IfcDerivedUnitEnum>(this, 1);
            // Optional attribute 2; an empty string stands for its absence.
            userDefinedType = GetOptionalValue(this, 2, "");
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Writes unitType and then userDefinedType after the base fields, so that order is
            // part of the archive layout.
            ar.Serialize(ref unitType);
            ar.Serialize(ref userDefinedType);
        }

        private string userDefinedType;
        private sbyte unitType;
    }

    [ApexResource(ClassID.IfcMonetaryUnit4)]
    public class IfcMonetaryUnit : IfcEntity
    {
        public const string TypeName = "IFCMONETARYUNIT";

        [ApexResource(310)]
        public string Currency { get { return currency; } set { currency = value; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Attribute 0, with an empty string as the default.
            currency = IfcNode.GetValue(this, 0, "");

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref currency);
        }

        private string currency;
    }
}

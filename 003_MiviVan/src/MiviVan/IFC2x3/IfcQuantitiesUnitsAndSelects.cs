/*
 * Maps IFC 2x3 quantity, unit and select entities onto node classes. AssignAttributes fills fields
 * from the entity's positional attributes, calling the base class first where the base reads
 * earlier positions. Serialize passes those fields to an Archive after the base class's data.
 * Quantities expose a raw value and a ScaledValue that multiplies it by the factor CalculateScale
 * derives from the optional child unit, raised to the power 1, 2 or 3 for length, area and volume.
 * CalculateScale follows a conversion-based unit to its measure-with-unit child for a numeric
 * factor and an SI unit, then applies the SI prefix as a power of ten.
 */
using System;
using System.Linq;

using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcQuantityCount)]
    public class IfcQuantityCount : IfcPhysicalSimpleQuantity
    {
        double countValue;
        public const string TypeName = "IFCQUANTITYCOUNT";
        [ApexResource(320)]
        [IfcUnit(IfcUnitAttribute.UnitType.Count)]
        public double CountValue
        {
            get { return countValue; }
        }

        [ApexResource(321)]
        public override double ScaledValue
        {
            // A count has no unit to scale by, so Unit is ignored and the raw value is returned
            // unchanged; for example, 12 stays 12.
            get { return CountValue; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Positions 0 and 1 were taken by the base call for name and description. Position 2
            // is not read here, because the unit is looked up later as a child node through Unit.
            // The value sits at position 3, with 0 passed as the fallback.
            countValue = GetDouble(3, 0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The value is passed after the base class's data, so this order fixes the archive
            // layout for the type; the other quantity classes follow the same pattern.
            ar.SerializeExFloat(ref countValue);
        }

    }
    [ApexResource(ClassID.IfcQuantityVolume)]
    public class IfcQuantityVolume : IfcPhysicalSimpleQuantity
    {
        double volumeValue;
        public const string TypeName = "IFCQUANTITYVOLUME";
        [ApexResource(320)]
        [IfcUnit(IfcUnitAttribute.UnitType.Volume)]
        public double VolumeValue
        {
            get { return volumeValue; }
        }

        [ApexResource(321)]
        public override double ScaledValue
        {
            get
            {
                IfcNamedUnit unit = this.Unit;
                // Volume scales with the cube of the unit's length factor. A unit whose
                // CalculateScale gives 10^-3 yields 10^-9, so 2.5e9 becomes 2.5. Without a unit
                // the value is returned as is.
                var scaleFactor = unit != null ? FloatingExtensions.Pow(unit.CalculateScale(), 3) : 1;
                return scaleFactor * VolumeValue;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Same layout as the other quantities: name and description from the base call, then
            // the value at position 3.
            volumeValue = GetDouble(3, 0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref volumeValue);
        }
    }
    [ApexResource(ClassID.IfcQuantityArea)]
    public class IfcQuantityArea : IfcPhysicalSimpleQuantity
    {
        double areaValue;
        public const string TypeName = "IFCQUANTITYAREA";
        [ApexResource(320)]
        [IfcUnit(IfcUnitAttribute.UnitType.Area)]
        public double AreaValue
        {
            get { return areaValue; }
        }

        [ApexResource(321)]
        public override double ScaledValue
        {
            get
            {
                IfcNamedUnit unit = this.Unit;
                // Area uses the square of the factor: a unit factor of 10^-2 gives 10^-4, so 30000
                // becomes 3.
                var scaleFactor = unit != null ? FloatingExtensions.Pow(unit.CalculateScale(), 2) : 1;
                return scaleFactor * AreaValue;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            areaValue = GetDouble(3, 0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref areaValue);
        }
    }
    [ApexResource(ClassID.IfcQuantityLength)]
    public class IfcQuantityLength : IfcPhysicalSimpleQuantity
    {
        double lengthValue;
        public const string TypeName = "IFCQUANTITYLENGTH";
        [ApexResource(320)]
        [IfcUnit(IfcUnitAttribute.UnitType.Length)]
        public double LengthValue
        {
            get { return lengthValue; }
        }

        [ApexResource(321)]
        public override double ScaledValue
        {
            get
            {
                IfcNamedUnit unit = this.Unit;
                // Length uses the factor once: a conversion factor of 0.3048 turns 10 into 3.048.
                var scaleFactor = unit != null ? unit.CalculateScale() : 1;
                return scaleFactor * LengthValue;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            lengthValue = GetDouble(3, 0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref lengthValue);
        }

    }
    public abstract class IfcPhysicalSimpleQuantity : IfcPhysicalQuantity
    {
        [ApexResource(310)]
        public IfcNamedUnit Unit
        {
            // Read as an optional child; the length, area and volume ScaledValue getters treat a
            // null unit as a factor of 1.
            get { return GetOptionalChild<IfcNamedUnit>(); }
        }

        /// <summary>
        /// The stored value expressed in the scale derived from Unit; each subclass decides the
        /// power to which the unit factor is raised.
        /// </summary>
        public abstract double ScaledValue { get; }
    }
    public abstract class IfcPhysicalQuantity : IfcEntity
    {
        string description;
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcElementQuantity) }; }
        }
        [ApexResource(300)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }
        [ApexResource(301)]
        public string Description
        {
            get { return description; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Unlike the subclasses, this does not call base.AssignAttributes. It reads the name
            // from position 0 and an optional description from position 1, with an empty string
            // passed as the fallback for both.
            Name = GetValue(0, "");
            description = GetOptionalValue(1, "");
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Only description has its own call here; Name gets no Serialize call in this class.
            ar.Serialize(ref description);
        }

    }
    [ApexResource(ClassID.IfcMeasureWithUnit)]
    public class IfcMeasureWithUnit : IfcEntity
    {
        public const string TypeName = "IFCMEASUREWITHUNIT";
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcConversionBasedUnit) }; }
        }
        [ApexResource(301)]
        public IfcValue ValueComponent
        {
            // ValueComponent and UnitComponent are select wrappers built from positions 0 and 1 in
            // AssignAttributes. CalculateScale reads their Value to reach the concrete real,
            // integer or SI unit node.
            get { return GetChild<IfcValue>(); }
        }

        [ApexResource(302)]
        public IfcUnit UnitComponent
        {
            get { return GetChild<IfcUnit>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Base attribute reading is not called; each select child is built from its own
            // position, value first and then unit.
            this.AssignAttributes<IfcValue>(0, context, compress);
            this.AssignAttributes<IfcUnit>(1, context, compress);

            CompressSubNodes();
        }
    }
    [ApexResource(ClassID.IfcConversionBasedUnit)]
    public class IfcConversionBasedUnit : IfcNamedUnit
    {
        public const string TypeName = "IFCCONVERSIONBASEDUNIT";

        [ApexResource(309)]
        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [ApexResource(310)]
        public IfcMeasureWithUnit ConversionFactor
        {
            // CalculateScale takes both the numeric factor and the SI unit from this child.
            get { return GetChild<IfcMeasureWithUnit>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The base call reads the unit type from position 1 before the name is taken from
            // position 2.
            Name = GetValue(2, "");
            CompressSubNodes();
        }
    }
    [ApexResource(ClassID.IfcDerivedUnitElement)]
    public class IfcDerivedUnitElement : IfcEntity
    {
        int exponent;

        public const string TypeName = "IFCDERIVEDUNITELEMENT";

        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcDerivedUnit) }; }
        }

        [ApexResource(301)]
        public IfcNamedUnit Unit
        {
            get { return GetChild<IfcNamedUnit>(); }
        }

        [ApexResource(302)]
        public int Exponent
        {
            get { return exponent; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Position 0 is not read into a field; Unit fetches it as a child node instead. The
            // exponent comes from position 1, with -1 passed as the fallback.
            exponent = GetInt(1, -1);
            ArrangeNode(this, context);
            CompressSubNodes();
        }

        public override string ToString()
        {
            // With no Unit child the null-conditional call yields null, so the text ends right
            // after the equals sign.
            return base.ToString() + "=" + Unit?.ToString();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Archives older than V7 carry no exponent, so for them this call is skipped and the
            // field is left as it is.
            if (ar.Version >= ApexVersion.V7)
            {
                ar.Serialize(ref exponent);
            }
        }


    }
    [ApexResource(ClassID.IfcDimensionalExponents)]
    public class IfcDimensionalExponents : IfcEntity
    {
        public const string TypeName = "IFCDIMENSIONALEXPONENTS";
        int lengthExponent;     
        int massExponent;           
        int timeExponent;        
        int electricCurrentExponent;
        int thermodynamicTemperatureExponent; 
        int amountOfSubstanceExponent; 
        int luminousIntensityExponent;

        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcNamedUnit) }; }
        }
        [ApexResource(301)]
        public int LengthExponent
        {
            get { return lengthExponent; }
        }
        [ApexResource(302)]
        public int MassExponent
        {
            get { return massExponent; }
        }
        [ApexResource(303)]
        public int TimeExponent
        {
            get { return timeExponent; }
        }
        [ApexResource(304)]
        public int ElectricCurrentExponent
        {
            get { return electricCurrentExponent; }
        }
        [ApexResource(305)]
        public int ThermodynamicTemperatureExponent
        {
            get { return thermodynamicTemperatureExponent; }
        }
        [ApexResource(306)]
        public int AmountOfSubstanceExponent
        {
            get { return amountOfSubstanceExponent; }
        }
        [ApexResource(307)]
        public int LuminousIntensityExponent
        {
            get { return luminousIntensityExponent; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The seven exponents come from positions 0 to 6 in this fixed order, and Serialize
            // passes them in the same order.
            lengthExponent = GetInt(0, -1);
            massExponent = GetInt(1, -1);
            timeExponent = GetInt(2, -1);
            electricCurrentExponent = GetInt(3, -1);
            thermodynamicTemperatureExponent = GetInt(4, -1);
            amountOfSubstanceExponent = GetInt(5, -1);
            luminousIntensityExponent = GetInt(6, -1);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref lengthExponent);
            ar.Serialize(ref massExponent);
            ar.Serialize(ref timeExponent);
            ar.Serialize(ref electricCurrentExponent);
            ar.Serialize(ref thermodynamicTemperatureExponent);
            ar.Serialize(ref amountOfSubstanceExponent);
            ar.Serialize(ref luminousIntensityExponent);
        }

    }
    [ApexResource(ClassID.IfcSIUnit)]
    public class IfcSIUnit : IfcNamedUnit
    {
        public const string TypeName = "IFCSIUNIT";
        sbyte name;
        sbyte? prefix;

        [ApexResource(310)]
        public IfcSIPrefix? Prefix
        {
            // The prefix is stored as a nullable sbyte and cast back to the enum here. A missing
            // prefix therefore stays null rather than becoming the enum member with value 0.
            get { return prefix.HasValue ? (IfcSIPrefix?)prefix.Value : null; }
        }

        [ApexResource(311)]
        public IfcSIUnitName Name
        {
            get { return (IfcSIUnitName)name; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // The base call has already read the unit type from position 1; the optional prefix
            // and the name follow at positions 2 and 3. Here sub-nodes are compressed only when
            // compress is set, unlike most classes in this file.
            prefix = GetOptionalEnum<IfcSIPrefix>(2);
            name = GetEnum<IfcSIUnitName>(3);
            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Prefix is passed before name, after the unit type that the base Serialize passes.
            ar.Serialize(ref prefix);
            ar.Serialize(ref name);
        }

        public override string ToString()
        {
            // Builds the class name, then "=", the unit type and " : ". The prefix and a further "
            // : " are added only when a prefix is set, and the unit name comes last.
            return ClassInfo.GetClassName(this) + "=" + UnitType.ToString() + " : " + (prefix == null ? Name.ToString() : Prefix.ToString() + " : " + Name.ToString());
        }

    }


    [ApexResource(ClassID.IfcUnitAssignment)]
    public class IfcUnitAssignment : IfcEntity
    {
        public const string TypeName = "IFCUNITASSIGNMENT";
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcProject) }; }
        }
        [ApexResource(301)]
        public IfcNamedUnit[] Units
        {
            get
            {
                return GetOptionalChilds<IfcNamedUnit>();
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Nothing is read into fields here. When compress is set, the sub-nodes of the units
            // listed through Units are compressed.
            if (compress)
            {
                CompressSubNodes(Units);
            }
        }

    }
    [ApexResource(ClassID.IfcMonetaryUnit)]
    public class IfcMonetaryUnit : IfcEntity
    {
        sbyte currency;
        public const string TypeName = "IFCMONETARYUNIT";
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcUnitAssignment) }; }
        }
        [ApexResource(302)]
        public IfcCurrencyEnum Currency
        {
            get { return (IfcCurrencyEnum)currency; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The currency enum sits at position 0; it is kept as an sbyte and cast back in
            // Currency.
            currency = GetEnum<IfcCurrencyEnum>(0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref currency);
        }

        public override string ToString() {
            return base.ToString() +string.Format("={0}",Currency);
        }
    }
    [ApexResource(ClassID.IfcDerivedUnit)]
    public class IfcDerivedUnit : IfcEntity
    {
        sbyte unitType;
        string userDefinedType;
        public const string TypeName = "IFCDERIVEDUNIT";
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcUnitAssignment) }; }
        }
        [ApexResource(301)]
        public IfcDerivedUnitElement[] Elements
        {
            get { return GetChilds<IfcDerivedUnitElement>(); }
        }
        [ApexResource(302)]
        public IfcDerivedUnitEnum UnitType
        {
            get { return (IfcDerivedUnitEnum)unitType; }
        }
        [ApexResource(303)]
        public string UserDefinedType
        {
            get { return userDefinedType; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Position 0, the list of elements, is not read here; Elements fetches them as child
            // nodes. The user-defined type falls back to an empty string.
            unitType = GetEnum<IfcDerivedUnitEnum>(1);
            userDefinedType = GetValue(2, "");
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref unitType);
            ar.Serialize(ref userDefinedType);
        }

        public override string ToString() {
            return base.ToString() + "=" + UnitType.ToString();
        }
    }
    public abstract class IfcNamedUnit : IfcEntity
    {
        sbyte unitType;
        public override Type[] ParentTypes
        {
            get { return new Type[] { typeof(IfcUnitAssignment) }; }
        }
        /// <summary>
        /// Marked as calculated and fetched as an optional child rather than stored in a field.
        /// </summary>
        [ApexResource(301, Calculated = true)]
        public IfcDimensionalExponents Dimensions
        {
            get { return GetOptionalChild<IfcDimensionalExponents>(); }
        }

        [ApexResource(302)]
        public IfcUnitEnum UnitType
        {
            get { return (IfcUnitEnum)unitType; }
        }

        public double CalculateScale()
        {
            // Starts at 1, so a unit that is neither conversion-based nor SI gets a factor of 1.
            var scale = 1.0;
            IfcSIUnit siUnit = null;
            var conversionUnit = this as IfcConversionBasedUnit;
            if (conversionUnit != null)
            {
                // For a conversion-based unit the factor comes from its measure-with-unit. The
                // numeric value is used only when it is a real or an integer; any other kind
                // leaves it at 1. A prefix is applied only when the unit component is an SI unit.
                // Example: 25.4 with a millimetre unit gives 25.4 * 10^-3 = 0.0254.
                var conversion = conversionUnit.ConversionFactor;
                siUnit = conversion.UnitComponent.Value as IfcSIUnit;
                IfcNode val = conversion.ValueComponent.Value;
                if (val is IfcReal)
                    scale = (val as IfcReal).Value;
                else if (val is IfcInteger)
                    scale = (val as IfcInteger).Value;
            }
            else
                siUnit = this as IfcSIUnit;

            if (siUnit != null)
            {
                // The enum value of the prefix is used directly as the power of ten, for
                // example -3 for milli gives 10^-3; DECA alone is stored as 0, so its exponent 1
                // is given here. No prefix means exponent 0, which gives a factor of 1.
                var prefix = siUnit.Prefix == IfcSIPrefix.DECA ? 1 : siUnit.Prefix != null ? (int)siUnit.Prefix : 0; // size of units
                scale *= Math.Pow(10, prefix);
            }

            return scale;
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Position 1 holds the unit type; position 0, the dimensions, is not read into a
            // field.
            unitType = GetEnum<IfcUnitEnum>(1);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref unitType);
        }
    }
    /// <summary>
    /// These select types add no state or attribute reading of their own.
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyleElementSelect)]
    public class IfcSurfaceStyleElementSelect : IfcSelect
    {
    }
    [ApexResource(ClassID.IfcSymbolStyleSelect)]
    public class IfcSymbolStyleSelect : IfcSelect
    {
    }
    [ApexResource(ClassID.IfcTextFontSelect)]
    public class IfcTextFontSelect : IfcSelect
    {
    }
    [ApexResource(ClassID.IfcTextStyleSelect)]
    public class IfcTextStyleSelect : IfcSelect
    {
    }
    [ApexResource(ClassID.IfcTrimmingSelect)]
    public class IfcTrimmingSelect : IfcSelect
    {
    }
    [ApexResource(ClassID.IfcUnit)]
    public class IfcUnit : IfcSelect, IIfcUnit
    {
        public override Type[] ParentTypes
        {
            get {
                return new Type[] { typeof(IfcIrregularTimeSeries),
                typeof(IfcMeasureWithUnit),
                typeof(IfcPropertyBoundedValue),
                typeof(IfcPropertyEnumeration),
                typeof(IfcPropertyListValue),
                typeof(IfcPropertySingleValue),
                typeof(IfcPropertyTableValue),
                typeof(IfcRegularTimeSeries),
                typeof(IfcTimeSeries),
                typeof(IfcUnitAssignment) }; }
        }

        /// <summary>
        /// Nothing is read here; the concrete unit is reached through the select's Value, as
        /// CalculateScale does with UnitComponent.Value.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
        }
    }
    [ApexResource(ClassID.IfcVectorOrDirection)]
    public class IfcVectorOrDirection : IfcSelect
    {
    }


}

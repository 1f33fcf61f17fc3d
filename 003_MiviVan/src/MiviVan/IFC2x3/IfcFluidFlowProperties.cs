/*
 * Stores a fluid flow property set: its property source, a user-defined source text, five optional
 * single values and six optional time series, with the fluid material and the flow-rate single
 * value held as child nodes. AssignAttributes reads its own attributes by position after the base
 * has read its attributes uncompressed, and compresses sub-nodes once at the end when asked.
 * Serialize writes the base data, then the source enum, its text and the five single values in the
 * order they are read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcFluidFlowProperties)]
    public class IfcFluidFlowProperties : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCFLUIDFLOWPROPERTIES";

        string userDefinedPropertySource;   // Optional
        double? temperatureSingleValue;     // Optional
        double? wetBulbTemperatureSingleValue;  // Optional
        double? flowConditionSingleValue;   // Optional
        double? velocitySingleValue;      // Optional
        double? pressureSingleValue;      // Optional

        /// <summary>
        /// The property source is required and stored as a plain sbyte, so unlike the nullable
        /// enums in sibling types it is never null.
        /// </summary>
        sbyte propertySource;             // Not-Optional
        IfcTimeSeries flowConditionTimeSeries;       // Optional
        IfcTimeSeries velocityTimeSeries;            // Optional
        IfcTimeSeries flowrateTimeSeries;            // Optional
        IfcTimeSeries pressureTimeSeries;            // Optional
        IfcTimeSeries wetBulbTemperatureTimeSeries;  // Optional
        IfcTimeSeries temperatureTimeSeries;         // Optional

        [ApexResource(310)]
        public IfcPropertySourceEnum PropertySource
        {
            get { return (IfcPropertySourceEnum)propertySource; }
        }

        [ApexResource(311)]
        public IfcTimeSeries FlowConditionTimeSeries
        {
            get { return flowConditionTimeSeries; }
        }

        [ApexResource(312)]
        public IfcTimeSeries VelocityTimeSeries
        {
            get { return velocityTimeSeries; }
        }

        [ApexResource(313)]
        public IfcTimeSeries FlowrateTimeSeries
        {
            get { return flowrateTimeSeries; }
        }

        [ApexResource(314)]
        public IfcMaterial Fluid
        {
            // The fluid is the node's IfcMaterial child, not a field.
            get { return GetChild<IfcMaterial>(); }
        }

        [ApexResource(315)]
        public IfcTimeSeries PressureTimeSeries
        {
            get { return pressureTimeSeries; }
        }

        [ApexResource(316)]
        public string UserDefinedPropertySource
        {
            get { return userDefinedPropertySource; }
        }

        [ApexResource(317)]
        public double? TemperatureSingleValue
        {
            get { return temperatureSingleValue; }
        }

        [ApexResource(318)]
        public double? WetBulbTemperatureSingleValue
        {
            get { return wetBulbTemperatureSingleValue; }
        }

        [ApexResource(319)]
        public IfcTimeSeries WetBulbTemperatureTimeSeries
        {
            get { return wetBulbTemperatureTimeSeries; }
        }

        [ApexResource(320)]
        public IfcTimeSeries TemperatureTimeSeries
        {
            get { return temperatureTimeSeries; }
        }

        [ApexResource(321)]
        public IfcDerivedMeasureValue FlowrateSingleValue
        {
            // The flow-rate single value is a child node built from attribute 15, not a stored
            // double like the other single values.
            get { return GetOptionalChild<IfcDerivedMeasureValue>(); }
        }

        [ApexResource(322)]
        public double? FlowConditionSingleValue
        {
            get { return flowConditionSingleValue; }
        }

        [ApexResource(323)]
        public double? VelocitySingleValue
        {
            get { return velocitySingleValue; }
        }

        [ApexResource(324)]
        public double? PressureSingleValue
        {
            get { return pressureSingleValue; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            propertySource = GetEnum<IfcPropertySourceEnum>(4);
            // The result of each time series lookup is cast with as, so anything that is not an
            // IfcTimeSeries leaves the field null.
            flowConditionTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(5) as IfcTimeSeries;
            velocityTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(6) as IfcTimeSeries;
            flowrateTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(7) as IfcTimeSeries;
            pressureTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(9) as IfcTimeSeries;
            userDefinedPropertySource = GetOptionalValue(10, "");
            temperatureSingleValue = GetOptionalDouble(11);
            wetBulbTemperatureSingleValue = GetOptionalDouble(12);
            wetBulbTemperatureTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(13) as IfcTimeSeries;
            temperatureTimeSeries = this.SetOptionalValueAsNull<IfcTimeSeries>(14) as IfcTimeSeries;

            // The derived measure becomes a child node under the caller's compress flag, and
            // FlowrateSingleValue finds it there later.
            AssignAttributes<IfcDerivedMeasureValue>(15, context, compress);

            flowConditionSingleValue = GetOptionalDouble(16);
            velocitySingleValue = GetOptionalDouble(17);
            pressureSingleValue = GetOptionalDouble(18);

            // Compression waits until every attribute, including the child from position 15, has
            // been assigned.
            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // The order of these writes, from the source enum to the pressure value, fixes the
            // archive layout for this type.
            ar.Serialize(ref propertySource);
            ar.Serialize(ref userDefinedPropertySource);
            ar.SerializeExFloat(ref temperatureSingleValue);
            ar.SerializeExFloat(ref wetBulbTemperatureSingleValue);
            ar.SerializeExFloat(ref flowConditionSingleValue);
            ar.SerializeExFloat(ref velocitySingleValue);
            ar.SerializeExFloat(ref pressureSingleValue);
        }
    }
}

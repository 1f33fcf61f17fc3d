/*
 * Stores thermal load data for a space: a ratio, three enums, a maximum and an optional minimum,
 * and three texts read by position from 4 to 13, with the time series looked up as a child node.
 * The base reads its attributes first with compression off, then this class reads its own and
 * compresses sub-nodes once if asked. Serialize writes the same fields in read order after the
 * base data, so the sequence of calls fixes the archive layout.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcSpaceThermalLoadProperties)]
    public class IfcSpaceThermalLoadProperties : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCSPACETHERMALLOADPROPERTIES";

        string sourceDescription;
        string userDefinedThermalLoadSource;
        string userDefinedPropertySource;
        double? applicableValueRatio;
        double? minimumValue;

        /// <summary>
        /// The maximum is required and held as a plain double, while the ratio and the minimum are
        /// nullable.
        /// </summary>
        double maximumValue;

        /// <summary>
        /// The three enums are stored as sbyte and cast back by their getters, so each getter
        /// returns whatever member the stored number maps to.
        /// </summary>
        sbyte thermalLoadSource;
        sbyte propertySource;
        sbyte thermalLoadType;

        
        [ApexResource(310)]
        public double? ApplicableValueRatio
        {
            get { return applicableValueRatio; }
        }

        [ApexResource(311)]
        public IfcThermalLoadSourceEnum ThermalLoadSource
        {
            get { return (IfcThermalLoadSourceEnum)thermalLoadSource; }
        }

        [ApexResource(312)]
        public IfcPropertySourceEnum PropertySource
        {
            get { return (IfcPropertySourceEnum)propertySource; }
        }

        [ApexResource(313)]
        public string SourceDescription
        {
            get { return sourceDescription; }
        }

        [ApexResource(314)]
        public double MaximumValue
        {
            get { return maximumValue; }
        }

        [ApexResource(315)]
        public double? MinimumValue
        {
            get { return minimumValue; }
        }

        [ApexResource(316)]
        public IfcTimeSeries ThermalLoadTimeSeriesValues
        {
            get { return GetOptionalChild<IfcTimeSeries>(); }
        }

        [ApexResource(317)]
        public string UserDefinedThermalLoadSource
        {
            get { return userDefinedThermalLoadSource; }
        }

        [ApexResource(318)]
        public string UserDefinedPropertySource
        {
            get { return userDefinedPropertySource; }
        }

        [ApexResource(319)]
        public IfcThermalLoadTypeEnum ThermalLoadType
        {
            get { return (IfcThermalLoadTypeEnum)thermalLoadType; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            applicableValueRatio = GetOptionalDouble(4);
            thermalLoadSource = GetEnum<IfcThermalLoadSourceEnum>(5);
            propertySource = GetEnum<IfcPropertySourceEnum>(6);
            sourceDescription = GetOptionalValue(7, "");
            // The maximum is read with 0 passed as its fallback.
            maximumValue = GetDouble(8, 0);
            minimumValue = GetOptionalDouble(9);

            // 10 = ThermalLoadTimeSeriesValues
            // Skip to reduce size and speed up simulation

            userDefinedThermalLoadSource = GetOptionalValue(11, "");
            userDefinedPropertySource = GetOptionalValue(12, "");
            thermalLoadType = GetEnum<IfcThermalLoadTypeEnum>(13);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.SerializeExFloat(ref applicableValueRatio);
            ar.Serialize(ref thermalLoadSource);
            ar.Serialize(ref propertySource);
            ar.Serialize(ref sourceDescription);
            // Plain and nullable doubles both go through SerializeExFloat, so the maximum and
            // minimum sit side by side, as they do when read.
            ar.SerializeExFloat(ref maximumValue);
            ar.SerializeExFloat(ref minimumValue);
            ar.Serialize(ref userDefinedThermalLoadSource);
            ar.Serialize(ref userDefinedPropertySource);
            ar.Serialize(ref thermalLoadType);
        }
    }
}

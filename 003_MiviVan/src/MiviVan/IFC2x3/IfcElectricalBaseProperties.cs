/*
 * Holds the electrical ratings of an energy property set: current type, voltage, frequency, four
 * optional current and power figures, and the phase count. AssignAttributes lets the base read its
 * attributes without compressing, then reads positions 6 to 13, and compresses the node's
 * sub-nodes once at the end when asked. Serialize writes the base data and then these eight fields
 * in the same order they are read, so the archive layout depends on that sequence.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcElectricalBaseProperties)]
    public class IfcElectricalBaseProperties : IfcEnergyProperties
    {
        public new const string TypeName = "IFCELECTRICALBASEPROPERTIES";

        /// <summary>
        /// The Optional and Not-Optional notes match the field types: optional attributes use
        /// nullable types, and required ones are read with 0 passed as their fallback.
        /// </summary>
        int inputPhase;                 // Not Optional
        double? fullLoadCurrent;        // Optional
        double? minimumCircuitCurrent;  // Optional
        double? maximumPowerInput;      // Optional
        double? ratedPowerInput;        // Optional

        double inputVoltage;                // Not-Optional
        double inputFrequency;              // Not-Optional
        sbyte? electricCurrentType;         // Optional

        [ApexResource(320)]
        public IfcElectricCurrentEnum? ElectricCurrentType
        {
            // The enum is kept as a nullable sbyte and cast back on each read, so an absent
            // current type stays null rather than becoming an enum member.
            get { return (IfcElectricCurrentEnum?)electricCurrentType; }
        }
        
        [ApexResource(321)]
        public double InputVoltage
        {
            get { return inputVoltage; }
        }

        [ApexResource(322)]
        public double? InputFrequency
        {
            // The stored frequency is a plain double, and the nullable return type only widens it.
            get { return inputFrequency; }
        }

        [ApexResource(323)]
        public double? FullLoadCurrent
        {
            get { return fullLoadCurrent; }
        }

        [ApexResource(324)]
        public double? MinimumCircuitCurrent
        {
            get { return minimumCircuitCurrent; }
        }

        [ApexResource(325)]
        public double? MaximumPowerInput
        {
            get { return maximumPowerInput; }
        }

        [ApexResource(326)]
        public double? RatedPowerInput
        {
            get { return ratedPowerInput; }
        }

        [ApexResource(327)]
        public int InputPhase
        {
            get { return inputPhase; }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            electricCurrentType = GetOptionalEnum<IfcElectricCurrentEnum>(6); ;
            inputVoltage = GetDouble(7, 0);
            inputFrequency = GetDouble(8, 0);
            fullLoadCurrent = GetOptionalDouble(9);
            minimumCircuitCurrent = GetOptionalDouble(10);
            maximumPowerInput = GetOptionalDouble(11);
            ratedPowerInput = GetOptionalDouble(12);
            inputPhase = GetInt(13, 0);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref electricCurrentType);
            ar.SerializeExFloat(ref inputVoltage);
            ar.SerializeExFloat(ref inputFrequency);
            ar.SerializeExFloat(ref fullLoadCurrent);
            ar.SerializeExFloat(ref minimumCircuitCurrent);
            ar.SerializeExFloat(ref maximumPowerInput);
            ar.SerializeExFloat(ref ratedPowerInput);
            ar.Serialize(ref inputPhase);
        }
    }
}

/*
 * Holds one sound value: a frequency read from attribute 5 and a single sound level built from
 * attribute 6 as an IfcDerivedMeasureValue child, with an optional time series also looked up
 * among the children. Only the frequency is archived after the base data.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcSoundValue)]
    public class IfcSoundValue : IfcPropertySetDefinition
    {
        public new const string TypeName = "IFCSOUNDVALUE";

        double frequency;

        [ApexResource(310)]
        public IfcTimeSeries SoundLevelTimeSeries
        {
            get { return GetOptionalChild<IfcTimeSeries>(); }
        }

        [ApexResource(311)]
        public double Frequency
        {
            get { return frequency; }
        }

        [ApexResource(312)]
        public IfcDerivedMeasureValue SoundLevelSingleValue
        {
            get { return GetOptionalChild<IfcDerivedMeasureValue>(); }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            frequency = GetDouble(5, 0);

            // The derived measure becomes a child node rather than a field, which is why
            // SoundLevelSingleValue reads it through GetOptionalChild.
            AssignAttributes<IfcDerivedMeasureValue>(6, context, compress);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.SerializeExFloat(ref frequency);
        }
    }
}

/*
 * Holds a volume quantity read from attribute 3, defaulting to 0, with a formula from attribute 4.
 * Unlike the length quantity, ScaledValue cubes the unit scale. The archive stores a double from
 * version 15 on and a rounded float before that.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcQuantityVolume4)]
    // ReSharper disable once InconsistentNaming
    public class IfcQuantityVolume : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYVOLUME";

        private string formula;
        private double volumeValue;

        [ApexResource(330)]
        public double VolumeValue { get => this.volumeValue; set => this.volumeValue = value; }

        [ApexResource(331)]
        public string Formula { get => this.formula; set => this.formula = value; }

        public override double ScaledValue
        {
            get
            {
                var unit = this.Unit;
                // The scale is cubed because volume grows with the cube of length: a scale of
                // 0.001 gives 0.000000001, so 2,000,000,000 becomes 2. Without a unit the factor
                // stays 1.0.
                return (unit == null ? 1.0 : FloatingExtensions.Pow(unit.CalculateScale(), 3d)) * this.VolumeValue;
            }
        }
                
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.volumeValue = this.GetDouble(3, 0d);
            this.formula = this.GetOptionalValue(4, string.Empty);
            if (compress)
            {
                this.CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            if (ar.Version >= 15)
            {
                ar.Serialize(ref this.volumeValue);
            }
            else
            {
                // Rounded to 7 decimals, then cast to float; the field is overwritten with that
                // float, so older archives keep only float precision.
                var value = (float)Math.Round(this.volumeValue, 7);
                ar.Serialize(ref value);
                this.volumeValue = value;
            }

            ar.Serialize(ref this.formula);
        }
    }
}

/*
 * Holds a length quantity: the raw value from attribute 3, which is 0 when absent, and a formula
 * from attribute 4. ScaledValue applies the unit's scale. Archives of version 15 and later store
 * the value as a double and older ones as a float, with the formula written last in both.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcQuantityLength4)]
    // ReSharper disable once InconsistentNaming
    public class IfcQuantityLength : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYLENGTH";

        private string formula;
        private double lengthValue;

        [ApexResource(330)]
        public double LengthValue { get => this.lengthValue; set => this.lengthValue = value; }

        [ApexResource(331)]
        public string Formula { get => this.formula; set => this.formula = value; }

        public override double ScaledValue
        {
            get
            {
                var unit = this.Unit;
                // With no unit the factor is 1.0; a unit scale of 0.001 and a length of 2500 give
                // 2.5.
                return (unit == null ? 1.0 : unit.CalculateScale()) * this.LengthValue;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.lengthValue = this.GetDouble(3, 0d);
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
                ar.Serialize(ref this.lengthValue);
            }
            else
            {
                // Rounds to 7 decimal places before narrowing to float. The float is written back
                // into the field, so after a pass in the older format the field holds only float
                // precision.
                var value = (float)Math.Round(this.lengthValue, 7);
                ar.Serialize(ref value);
                this.lengthValue = value;
            }

            ar.Serialize(ref this.formula);
        }
    }
}

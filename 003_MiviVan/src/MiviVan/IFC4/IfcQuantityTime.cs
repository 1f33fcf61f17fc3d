/*
 * Holds a time quantity: the raw value from attribute 3, which defaults to 0, and a formula from
 * attribute 4. ScaledValue multiplies by the unit scale. The value is stored as a double for
 * archive version 15 and above and as a float before that.
 */
namespace MiviVan.IFC4
{
    using Apex;

    [ApexResource(ClassID.IfcQuantityTime4)]
    // ReSharper disable once InconsistentNaming
    public class IfcQuantityTime : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYTIME";

        private string formula;
        private double timeValue;

        [ApexResource(330)]
        public double TimeValue { get => this.timeValue; set => this.timeValue = value; }

        [ApexResource(331)]
        public string Formula { get => this.formula; set => this.formula = value; }

        public override double ScaledValue
        {
            get
            {
                var unit = this.Unit;
                // A missing unit means a factor of 1.0; a scale of 60 and a value of 2 give 120.
                return (unit == null ? 1.0 : unit.CalculateScale()) * this.TimeValue;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.timeValue = this.GetDouble(3, 0d);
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
                ar.Serialize(ref this.timeValue);
            }
            else
            {
                // Rounding to 7 places comes before the float cast. The field then takes the float
                // value, so it carries float precision after an older-format read or write.
                var value = (float)System.Math.Round(this.timeValue, 7);
                ar.Serialize(ref value);
                this.timeValue = value;
            }

            ar.Serialize(ref this.formula);
        }
    }
}

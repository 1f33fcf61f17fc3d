/*
 * Holds a weight quantity: the value from attribute 3 (0 when absent) and a formula from attribute
 * 4. ScaledValue multiplies by the unit scale, and Serialize picks a double or a float by archive
 * version, writing the formula last.
 */
namespace MiviVan.IFC4
{
    using System;
    using Apex;

    [ApexResource(ClassID.IfcQuantityWeight4)]
    // ReSharper disable once InconsistentNaming
    public class IfcQuantityWeight : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYWEIGHT";

        private string formula;
        private double weightValue;

        [ApexResource(330)]
        public double WeightValue { get => this.weightValue; set => this.weightValue = value; }

        [ApexResource(331)]
        public string Formula { get => this.formula; set => this.formula = value; }

        public override double ScaledValue
        {
            get
            {
                var unit = this.Unit;
                // The unit scale is applied linearly; a scale of 0.001 and a weight of 4500 give
                // 4.5, and no unit means 1.0.
                return (unit == null ? 1.0 : unit.CalculateScale()) * this.WeightValue;
            }
        }
                
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.weightValue = this.GetDouble(3, 0d);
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
                ar.Serialize(ref this.weightValue);
            }
            else
            {
                // Older archives hold a float, so the value is rounded to 7 places, narrowed, and
                // the narrowed value is stored back in the field.
                var value = (float)Math.Round(this.weightValue, 7);
                ar.Serialize(ref value);
                this.weightValue = value;
            }

            ar.Serialize(ref this.formula);
        }
    }
}

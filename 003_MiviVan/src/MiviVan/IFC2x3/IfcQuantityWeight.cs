namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcQuantityWeight)]
    public class IfcQuantityWeight : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYWEIGHT";

        double weightValue;

        [ApexResource(320)]
        [IfcUnitAttribute(IfcUnitAttribute.UnitType.Weight)]
        public double WeightValue { get { return weightValue; } }

        /// <summary>
        /// With no unit the scale is 1; a unit scale of 1000 turns 2.5 into 2500.
        /// </summary>
        [ApexResource(321)]
        public override double ScaledValue { get { return (Unit?.CalculateScale() ?? 1.0) * WeightValue; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Attribute 3 holds the weight, after the base attributes.
            weightValue = GetDouble(this, 3);
            // the Unit could be a Simple Unit or complex unit. 
            // any ApexResource should go in IfcPhysicalQuantity if it's something all sub-types have, and which we have resources to display
            // as there is no Complex Unit resource yet, and we assume the Unit only WeightValue effects the scale, we compress Unit away.
            CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The weight is written after the base fields, and loading relies on this order.
            ar.SerializeExFloat(ref weightValue);
        }
    }
}

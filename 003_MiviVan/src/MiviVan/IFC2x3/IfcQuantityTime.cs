namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcQuantityTime)]
    public class IfcQuantityTime : IfcPhysicalSimpleQuantity
    {
        public const string TypeName = "IFCQUANTITYTIME";

        double timeValue;

        [ApexResource(320)]
        [IfcUnitAttribute(IfcUnitAttribute.UnitType.Time)]
        public double TimeValue { get { return timeValue; } }

        /// <summary>
        /// With no unit the scale is 1, so the raw value is returned; a unit scale of 60 turns 2
        /// into 120.
        /// </summary>
        [ApexResource(321)]
        public override double ScaledValue { get { return (Unit?.CalculateScale() ?? 1.0) * TimeValue; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            // Attribute 3 holds the value, and indices 0 to 2 are handled by the base.
            timeValue = GetDouble(this, 3);
            // the Unit could be a Simple Unit or complex unit. 
            // any ApexResource should go in IfcPhysicalQuantity if it's something all sub-types have, and which we have resources to display
            // as there is no Complex Unit resource yet, and we assume the Unit only effects the scale, we compress Unit away.
            CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The value is stored after the base fields; this order must stay fixed for loading.
            ar.SerializeExFloat(ref timeValue);
        }
    }
}

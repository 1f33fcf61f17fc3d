/*
 * Maps an IFC2x3 reinforcing mesh onto eight numeric fields. Two optional mesh dimensions come
 * first, followed by a longitudinal and a transverse value for each of bar diameter, cross-section
 * area and spacing. AssignAttributes reads them from positional attributes 9 to 16 after the base
 * class. Serialize streams them after the base fields in that same order, and the archive layout
 * depends on that order.
 */
using Apex;


namespace MiviVan.IFC2x3
{
    ////////////////////////////////////////
    // IfcReinforcingMesh INSTANCES
    ////////////////////////////////////////

    [ApexResource(ClassID.IfcReinforcingMesh)]
    public class IfcReinforcingMesh : IfcReinforcingElement, IStructuralElementsDomain
    {
        public const string TypeName = "IFCREINFORCINGMESH";

        /// <summary>
        /// Nullable, like meshWidth, because both come from optional positions; the six bar
        /// measures below are plain doubles.
        /// </summary>
        private double? meshLength;
        private double? meshWidth;
        private double longitudinalBarNominalDiameter;
        private double transverseBarNominalDiameter;
        private double longitudinalBarCrossSectionArea;
        private double transverseBarCrossSectionArea;
        private double longitudinalBarSpacing;
        private double transverseBarSpacing;

        #region attributes

        [ApexResource(350)]
        public double? MeshLength { get { return meshLength; } }

        [ApexResource(351)]
        public double? MeshWidth { get { return meshWidth; } }

        [ApexResource(352)]
        public double LongitudinalBarNominalDiameter { get { return longitudinalBarNominalDiameter; } }

        [ApexResource(353)]
        public double TransverseBarNominalDiameter { get { return transverseBarNominalDiameter; } }

        [ApexResource(354)]
        public double LongitudinalBarCrossSectionArea { get { return longitudinalBarCrossSectionArea; } }

        [ApexResource(355)]
        public double TransverseBarCrossSectionArea { get { return transverseBarCrossSectionArea; } }

        [ApexResource(356)]
        public double LongitudinalBarSpacing { get { return longitudinalBarSpacing; } }

        [ApexResource(357)]
        public double TransverseBarSpacing { get { return transverseBarSpacing; } }

        #endregion attributes

        #region initialization overrides

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passes false and compresses at the end instead, so sub-nodes are compressed after
            // this class has read its own attributes.
            base.AssignAttributes(parent, context, false);

            // Optional positions 9 and 10 use GetOptionalDouble with no fallback argument, so the
            // length and width can stay null.
            this.meshLength = GetOptionalDouble(this, 9);
            this.meshWidth = GetOptionalDouble(this, 10);
            // Positions 11 to 16 alternate longitudinal and transverse: diameter at 11 and 12,
            // area at 13 and 14, spacing at 15 and 16. Each of these required reads passes 0.0 as
            // the fallback to GetDouble.
            this.longitudinalBarNominalDiameter = GetDouble(this, 11, 0.0);
            this.transverseBarNominalDiameter = GetDouble(this, 12, 0.0);
            this.longitudinalBarCrossSectionArea = GetDouble(this, 13, 0.0);
            this.transverseBarCrossSectionArea = GetDouble(this, 14, 0.0);
            this.longitudinalBarSpacing = GetDouble(this, 15, 0.0);
            this.transverseBarSpacing = GetDouble(this, 16, 0.0);

            if (compress)
                CompressSubNodes(this);
        }

        #endregion initialization overrides
        #region serialization overrides

        public override void Serialize(Apex.Archive ar)
        {
            // Base data goes first. The eight blocks follow in reading order, and the two nullable
            // ones go through the double? overload of SerializeExFloat.
            base.Serialize(ar);
        {
            double? localValue = this.meshLength;
            ar.SerializeExFloat(ref localValue);
            this.meshLength = localValue;
        }
        {
            double? localValue = this.meshWidth;
            ar.SerializeExFloat(ref localValue);
            this.meshWidth = localValue;
        }
        {
            double localValue = this.longitudinalBarNominalDiameter;
            ar.SerializeExFloat(ref localValue);
            this.longitudinalBarNominalDiameter = localValue;
        }
        {
            double localValue = this.transverseBarNominalDiameter;
            ar.SerializeExFloat(ref localValue);
            this.transverseBarNominalDiameter = localValue;
        }
        {
            double localValue = this.longitudinalBarCrossSectionArea;
            ar.SerializeExFloat(ref localValue);
            this.longitudinalBarCrossSectionArea = localValue;
        }
        {
            double localValue = this.transverseBarCrossSectionArea;
            ar.SerializeExFloat(ref localValue);
            this.transverseBarCrossSectionArea = localValue;
        }
        {
            double localValue = this.longitudinalBarSpacing;
            ar.SerializeExFloat(ref localValue);
            this.longitudinalBarSpacing = localValue;
        }
        {
            double localValue = this.transverseBarSpacing;
            ar.SerializeExFloat(ref localValue);
            this.transverseBarSpacing = localValue;
        }
        }
        #endregion serialization overrides
    }
}

/*
 * Reads a tendon's type and measurements from attribute positions 9 through 16, after the base
 * reads, which include the steel grade at position 8. The type is stored as an sbyte and cast back
 * on read. Nominal diameter and cross-section area are plain doubles, while tension force,
 * prestress, friction coefficient, anchorage slip and minimum curvature radius are nullable so
 * they can be absent. Serialize writes all of them in the order they are read, with the doubles
 * going through SerializeExFloat.
 */
namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcTendon)]
    public class IfcTendon : IfcReinforcingElement, IStructuralElementsDomain
    {
        public const string TypeName = "IFCTENDON";

        /// <summary>
        /// These optional measurements are nullable, so a missing attribute leaves the property
        /// without a value rather than zero.
        /// </summary>
        private double? tensionForce;

        private double? preStress;

        private double? frictionCoefficient;

        private double? anchorageSlip;

        private double? minCurvatureRadius;

        /// <summary>
        /// Nominal diameter and cross-section area are required and read with GetDouble, so they
        /// are plain doubles with no absent state.
        /// </summary>
        private double nominalDiameter;

        private double crossSectionArea;

        private sbyte predefinedType;

        [Apex.ApexResource(350)]
        public IfcTendonTypeEnum PredefinedType
        {
            get
            {
                return (IfcTendonTypeEnum)predefinedType;
            }
        }

        [Apex.ApexResource(351)]
        public double NominalDiameter
        {
            get
            {
                return nominalDiameter;
            }
        }

        [Apex.ApexResource(352)]
        public double CrossSectionArea
        {
            get
            {
                return crossSectionArea;
            }
        }

        [Apex.ApexResource(353)]
        public double? TensionForce
        {
            get
            {
                return tensionForce;
            }
        }

        [Apex.ApexResource(354)]
        public double? PreStress
        {
            get
            {
                return preStress;
            }
        }

        [Apex.ApexResource(355)]
        public double? FrictionCoefficient
        {
            get
            {
                return frictionCoefficient;
            }
        }

        [Apex.ApexResource(356)]
        public double? AnchorageSlip
        {
            get
            {
                return anchorageSlip;
            }
        }

        [Apex.ApexResource(357)]
        public double? MinCurvatureRadius
        {
            get
            {
                return minCurvatureRadius;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Positions 9 to 16 continue straight on from the steel grade at position 8, which the
            // base class reads.
            predefinedType = GetEnum<IfcTendonTypeEnum>(9);
            nominalDiameter = GetDouble(10);
            crossSectionArea = GetDouble(11);
            tensionForce = GetOptionalDouble(12);
            preStress = GetOptionalDouble(13);
            frictionCoefficient = GetOptionalDouble(14);
            anchorageSlip = GetOptionalDouble(15);
            minCurvatureRadius = GetOptionalDouble(16);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            // The write order here matches the read order above, not the order of the resource
            // numbers on the properties.
            ar.Serialize(ref predefinedType);
            ar.SerializeExFloat(ref nominalDiameter);
            ar.SerializeExFloat(ref crossSectionArea);
            ar.SerializeExFloat(ref tensionForce);
            ar.SerializeExFloat(ref preStress);
            ar.SerializeExFloat(ref frictionCoefficient);
            ar.SerializeExFloat(ref anchorageSlip);
            ar.SerializeExFloat(ref minCurvatureRadius);
        }
    }
}

/*
 * A spot light extends the positional light, so the base chain reads attributes 0 to 8 before this
 * class reads 10 to 12. The orientation at 9 is found as a child direction. Its three values are
 * archived after all positional fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLightSourceSpot4)]
    public class IfcLightSourceSpot : IfcLightSourcePositional
    {
        public const string TypeName = "IFCLIGHTSOURCESPOT";

        /// <summary>
        /// Null when attribute 10 is absent, whereas the spread and beam angles are required
        /// doubles.
        /// </summary>
        double? concentrationExponent;
        double spreadAngle;
        double beamWidthAngle;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            concentrationExponent = GetOptionalDouble(10);
            spreadAngle = GetDouble(11);
            beamWidthAngle = GetDouble(12);
            if (compress)
                CompressSubNodes();
		}
		public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref concentrationExponent);
            ar.SerializeExFloat(ref spreadAngle);
            ar.SerializeExFloat(ref beamWidthAngle);
		}
        [ApexResource(330)]
        public IfcDirection Orientation { get { return GetChild<IfcDirection>(); } }
        [ApexResource(331)]
        public double? ConcentrationExponent { get { return concentrationExponent; } }
        [ApexResource(332)]
        public double SpreadAngle { get { return spreadAngle; } }
        [ApexResource(333)]
        public double BeamWidthAngle { get { return beamWidthAngle; } }
    }
}

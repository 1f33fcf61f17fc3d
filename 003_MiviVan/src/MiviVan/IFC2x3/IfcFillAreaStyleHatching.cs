/*
 * Models a hatching fill style built from a curve style for the lines, a select for the distance
 * to the next line, two optional reference points and a line angle. AssignAttributes reads the
 * select from attribute 1, the points from 2 and 3, and the angle from 4. HatchLineAppearance and
 * StartOfNextHatchLine are child lookups that run on every read, while the points and the angle
 * are cached in fields.
 */
using System;
using Apex;

namespace MiviVan.IFC2x3
{
    [Serializable]
    [ApexResource(ClassID.IfcFillAreaStyleHatching)]
    public class IfcFillAreaStyleHatching : IfcGeometricRepresentationItem
    {
        public new const string TypeName = "IFCFILLAREASTYLEHATCHING";

        #region Attributes

        private Double hatchLineAngle; // : IfcPlaneAngleMeasure
        /// <summary>
        /// Null when the attribute is absent or does not hold an IfcCartesianPoint, because the
        /// assignment uses an as-cast.
        /// </summary>
        private IfcCartesianPoint pointOfReferenceHatchLine; // : OPTIONAL IfcCartesianPoint
        private IfcCartesianPoint patternStart; // : OPTIONAL IfcCartesianPoint

        #region Nested Getters

        [ApexResource(310)] // Json: HatchLineAppearance
		public IfcCurveStyle HatchLineAppearance { get { return IfcNode.GetChild<IfcCurveStyle>(this); } }
        [ApexResource(311)] // Json: StartOfNextHatchLine
		public IfcHatchLineDistanceSelect StartOfNextHatchLine { get { return IfcNode.GetChild<IfcHatchLineDistanceSelect>(this); } }
        [ApexResource(312)] // Json: PointOfReferenceHatchLine
		public IfcCartesianPoint PointOfReferenceHatchLine { get { return pointOfReferenceHatchLine; } }
        [ApexResource(313)] // Json: PatternStart
		public IfcCartesianPoint PatternStart { get { return patternStart; } }
        [ApexResource(314)] // Json: HatchLineAngle
		public Double HatchLineAngle { get { return hatchLineAngle; } }

		#endregion

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, Boolean compress)
		{
			base.AssignAttributes(parent, context, false);

			IfcSelect.AssignAttributes<IfcHatchLineDistanceSelect>(this, 1, context, compress);
			// The as-cast turns any returned value that is not an IfcCartesianPoint into null, so
			// PointOfReferenceHatchLine can be null even when attribute 2 is present.
			pointOfReferenceHatchLine = IfcNull.SetOptionalValueAsNull<IfcCartesianPoint>(this, 2) as IfcCartesianPoint;
			patternStart = IfcNull.SetOptionalValueAsNull<IfcCartesianPoint>(this, 3) as IfcCartesianPoint;
			hatchLineAngle = IfcNode.GetDouble(this, 4);

			if (compress) { IfcNode.CompressSubNodes(this); }
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// Of this class's fields, only the angle is written after the base's data. The two
			// point fields are not part of the archive.
			ar.SerializeExFloat(ref hatchLineAngle);
		}
	}
}

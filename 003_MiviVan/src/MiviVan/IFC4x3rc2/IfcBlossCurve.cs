/*
 * Represents a planar bloss transition curve read from an IFC node. AssignAttributes takes the
 * placement child and reads the length and radius from attributes 1 and 2. Serialize writes those
 * two values after the base data. RawCurve evaluates a point through the shared bloss formula.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2 {
	[ApexResource(ClassID.IfcBlossCurve_4x3rc2)]
	public class IfcBlossCurve : IfcCurve {
		public const string TypeName = "IFCBLOSSCURVE";

		IfcAxis2Placement position;
		[ApexResource(310)]
		public IfcAxis2Placement Position { get { return position; } }

		double curveLength;
		[ApexResource(312)]
		public double CurveLength { get { return curveLength; } }

		double radius;
		[ApexResource(314)]
		public double Radius { get { return radius; } }

		public override int Dim { get { return 2; } }

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {
			// The base call passes false so that sub-nodes are compressed only after the placement
			// and both values have been read here.
			base.AssignAttributes(parent, context, false);
			this.position = GetChild<IfcAxis2Placement>();
			this.curveLength = GetDouble(this, 1);
			this.radius = GetDouble(this, 2);

			if (compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Archives before version 61 hold neither the length nor the radius.
			if (ar.Version > 60) {
				ar.Serialize(ref curveLength);
				ar.Serialize(ref radius);
			}
		}

		/// <summary>
		/// Uses only its arguments (distance s, length L, radius R) and no instance state.
		/// </summary>
		internal static WideVector2 RawCurve(double s, double L, double R)
			=> IfcTransitionCurveSegment2D.RawBloss(s, L, R);
	}
}

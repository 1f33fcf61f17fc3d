using Apex;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc3;
using System;
using System.Linq;

namespace MiviVan.IFC4x3rc2 {
	/// <summary>
	/// <para>
	/// A spiral in which the curvature is directly proportional to the arc length. The curvature of the clothoid is
	/// then given by 1/r = s/A^2 and the the tangential angle by t = s^2/2A^2, where r is the radius of curvature,
	/// A is the parameter of the clothoid (“Clothoid constant”), s the arc length from the origin to the point under
	/// study and t the angle of the tangent to the clothoid from the horizontal.
	/// The clothoidConstant specifies the scale parameter of the clothoid.
	/// </para>
	/// <para>
	/// Clothoid Geometry (also known as Cornu's Spiral, Euler's Spiral, Griot's Spiral)
	/// Called Cornu's spiral, or the clothoid in German, the curve was introduced by Euler in 1781. He discovered
	/// that if a curve had the property that the radius of curvature at any point was inversely proportional to the
	/// distance along the curve, then the x and y coordinates could be given by a pair of related integrals, now
	/// known as sine and cosine integrals (not related to sine and cosine). Euler discovered that when large values
	/// of the integrals are substituted in his equations, the curves practically converge to two fixed points. Cornu
	/// (1874) applied the curve to optical diffraction phenomena and Craig (1890) applied it to transition curves on
	/// railroads (see Gray 1999). 
	/// </para>
	/// </summary>
	[ApexResource(ClassID.IfcClothoid_4x3rc2)]
	public class IfcClothoid : IfcSpiral, IIfcCurveSegmentCurve {
		public const string TypeName = "IFCCLOTHOID";

		double clothoidConstant;
		/// <summary>
		/// The scale parameter of the clothoid.
		/// </summary>
		[ApexResource(322)]
		public double ClothoidConstant { get { return clothoidConstant; } set { clothoidConstant = value; } }

		/// <summary>
		/// The constant squared, so A = 10 gives 100, the value the closed-form clothoid and the
		/// length-at-radius formula take.
		/// </summary>
		public double A2 => clothoidConstant * clothoidConstant;

		/// <summary>
		/// This parameter form is special in that the curvature a function of t (S) and the
		/// parameters of the clothoid.
		/// </summary>
		protected override Polynomial CurvatureAtArcLengthPoly() {
			// Curvature is linear in arc length with slope A/|A|^3, which equals 1/A^2 with the
			// sign of A kept, so a negative constant turns the spiral the other way. A = 10 gives
			// slope 0.01. A zero constant divides by zero.
			return new Polynomial(new double[] { 0.0, clothoidConstant / Math.Abs(Apex.FloatingExtensions.Pow(clothoidConstant, 3)) });
		}

		public static bool ClothoidAsGeneralSpiral = true;
		public override string ToString() {
			return base.ToString() + " A=" + clothoidConstant.ToString();
		}

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Attribute 1 holds the constant, and it is read after the base attributes.
			this.clothoidConstant = GetDouble(this, 1);
			if (compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Written after the base fields, so reads and writes must keep this same order.
			ar.Serialize(ref clothoidConstant);
		}

		public override int Dim => 2;

		public double UToArcLengthRatio(RenderContext context) => 1d;

		/// <summary>
		/// Draws the points of the spiral's distance-to-position evaluation beside those of the closed-form clothoid, for visual comparison.
		/// </summary>
		internal void CompareDistToRawPosImplementations(RenderContext context, DisplayList dList) {
			// Samples distances from 0 to 50, and both point sets below use the same distances so
			// the two polylines line up point for point.
			var xs = System.Linq.Enumerable.ToList<double>(DetailAwareDistanceSamples(context, 0, 50, 0.3));
			var points = System.Linq.Enumerable.ToList<Vector2>(System.Linq.Enumerable.Select<double, Vector2>(xs, dist => base.DistToRawPos(context, dist).Narrow));
			var originalPoints = System.Linq.Enumerable.ToList<Vector2>(System.Linq.Enumerable.Select<double, Vector2>
				(xs, dist => IfcTransitionCurveSegment2D.RawClothoid(dist, A2).Narrow));
			// An identity transform is pushed so the raw curve coordinates are drawn unscaled, and
			// it is popped again after both polylines.
			context.DDC.dc.PushTransform(0);
			context.DDC.dc.Transform = Matrix.IdScale(1f);
			context.DDC.dc.LineWidth = 1f;
			context.DDC.Colour(System.Drawing.Color.Orange);
			dList.PlacePolyLine(points);
			dList.PlacePolyLine(originalPoints);
			context.DDC.dc.PopTransform(0);
		}

		internal double GetLengthAtRadius(double radius) {
			// Follows from 1/r = s/A^2 with s = A^2/r. A = 10 and radius 50 give a length of 2. A
			// zero radius divides by zero.
			return this.A2 / radius; 
		}
	}
}

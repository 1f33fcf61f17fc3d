/*
 * Parametric curve whose X, Y and Z are polynomials in a parameter t, optionally moved by a
 * placement transform. Points come from evaluating the three polynomials, with the transform
 * applied only once CacheTransform has stored it. Arc length comes from integrating the square
 * root of a lazily built speed-squared polynomial, and ArcLengthToU inverts it by bracketing and
 * bisection. The travel-contribution methods use that inverse to turn an arc length into a
 * parameter and read untransformed coordinates there.
 */
using Apex;
using static Apex.DirectX;
using System.Linq;
using static System.Math;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcPolynomialCurve_4x3rc3)]
	public class IfcPolynomialCurve : IFC4.IfcCurve, IFC4x3rc2.IIfcCurveSegmentCurve
	{
		public const string TypeName = "IFCPOLYNOMIALCURVE";

		private IFC4.IfcPlacement position = null;

		private double[] coefficientsX = null;

		private double[] coefficientsY = null;

		private double[] coefficientsZ = null;

		/// <summary> inv transform baked into coefficients</summary>
		bool transformYet = false;
		/// <summary>
		/// transformYet makes the lookup run once even when there is no Position; transform then
		/// stays null and points are left in local coordinates.
		/// </summary>
		WideMatrix43? transform = null;

		const double rungeKuttaEpsilon = 1e-5;
		/// <summary>
		/// Sum of the squared derivatives of X, Y and Z; it stays null until InitPolynomials builds
		/// it.
		/// </summary>
		Polynomial speedSquaredPoly = null;

		/// <summary>
		/// The dimension follows the placement, so reading Dim needs a Position.
		/// </summary>
		public override int Dim => position.Dim;

		[ApexResource(320)]
		public IFC4.IfcPlacement Position { get => position; }
		[ApexResource(322)]
		public double[] CoefficientsX { get => coefficientsX; }
		[ApexResource(324)]
		public double[] CoefficientsY { get => coefficientsY; }
		[ApexResource(326)]
		public double[] CoefficientsZ { get => coefficientsZ; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base is called with compress false so that subnodes are compressed once, after
			// this class has read its own attributes.
			base.AssignAttributes(parent, context, false);
			position = GetChild<IFC4.IfcPlacement>();
			coefficientsX = GetOptionalDoubleList(this, 1);
			coefficientsY = GetOptionalDoubleList(this, 2);
			coefficientsZ = GetOptionalDoubleList(this, 3);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			// The order of these calls fixes the archive layout; the cached transform and speed
			// polynomial are not archived.
			ar.Serialize(ref position);
			ar.Serialize(ref coefficientsX);
			ar.Serialize(ref coefficientsY);
			ar.Serialize(ref coefficientsZ);
		}

		private int MaxPower()
		{
			return Max(Max(MaxPower(coefficientsX), MaxPower(coefficientsY)), MaxPower(coefficientsZ));
		}
		int MaxPower(double[] coeffs)
		{
			// Scans from the top for the last nonzero coefficient; a null or all-zero array gives
			// 0, and {0,5,1} gives 2.
			if (coeffs == null)
				return 0;
			for (int i = coeffs.Length - 1; i >= 0; i--)
			{
				if (coeffs[i] != 0)
				{
					return i;
				}
			}
			return 0;
		}

		bool IsXLinear => ZeroesExceptNth(coefficientsX, 1);
		bool IsZConstant => MaxPower(coefficientsZ) == 0;

		/// <summary>
		/// We want to catch the most easily ones, so 
		/// </summary>
		bool RepresentsNonDegenerateXYCubic()
		{
			// Matches X = k·t and Y = c·t³ with a constant Z; a null X or Y rules the shape out.
			if (coefficientsX == null || coefficientsY == null || !IsZConstant)
				return false;
			if (!IsXLinear)
				return false; // unhandleable for e.g. X=t^2 Y=t^3
			return ZeroesExceptNth(coefficientsY, 3);
		}

		bool RepresentsNonDegenerateXYParabola()
		{
			if (coefficientsX == null || coefficientsY == null || IsZConstant)
				return false;
			if (!IsXLinear)
				return false; // unhandleable for e.g. X=t^3 Y=t^2
			return ZeroesExceptNth(coefficientsY, 2);
		}

		bool ZeroesExceptNth(double[] coeffs, int nth)
		{
			// True only when index nth is nonzero and every other coefficient is zero, so {0,1}
			// with nth 1 passes and {0,5,1} with nth 2 fails.
			if (nth < 0 || coeffs.Length <= nth)
				return false;
			if (coeffs[nth] == 0)
				return false;
			return coeffs.Count(c => c == 0) == coeffs.Length - 1;
		}

		double XAtT(double t) => Polynomial.Evaluate(coefficientsX, t);

		double YAtT(double t) => Polynomial.Evaluate(coefficientsY, t);

		double ZAtT(double t) => Polynomial.Evaluate(coefficientsZ, t);

		void CacheTransform(RenderContext context)
		{
			if (!transformYet)
			{
				transform = Position?.Transform(context);
				transformYet = true;
			}
		}

		public WideVector3 PosAtT(double t)
		{
			var posOld = new WideVector3(
				XAtT(t),
				YAtT(t),
				ZAtT(t));
			// Until CacheTransform has run, points stay in the curve's local coordinates.
			if (transform == null)
				return posOld;
			return transform.Value.TransformCoord(posOld);
		}

		internal override WideVector3 UToPoint(RenderContext context, double t)
		{
			return PosAtT(t);
		}

		internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards, double? start, double? length)
		{
			// Missing bounds default to the parameter span 0 to 1.
			start = start ?? 0;
			length = length ?? 1;
			var points3d = CurvePoints3D(context, start.Value, length.Value);
			// The 2D projection drops the axis the curve lacks: no X gives (Y, Z), no Y gives (X,
			// Z), otherwise (X, Y).
			if (this.coefficientsX == null)
			{
				return points3d.Select(point => new WideVector2(point.Y, point.Z)).ToArray();
			}
			if (this.coefficientsY == null)
			{
				return points3d.Select(point => point.XZ).ToArray();
			}
			return points3d.Select(point => point.XY).ToArray();
		}

		WideVector3[] CurvePoints3D(RenderContext context, double start, double length)
		{
			CacheTransform(context);

			// The sample count doubles with each power: 2 << n gives 2 points for a line, 4 for
			// linear, 8 for a quadratic and 16 for a cubic, spaced evenly from start to start +
			// length.
			var np = 2 << MaxPower();
			var step = length / (np - 1);
			var result = new WideVector3[np];
			for (int i = 0; i < np; i++)
			{
				var t = start + step * i;
				result[i] = PosAtT(t);
			}
			return result;
		}

		internal override double ArcLengthToU(RenderContext context, double dist)
		{
			double low, high;
			// A positive distance grows the upper parameter bound by doubling until its arc length
			// reaches dist; with X = t alone, arc length equals t, so high = dist is already
			// enough.
			if (dist > 0)
			{
				low = 0;
				high = dist;
				while (true)
				{
					var arcLenUpperGuess = UToArcLength(context, high);
					if (arcLenUpperGuess >= dist)
						break;
					low = arcLenUpperGuess;
					high = high * 2;
				}
			}
			else if (dist == 0)
				return 0;
			else
			{
				// A negative distance mirrors this, doubling the lower bound until its signed arc
				// length falls to dist.
				low = dist;
				high = 0;
				while (true)
				{
					var arcLenLowerGuess = UToArcLength(context, low);
					if (arcLenLowerGuess <= dist)
						break;
					high = arcLenLowerGuess;
					low = low * 2;
				}
			}
			// Bisects the bracket until the arc length at the midpoint is within 0.0001 of dist.
			while (true)
			{
				var mid = (low + high) * 0.5;
				var arcLenMidGuess = UToArcLength(context, mid);

				if (Abs(arcLenMidGuess - dist) < 0.0001)
					return mid;

				if (arcLenMidGuess > dist)
					high = mid;
				else
					low = mid;
			}
		}

		internal override void InitPolynomials(RenderContext a)
		{
			// Built once and then reused, from the raw coefficient arrays without the placement
			// transform.
			if (speedSquaredPoly == null)
			{
				var Xpoly = new Polynomial(coefficientsX);
				var Ypoly = new Polynomial(coefficientsY);
				var Zpoly = new Polynomial(coefficientsZ);

				var Xderiv = Xpoly.Differentiated;
				var Yderiv = Ypoly.Differentiated;
				var Zderiv = Zpoly.Differentiated;

				speedSquaredPoly =
					Xderiv.Squared +
					Yderiv.Squared +
					Zderiv.Squared;
			}
		}

		public double UToArcLength(RenderContext context, double u)
		{
			double F(double x)
			{
				return Sqrt(speedSquaredPoly.Evaluate(x));
			}
			InitPolynomials(context);
			// Integrates speed from 0 to u with adaptive Runge-Kutta (step 0.01, tolerance 1e-5);
			// a negative u integrates over u..0 and negates, so the result is signed. For X = t
			// alone, speed is 1 and u = 3 gives 3.
			if (u < 0)
				return -General.AdaptiveRungeKutta1D(u, 0.0, F, 0.01, rungeKuttaEpsilon);
			return General.AdaptiveRungeKutta1D(0.0, u, F, 0.01, rungeKuttaEpsilon);
		}

		public static void Test()
		{
			// Builds X = t, Y = 5t + t², Z = 2t³ and round-trips the arc length at u = 3 back to a
			// parameter, passing a null context through.
			var p = new IfcPolynomialCurve();
			p.coefficientsX = new double[] { 0, 1 };
			p.coefficientsY = new double[] { 0, 5, 1 };
			p.coefficientsZ = new double[] { 0, 0, 0, 2 };

			var a = p.UToArcLength(null, 3);
			p.ArcLengthToU(null, a);
		}

		internal override double BothTravelContributions(double s)
		{
			// Maps arc length s to a parameter, then returns the distance of the untransformed
			// point from the origin.
			double u = ArcLengthToU(null, s);
			var point = new WideVector3(
				XAtT(u),
				YAtT(u),
				ZAtT(u));
			return point.Length;
		}

		internal override double HorizontalTravelContribution(double s)
		{
			double u = ArcLengthToU(null, s);
			// Uses X and Z for the horizontal part, while the vertical part below reads Y alone.
			var point = new WideVector2(
				XAtT(u),
				ZAtT(u));
			return point.Length;
		}

		internal override double VerticalTravelContribution(double s)
		{
			double u = ArcLengthToU(null, s);
			return YAtT(u);
		}
	}
}

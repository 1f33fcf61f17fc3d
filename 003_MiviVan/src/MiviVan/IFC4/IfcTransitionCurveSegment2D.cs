/*
 * A 2D transition segment between two radii, evaluated from one of six closed-form or series curve
 * families. AssignAttributes reads radii, turning directions and curve type from slots 3 to 7, and
 * Serialize writes them in the same order. GetXZAtT01 picks a signed working radius, evaluates the
 * raw curve in local coordinates with its magnitude, and lays the result along the start
 * direction, mirroring the lateral offset for negative radii.
 */
using System;

using Apex;

namespace MiviVan.IFC4 {
	using DN = IfcNode;


	
	// 2D curves
	/// <summary>IFCTRANSITIONCURVESEGMENT2D</summary>
	[ApexResource(ClassID.IfcTransitionCurveSegment2D)]
	public partial class IfcTransitionCurveSegment2D : IfcCurveSegment2D {
		
		/// <summary>IFC3x3 TypeName</summary>
		public new const string TypeName = "IFCTRANSITIONCURVESEGMENT2D";
	
		/// <summary>IFCTRANSITIONCURVESEGMENT2D.StartRadius : OPTIONAL IFCLENGTHMEASURE</summary>
		[ApexResource(330)]
		public double? StartRadius { get { return startRadius; } }
		System.Nullable<double> startRadius;

		/// <summary>IFCTRANSITIONCURVESEGMENT2D.EndRadius : OPTIONAL IFCLENGTHMEASURE</summary>
		[ApexResource(331)]
		public double? EndRadius { get { return endRadius; } }
		System.Nullable<double> endRadius;

		/// <summary>IFCTRANSITIONCURVESEGMENT2D.IsStartRadiusCCW : IFCBOOLEAN</summary>
		[ApexResource(332)]
		public bool IsStartRadiusCCW { get { return isStartRadiusCCW; } }
		bool isStartRadiusCCW;

		/// <summary>IFCTRANSITIONCURVESEGMENT2D.IsEndRadiusCCW : IFCBOOLEAN</summary>
		[ApexResource(333)]
		public bool IsEndRadiusCCW { get { return isEndRadiusCCW; } }
		bool isEndRadiusCCW;

		/// <summary>IFCTRANSITIONCURVESEGMENT2D.TransitionCurveType : IfcTransitionCurveType</summary>
		[ApexResource(334)]
		public IfcTransitionCurveType TransitionCurveType { get { return (IfcTransitionCurveType)transitionCurveType; } }
		sbyte transitionCurveType;

		public override int Dim { get { return 2; } }
		Apex.WideMatrix43 reflection;
		double bearing;
		bool cachedAlready;

		double WorkingRadius { get {
				// A null or non-positive end radius fails this test, so the start radius is used;
				// StartRadius.Value throws if that is also missing. A counter-clockwise flag makes
				// the result negative.
				if (EndRadius > 0d) {
					var r = EndRadius.Value;
					if (IsEndRadiusCCW)
						r = -r;
					return r;
				}
				var s = StartRadius.Value;
				if (IsStartRadiusCCW)
					s = -s;
				return s;
			} }

		public override void AssignAttributes(DN parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			startRadius = DN.GetOptionalDouble(this, 3);
			endRadius = DN.GetOptionalDouble(this, 4);
			isStartRadiusCCW = DN.GetValue(this, 5, true);
			isEndRadiusCCW = DN.GetValue(this, 6, true);
			transitionCurveType = DN.GetEnum<IfcTransitionCurveType>(this, 7);
			if (compress)
				DN.CompressSubNodes(this);
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref startRadius);
			ar.Serialize(ref endRadius);
			ar.Serialize(ref isStartRadiusCCW);
			ar.Serialize(ref isEndRadiusCCW);
			ar.Serialize(ref transitionCurveType);
		}

		/// <summary>
		/// Every Raw function takes el as distance along the curve, L as its length and R as a
		/// positive radius, and returns local X along and Y across the start direction; types not
		/// listed throw.
		/// </summary>
		internal static WideVector2 RawCurve(IfcTransitionCurveType type, double el, double L, double R) {
			switch (type) {
				case IfcTransitionCurveType.BIQUADRATICPARABOLA: return RawBiquadraticParabola(el, L, R);
				case IfcTransitionCurveType.BLOSSCURVE: return RawBloss(el, L, R);
				case IfcTransitionCurveType.CLOTHOIDCURVE: return RawClothoid(el, L, R);
				case IfcTransitionCurveType.COSINECURVE: return RawCosine(el, L, R);
				case IfcTransitionCurveType.CUBICPARABOLA: return RawCubicParabola(el, L, R);
				case IfcTransitionCurveType.SINECURVE: return RawSine(el, L, R);
				default: throw new ArgumentException(string.Format("unimplemented curve type {0}", type));
			}
		}

		#region Transition curves

		internal static WideVector2 RawSine(double el, double L, double R) {
			var c = new WideVector2();
			// Both terms vanish at el = 0 (t = 0, sin 0 = 0), so the curve starts at the local
			// origin.
			var t = 2d * Math.PI * el / L;
			c.X = el * (1d - L * L / (32d * Math.PI.Pow(4d) * R * R));
			var da = 3 * t.Pow(5d) - 20 * t.Pow(3d) + 30 * t - (240 - 60 * t.Pow(2d)) * Math.Sin(t) + 30 * Math.Cos(t) * Math.Sin(t) + 120 * t * Math.Cos(t);
			c.X -= L.Pow(3d) / (3840d * Math.PI.Pow(5d) * R * R) * da;
			c.Y = 1d / (24d * Math.PI.Pow(3d) * L * R);
			c.Y *= 4d * Math.PI.Pow(3d) * el.Pow(3d) + 3 * L.Pow(3d) * Math.Sin(2 * Math.PI * el / L) - 6 * Math.PI * L * L * el;
			return c;
		}

		internal static WideVector2 RawCubicParabola(double el, double L, double R) {
			WideVector2 c;
			c.X = el;
			// Example: el = L = 100, R = 400 gives Y = 1,000,000 / 240,000 ≈ 4.167.
			c.Y = el.Pow(3d) / (6d * R * L);
			return c;
		}

		internal static WideVector2 RawCosine(double el, double L, double R) {
			WideVector2 c;
			var t = Math.PI * el / L;
			var da = t.Pow(3d) / 3d + t / 2d - Math.Sin(t) * Math.Cos(t) / 2d - 2d * (Math.Sin(t) - t * Math.Cos(t));
			c.X = el - L * L / (8 * Math.PI * Math.PI * R * R) * (L / Math.PI) * da;
			double db = L / (2 * Math.PI * Math.PI * R) * (t * t / 2d + Math.Cos(t) - 1.0);
			// The constant 137/24 cancels -16/3 and -3/8 at t = 0, so Y starts at zero.
			double dar = L.Pow(3d) / (48d * Math.PI.Pow(4d) * R.Pow(3d)) * ((t.Pow(4d) / 4d) + Math.Sin(t).Pow(2d) * Math.Cos(t) / 3d - 16d * Math.Cos(t) / 3d + 3d * t * t * Math.Cos(t) - 6 * t * Math.Sin(t) + 3d * t * t / 4d - 3d * t * Math.Sin(2d * t) / 4d - 3d * Math.Cos(2 * t) / 8d + 137d / 24d);
			c.Y = L * (db - dar);
			return c;
		}

		internal static WideVector2 RawClothoid(double el, double L, double R) {
			// Clothoid parameter A² = L × R; R = 0 makes A² zero and the result a straight line.
			return RawClothoid(el, L * R);
		}

		internal static WideVector2 RawClothoid(double el, double A2) {
			if (A2 == 0d)
				return new WideVector2(el, 0d);

			double r = A2;
			// Truncated power series in t = (el²/A²)²; example el = 100, A² = 40,000 gives t =
			// 0.0625, rx ≈ 0.99844 and X ≈ 99.84.
			double t = (el * el / r).Pow(2d);
			double rx = 1d;
			rx -= t / 40d;
			rx += t.Pow(2d) / 3456d;
			rx -= t.Pow(3d) / 599040d;
			rx += t.Pow(4d) / 175472640d;

			return new WideVector2(el * rx, RawClothoidY(el, A2));
		}

		internal static double RawClothoidY(double el, double A2) {
			if (A2 == 0d)
				return 0d;

			double r = A2;
			double t = (el * el / r).Pow(2d);
			double ry = 1d;
			ry -= t / 56d;
			ry += t.Pow(2d) / 7040d;
			ry -= t.Pow(3d) / 1612800d;
			ry += t.Pow(4d) / 588349440d;
			// With the same inputs, ry ≈ 0.99888 and Y ≈ 4.162, slightly below the cubic
			// parabola's 4.167.
			return el.Pow(3d) * ry / (6d * r);
		}

		internal static WideVector2 RawBloss(double el, double L, double R) {
			WideVector2 c;
			// Polynomial in el up to the 13th power; every term but el vanishes at el = 0.
			c.X = el - el.Pow(7) / (14d * L.Pow(4) * R.Pow(2)) + el.Pow(8) / (18d * L.Pow(5) * R.Pow(2)) - el.Pow(9) / (72d * L.Pow(6) * R.Pow(2)) + el.Pow(13) / (312d * L.Pow(8) * R.Pow(4));
			c.Y = el.Pow(4) / (4d * L.Pow(2) * R.Pow(1)) - el.Pow(5) / (10d * L.Pow(3) * R.Pow(1)) - el.Pow(10) / (60d * L.Pow(6) * R.Pow(3)) + el.Pow(11) / (44d * L.Pow(7) * R.Pow(3));
			return c;
		}

		internal static WideVector2 RawBiquadraticParabola(double el, double L, double R) {
			WideVector2 c;
			c.X = el;
			c.Y = el.Pow(4d) / (6d * R * L * L);
			// Past half the length the curve switches to a second polynomial; at el = L/2 both
			// give Y = L²/(96R), so the halves join without a step.
			if (el > L * .5) {
				c.Y = -c.Y + 2 * el.Pow(3) / (3d * R * L) - el * el / (2 * R) + L * el / (6 * R) - (L * L) / (48d * R);
			}
			return c;
		}
		#endregion

		/// <summary>
		/// The point at the fraction t01 of the transition's length: the curve's local coordinates
		/// laid along the start direction, bending left for a counter-clockwise working radius.
		/// </summary>
		public override WideVector2 GetXZAtT01(RenderContext context, double t01) {
			double r = WorkingRadius;
			// Example: t01 = 0.5, SegmentLength 100, r = -400 evaluates at el = 50 with R = 400; a
			// cubic parabola gives local (50, 0.521), and the negative radius flips the lateral
			// offset.
			WideVector2 local = RawCurve(TransitionCurveType, t01 * SegmentLength, SegmentLength, Math.Abs(r));
			var dir = StartVector(context);
			return StartXY + dir * local.X + dir.Perp * (r < 0 ? -local.Y : local.Y);
		}
	}

    
}

/*
 * Computes geometry for conic curves: points along an elliptical arc placed by the conic's
 * Position, a point count scaled to the arc's length in metres, and area and perimeter figures for
 * a cross section bounded by such an arc. EllipsePoints sizes its output with PointCount and
 * places each point with the Position transform. GetStats builds area from triangle and sector
 * formulas and hands ellipse perimeters to SolveEllipseArcLength, which bisects the arc through
 * SolveArcLength and shares a static step counter with it.
 */
namespace MiviVan.IFC2x3
{
	using Apex;
	using static Apex.DirectX;
	using static Apex.DirectX;
	using System;
	using System.Linq;

	public abstract partial class IfcConic : IfcCurve
	{
		/// <summary>
		/// Needs at least one point, because points[0] and points[pointCount - 1] are taken as the
		/// arc's ends, and scale.Length multiplies both axes. For a circle of radius 1, scale
		/// length 1 and uRange π/2, the perimeter is π/2 and the sector area is π/4. From that, the
		/// triangle from the translation to the ends is subtracted and the triangle from the origin
		/// to the ends is added.
		/// </summary>
		public static CrossSectionStats GetStats(double uStartRadians, double axis1, double axis2, double uRange, int pointCount,
			WideVector3[] points, in WideMatrix43 transform, in Vector3 scale)
		{
			double areaCurved, areaScaled, areaInside;
			WideVector2 o = new WideVector2(0.0, 0.0);
			WideVector2 a = points[0].XY;
			WideVector2 b = points[pointCount - 1].XY;
			areaCurved = WideVector2.SignedAreaOfTriangleX2(o, a, b) * (0.5);
			areaScaled = scale.Length;
			WideVector3 translation = transform.Translation;
			o = translation.XY;
			a = points[0].XY;
			b = points[pointCount - 1].XY;
			areaInside = WideVector2.SignedAreaOfTriangleX2(o, a, b) * (0.5);
			if (Math.Abs(axis1 - axis2) < 0.0001)
			{
				double circlePerimeter = axis1 * areaScaled * uRange;
				double circleIsoscelesAreaX2 = (Math.Pow((axis1 * areaScaled), 2) * uRange);
				double circleArea = circleIsoscelesAreaX2 * 0.5;
				double trimmedArea = circleArea - areaInside;
				var stats = new CrossSectionStats();
				stats.OuterPerimeter = circlePerimeter;
				stats.GrossArea = trimmedArea + areaCurved;
				return stats;
			}
			var stats2 = new CrossSectionStats();
			double a0 = axis1 * areaScaled, b0 = axis2 * areaScaled;
			double xStart = uStartRadians;
			double angleArea1 = 0, angleArea2 = 0;

			// An angle past π adds half the ellipse area, πab/2, and is then reduced by π, so the
			// closed-form sector term is only evaluated within the first half turn.
			if (xStart > Math.PI)
			{
				angleArea1 = a0 * b0 * 0.5 * Math.PI;
				xStart -= Math.PI;
			}

			angleArea1 += ((a0 * b0 * 0.5) *

			 (xStart - Math.Atan(((b0 - a0)
				* Math.Sin(2 * xStart)) / (b0 + a0 + ((b0 - a0) * Math.Cos(2 * xStart))))));

			double xEnd = uStartRadians + uRange;

			if (xEnd > Math.PI)
			{
				angleArea2 = a0 * b0 * 0.5 * Math.PI;
				xEnd -= Math.PI;
			}
			angleArea2 += ((a0 * b0 * 0.5) *
			 (xEnd - Math.Atan(((b0 - a0) * Math.Sin(2 * xEnd)) / (b0 + a0 + ((b0 - a0) * Math.Cos(2 * xEnd))))));

			double netGross = (angleArea2 - angleArea1) - areaInside;
			stats2.OuterPerimeter = SolveEllipseArcLength(a0, b0, uStartRadians, uStartRadians + uRange);
			stats2.GrossArea = netGross + areaCurved;
			return stats2;
		}

		internal abstract WideVector3[] ConicPoints3D(RenderContext context, bool backwards, double uStartRadians, double uEndRadians);

		[Apex.ApexResource(301)] public IfcAxis2Placement Position { get { return IfcNode.GetChild<IfcAxis2Placement>(this); } }

		public override int Dim { get { return this.Position.Dim; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 0, context, compress);
		}

		internal WideMatrix43 Transform(RenderContext context)
		{
			var Position = this.Position.Value as IfcPlacement;
			return Position.Transform(context);
		}

		internal static int PointCount(double uRange, double radius)
		{
			double radiusLengthModelUnits = Math.Abs(uRange * radius);
			double radiusLengthMetres = BSPTree.BspUnits.ModelUnitsToMetres(radiusLengthModelUnits);
			int points;
			// An arc under 1 cm gets 4 points, 0.5 m gets 13, and 20 m would ask for 201 and is
			// capped at 91, so the count always lies between 4 and 91.
			if (radiusLengthMetres < 0.1)
				points = (int)Math.Max(radiusLengthMetres * 100, 3) + 1;
			else
				points = (int)Math.Max(radiusLengthMetres * 10, 12) + 1;
			if (points > 91)
			{
				Apex.DirectX.General.ConsoleWriteLine("conic wanted " + points + " points, capping");
				points = 91;
			}
			return points;
		}

		/// <summary>
		/// Points of the conic from uStartRadians to uEndRadians on an ellipse with the two semi
		/// axes, placed by the conic's Position; as many points as PointCount gives.
		/// </summary>
		internal WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double uStartRadians, double uEndRadians, double semiAxis1, double semiAxis2)
		{
			return EllipsePoints(Transform(context), backwards, uStartRadians, uEndRadians, semiAxis1, semiAxis2, out _);
		}

		/// <summary>
		/// Points of an ellipse in its placement from uStart to uEnd radians; t gives each point's
		/// angle, in the order the points are returned.
		/// </summary>
		internal static WideVector3[] EllipsePoints(in WideMatrix43 placement, bool backwards, double uStart, double uEnd, double semiAxis1, double semiAxis2, out double[] t)
		{
			int count = PointCount(uEnd - uStart, Math.Max(semiAxis1, semiAxis2));
			var points = new WideVector3[count];
			t = new double[count];
			for (int i = 0; i < count; i++)
			{
				// When backwards, points are written from the last slot down, so t and points stay
				// paired and t still gives each point's angle. PointCount returns at least 4, so
				// count - 1 is never zero.
				int at = backwards ? count - 1 - i : i;
				double u = uStart + (uEnd - uStart) * i / (count - 1);
				t[at] = u;
				points[at] = placement.TransformCoord(new WideVector3(Math.Cos(u) * semiAxis1, Math.Sin(u) * semiAxis2, 0));
			}
			return points;
		}

		/// <summary>
		/// The length of the ellipse's arc between the points at the angles start and end: the
		/// arc is halved until its chord and the two half chords agree.
		/// </summary>
		static double SolveArcLength(WideVector2 point1, WideVector2 point2, double start, double end, double a, double b)
		{
			steps++;
			double middle = (start + end) * 0.5;
			var pointMiddle = new WideVector2(Math.Cos(middle) * a, Math.Sin(middle) * b);
			double chord = point1.Distance(point2);
			double halves = point1.Distance(pointMiddle) + pointMiddle.Distance(point2);
			// The tolerance becomes relative once halves exceeds 1. After 100000 calls, every
			// further call returns its halves without splitting. For a quarter of a unit circle
			// the chord is about 1.414 and the halves sum to about 1.531, so that arc is split.
			if (halves - chord <= 1e-9 * Math.Max(1.0, halves) || steps > 100000)
				return halves;
			return SolveArcLength(point1, pointMiddle, start, middle, a, b) + SolveArcLength(pointMiddle, point2, middle, end, a, b);
		}

		static int steps;


		public static double SolveEllipseArcLength(double a, double b, double start, double end)
		{
			// Resets the shared counter that SolveArcLength uses to bound its recursion; each
			// solve must start here.
			steps = 0;
			var point1 = new WideVector2(Math.Cos(start) * a, Math.Sin(start) * b);
			var point2 = new WideVector2(Math.Cos(end) * a, Math.Sin(end) * b);
			double result = SolveArcLength(point1, point2, start, end, a, b);

			Console.WriteLine("recursive ellipse arc length" + result + ", steps " + steps);
			return result;
		}
	}
}

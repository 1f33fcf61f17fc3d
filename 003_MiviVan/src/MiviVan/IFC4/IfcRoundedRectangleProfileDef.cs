/*
 * Rounded rectangle profile: the rectangle's size plus a rounding radius from attribute slot 5.
 * GetObjectSpacePoints passes half of XDim and YDim to Build2D, which lays a quarter-circle arc
 * around each of the four corner centres in turn. GetStats derives area and perimeter from the
 * same radius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRoundedRectangleProfileDef4)]
	public partial class IfcRoundedRectangleProfileDef : IfcRectangleProfileDef
	{
		public const string TypeName = "IFCROUNDEDRECTANGLEPROFILEDEF";
		private double roundingRadius;

		[ApexResource(340)]
		public double RoundingRadius => roundingRadius;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			roundingRadius = GetDouble(5);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref roundingRadius);
		}

		internal new static List<WideVector2> Build2D(double x, double y, double radius)
		{
			List<WideVector2> points2D = new List<WideVector2>();
			// Corner centres are inset by the radius. For example, x 2, y 1 and radius 0.5 give
			// (1.5, 0.5), (-1.5, 0.5), (-1.5, -0.5), (1.5, -0.5), visited counter-clockwise from
			// the top right.
			WideVector2 p = new WideVector2(x - radius, y - radius);
			pointAtAngle(in p, 0.0, points2D, radius);
			p = new WideVector2(radius - x, y - radius);
			pointAtAngle(in p, System.Math.PI / 2.0, points2D, radius);
			p = new WideVector2(radius - x, radius - y);
			pointAtAngle(in p, System.Math.PI, points2D, radius);
			p = new WideVector2(x - radius, radius - y);
			pointAtAngle(in p, System.Math.PI * 3.0 / 2.0, points2D, radius);
			return points2D;
		}

		/// <summary>
		/// Adds a quarter of the rounding circle about centre, counter-clockwise from the angle
		/// start; without a radius only the corner itself.
		/// </summary>
		static void pointAtAngle(in WideVector2 centre, double start, List<WideVector2> points, double radius)
		{
			// When count exceeds one, the first and last points land exactly on start and start
			// plus a quarter turn; with no radius, the single point is the sharp corner.
			int count = radius > 0 ? MiviVan.IFC2x3.IfcConic.PointCount(Math.PI / 2, radius) : 1;
			for (int i = 0; i < count; i++)
			{
				double angle = count > 1 ? start + Math.PI / 2 * i / (count - 1) : start;
				points.Add(new WideVector2(centre.X + radius * Math.Cos(angle), centre.Y + radius * Math.Sin(angle)));
			}
		}

		internal override WideVector2[] GetObjectSpacePoints(RenderContext context)
		{
			double halfX = XDim * 0.5;
			double halfY = YDim * 0.5;
			double circleRadius = roundingRadius;
			return Build2D(halfX, halfY, circleRadius).ToArray();
		}

		protected override CrossSectionStats GetStats()
		{
			return new CrossSectionStats
			{
				GrossArea = XDim * YDim - FilletArea(RoundingRadius),
				OuterPerimeter = (XDim - RoundingRadius * 2.0 + (YDim - RoundingRadius * 2.0)) * 2.0 + System.Math.PI * 2.0 * RoundingRadius
			};
		}
	}
}

/*
 * Hollow rectangular profile: the rectangle's size plus wall thickness and optional inner and
 * outer fillet radii. DefineCrossSection builds an outer ring of points and an inner ring on a
 * 16-step circle. Both rings are transformed into 3D and handed to one tessellation pass as two
 * contours. The local arraySegment builds both rings, appending to whichever list the shared
 * variable points refers to, with the shared radius.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRectangleHollowProfileDef4)]
	public partial class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
	{
		public const string TypeName = "IFCRECTANGLEHOLLOWPROFILEDEF";

		private double? innerFilletRadius;

		private double? outerFilletRadius;

		private double wallThickness;

		[ApexResource(340)]
		public double WallThickness => wallThickness;

		[ApexResource(341)]
		public double? InnerFilletRadius => innerFilletRadius;

		[ApexResource(342)]
		public double? OuterFilletRadius => outerFilletRadius;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			wallThickness = GetFloat(5);
			innerFilletRadius = GetOptionalDouble(6);
			outerFilletRadius = GetOptionalDouble(7);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref wallThickness);
			ar.SerializeExFloat(ref innerFilletRadius);
			ar.SerializeExFloat(ref outerFilletRadius);
		}

		/// <summary>
		/// Builds the outer contour counter-clockwise and the inner contour the opposite way, then
		/// tessellates both as one hollow section.
		/// </summary>
		/// <summary>
		/// The point of a fillet about centre at step index: the steps run clockwise from the
		/// plus-x direction, radiansDelta apart.
		/// </summary>
		static WideVector2 pointAtIndex(in WideVector2 centre, int index, double radius, double radiansDelta)
		{
			// With radiansDelta at 2π/16, each step is 22.5 degrees; because y is subtracted,
			// index 4 lies below the centre, 8 to its left and 12 above it.
			return new WideVector2(centre.X + radius * Math.Cos(index * radiansDelta), centre.Y - radius * Math.Sin(index * radiansDelta));
		}

		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			double halfX = XDim * 0.5;
			double halfY = YDim * 0.5;
			List<WideVector2> points = new List<WideVector2>(16 + 4);
			WideMatrix43 transform = Transform(context);
			double radiansDelta = System.Math.PI * 2.0 / 16.0;
			double radius = outerFilletRadius ?? 0.0;
			// Corner arcs run bottom-left, top-left, top-right, bottom-right, each from one side
			// point to the next, so each corner with a radius adds five points.
			arraySegment(new WideVector2(0.0 - halfX + radius, 0.0 - halfY + radius), 4, 8);
			arraySegment(new WideVector2(0.0 - halfX + radius, halfY - radius), 8, 12);
			arraySegment(new WideVector2(halfX - radius, halfY - radius), 12, 16);
			arraySegment(new WideVector2(halfX - radius, 0.0 - halfY + radius), 0, 4);
			Apex.WideVector3 sliceDirection = -transform.ZDirection;
			FlatTriangleSoup result = new FlatTriangleSoup(colouredFaces: false, 9);
			WideVector2 first = points.First();
			WideVector2 last = points.Last();
			// The closing point is dropped only when it lies within a squared distance of 1E-08 of
			// the first point. For example, when the outer radius equals half of XDim, both points
			// sit at (0, -halfY).
			if (first.DistanceSquared(in last) <= 1E-08)
			{
				points.RemoveAt(points.Count - 1);
			}
			// Inner half sizes shrink by the full wall thickness; for example, XDim 0.2 with wall
			// 0.01 gives innerHalfX 0.09.
			double innerHalfX = halfX - wallThickness;
			double innerHalfY = halfY - wallThickness;
			List<WideVector2> outerPoints = points;
			List<WideVector2> points2 = new List<WideVector2>(16 + 4);
			radius = innerFilletRadius ?? 0.0;
			// Repointing points sends the next arraySegment calls into the inner list; radius is
			// switched just before because the helper reads it at call time.
			points = points2;
			// Indices run downwards here, so the inner ring visits the corners in the reverse
			// order of the outer one.
			arraySegment(new WideVector2(innerHalfX - radius, 0.0 - innerHalfY + radius), 4, 0);
			arraySegment(new WideVector2(innerHalfX - radius, innerHalfY - radius), 16, 12);
			arraySegment(new WideVector2(0.0 - innerHalfX + radius, innerHalfY - radius), 12, 8);
			arraySegment(new WideVector2(0.0 - innerHalfX + radius, 0.0 - innerHalfY + radius), 8, 4);
			first = points2.First();
			last = points2.Last();
			if (first.DistanceSquared(in last) <= 1E-08)
			{
				points2.RemoveAt(points2.Count - 1);
			}
			context.DDC.dc.StartTess3((uint)(points2.Count * 2), 0, boundaryOnly: false, sliceDirection);
			context.DDC.dc.AddTessContour3(outerPoints.Select(delegate(WideVector2 p)
			{
				WideMatrix43 matrix = transform;
				return matrix.TransformCoord(p);
			}).ToArray(), (uint)outerPoints.Count);
			context.DDC.dc.AddTessContour3(points2.Select(delegate(WideVector2 p)
			{
				WideMatrix43 matrix = transform;
				return matrix.TransformCoord(p);
			}).ToArray(), (uint)points2.Count);
			context.DDC.dc.EndTess(result);
			return result;
			void arraySegment(WideVector2 center, int iFrom, int iTo)
			{
				// Steps one index at a time from iFrom towards iTo and always ends on iTo; with no
				// radius, only that end point is added, and it is then the corner itself.
				int step = ((iFrom > iTo) ? (-1) : 1);
				int index = iFrom;
				if (radius > 0.0)
				{
					while (index != iTo)
					{
						points.Add(pointAtIndex(center, index, radius, radiansDelta));
						index += step;
					}
				}
				points.Add(pointAtIndex(center, iTo, radius, radiansDelta));
			}
		}
	}
}

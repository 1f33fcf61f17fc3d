namespace MiviVan.IFC2x3
{
	using Apex;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	[ApexResource(ClassID.IfcRectangleHollowProfileDef)]
	public class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
	{
		public const string TypeName = "IFCRECTANGLEHOLLOWPROFILEDEF";

		#region Attributes

		private double? innerFilletRadius;
		private double? outerFilletRadius;
		private double wallThickness;

		#endregion

		#region Properties

		[ApexResource((ushort)340)]
		public double WallThickness
		{
			get
			{
				return this.wallThickness;
			}
		}

		[ApexResource((ushort)341)]
		public double? InnerFilletRadius
		{
			get
			{
				return this.innerFilletRadius;
			}
		}

		[ApexResource((ushort)342)]
		public double? OuterFilletRadius
		{
			get
			{
				return this.outerFilletRadius;
			}
		}

		#endregion

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// Indices 5 to 7 follow XDim and YDim in the base rectangle. A missing wall thickness
			// reads as 0, which gives an inner contour equal to the outer one.
			this.wallThickness = IfcNode.GetDouble(this, 5, 0d);
			this.innerFilletRadius = IfcNode.GetOptionalDouble(this, 6);
			this.outerFilletRadius = IfcNode.GetOptionalDouble(this, 7);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.wallThickness);
			ar.SerializeExFloat(ref this.innerFilletRadius);
			ar.SerializeExFloat(ref this.outerFilletRadius);
		}

		/// <summary>
		/// Builds the outer contour counter-clockwise and the inner contour clockwise, so the
		/// tessellator fills only the wall between them.
		/// </summary>
		internal override FlatTriangleSoup DefineCrossSection(RenderContext context)
		{
			//
			// Compute coordinate transform
			//
			WideMatrix43 transform = this.Transform(context);
			WideVector3 wideVector = -transform.ZDirection;

			#region Outer contour

			//
			// Define vertices around the rectangle.
			//
			double xOffset = this.XDim * 0.5;
			double yOffset = this.YDim * 0.5;
			const int circleSegmentCount = 16;
			// Each step is a quarter of the circle divided by four, pi/8. Indices 0, 4, 8, 12 and
			// 16 fall at 0, 90, 180, 270 and 360 degrees.
			const double deltaDegrees = (2.0 * Math.PI) / circleSegmentCount;
			double radiansDelta = deltaDegrees;
			List<WideVector2> outerPoints = new List<WideVector2>(circleSegmentCount + 4);
			double radius = this.OuterFilletRadius == null ? 0 : this.OuterFilletRadius.Value;
			List<WideVector2> points = outerPoints;

			// Create a left bottom radial segment
			addRadialPoints(new WideVector2(-xOffset + radius, -yOffset + radius), 12, 8);

			// Create a left top radial segment
			addRadialPoints(new WideVector2(-xOffset + radius, yOffset - radius), 8, 4);

			// Create a right top radial segment
			addRadialPoints(new WideVector2(xOffset - radius, yOffset - radius), 4, 0);

			// Create a right bottom radial segment
			addRadialPoints(new WideVector2(xOffset - radius, -yOffset + radius), 16, 12);

			// Ensure we don't have an exact duplication of points
			if (points.First().DistanceSquared(points.Last()) <= 0.00000001)
			{
				points.RemoveAt(points.Count - 1);
			}

			// With a radius, this adds iFrom up to and including iTo, which is 5 points. Without
			// one, it adds only the iTo corner.
			void addRadialPoints(WideVector2 center, int iFrom, int iTo)
			{
				int si = iFrom < iTo ? 1 : -1;
				if (radius > 0)
				{
					for (int i = iFrom; i != iTo; i += si)
						addRadialPoint(center, i);
				}
				addRadialPoint(center, iTo);
			}

			void addRadialPoint(WideVector2 radial, int number)
			{
				// This tests the radius of the contour being built, so its corners
				// are offset only when that radius is positive.
				if (radius <= 0)
					points.Add(radial);
				else
					points.Add(new WideVector2
					{
						X = radial.X + Math.Cos(number * radiansDelta) * radius,
						Y = radial.Y + Math.Sin(number * radiansDelta) * radius
					});
			}

			#endregion

			#region Inner contour

			//
			// Define vertices around the rectangle.
			//
			xOffset -= this.wallThickness;
			yOffset -= this.wallThickness;
			List<WideVector2> innerPoints = new List<WideVector2>(circleSegmentCount + 4);
			radius = this.InnerFilletRadius == null ? 0 : this.InnerFilletRadius.Value;
			points = innerPoints;

			// Create a right bottom radial segment
			addRadialPoints(new WideVector2(xOffset - radius, -yOffset + radius), 12, 16);

			// Create a right top radial segment
			addRadialPoints(new WideVector2(xOffset - radius, yOffset - radius), 0, 4);

			// Create a left top radial segment
			addRadialPoints(new WideVector2(-xOffset + radius, yOffset - radius), 4, 8);

			// Create a left bottom radial segment
			addRadialPoints(new WideVector2(-xOffset + radius, -yOffset + radius), 8, 12);

			// Ensure we don't have an exact duplication of points
			if (innerPoints.First().DistanceSquared(innerPoints.Last()) <= 0.00000001)
			{
				innerPoints.RemoveAt(innerPoints.Count - 1);
			}

			#endregion

			//
			// Transform points and create contours
			//
			IDC dc = context.DDC.dc;
			// The vertex hint is sized from the inner contour only.
			dc.StartTess3((UInt32)(innerPoints.Count * 2), 0, false, wideVector);
			var tverts = outerPoints.Select(p => transform.TransformCoord(p)).ToArray();
			dc.AddTessContour3(tverts, (UInt32)tverts.Length);
			var tverts2 = innerPoints.Select(p => transform.TransformCoord(p)).ToArray();
			dc.AddTessContour3(tverts2, (UInt32)tverts2.Length);

			var result = new FlatTriangleSoup(false, 9);

			dc.EndTess(result);

			return result;


		}
	}
}

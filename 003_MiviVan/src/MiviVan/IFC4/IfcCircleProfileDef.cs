/*
 * Reads a circle profile's radius from slot 3, serializes it and reports the profile as smooth. It
 * approximates the circle with a ring of points, and it blends the radius and transform with
 * another circle profile.
 */
namespace MiviVan.IFC4 {
	using Apex;
	using System;

	[Apex.ApexResource(Apex.ClassID.IfcCircleProfileDef4)]
	public class IfcCircleProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCCIRCLEPROFILEDEF";
		private double radius;
		[Apex.ApexResource(330)]
		public double Radius {
			get { return radius; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.radius = IfcNode.GetDouble(this, 3, 0d);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override bool IsSmooth {
			get { return true; }
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.radius);
		}
		internal override Apex.WideVector2[] GetObjectSpacePoints(RenderContext context) {
			// PointCount gives the number of points for a full turn at this radius. One less is
			// the segment count, and pointCount adds it back, so the last point, at angle 2π,
			// repeats the first. Example: PointCount 25 gives 24 segments, a step of π/12 and 25
			// points.
			int segmentCount = (MiviVan.IFC2x3.IfcConic.PointCount((Math.PI * 2), this.Radius) - 1);
			int pointCount = (segmentCount + 1);
			double step = ((Math.PI * 2) / ((double)(segmentCount)));
			Apex.WideVector2[] points = new Apex.WideVector2[pointCount];
			double scaledRadius = (this.radius * MiviVan.IFC2x3.IfcCircleProfileDef.InflatePoly(segmentCount));
			for (int index = 0; (index < pointCount); index = (index + 1)) {
				double angle = (step * ((double)(index)));
				// The sine is negated, so starting from (scaledRadius, 0) the points move toward
				// negative y as the angle grows. scaledRadius is the radius times the InflatePoly
				// factor for the chosen segment count.
				points[index] = new Apex.WideVector2((Math.Cos(angle) * scaledRadius), (0 - (Math.Sin(angle) * scaledRadius)));
			}
			return points;
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			IfcCircleProfileDef similar = (other as IfcCircleProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcCircleProfileDef result = new IfcCircleProfileDef();
			result.radius = this.radius.Lerp(similar.radius, fraction);
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

/*
 * Reads a symmetric I-shaped profile from slots 3 to 9: overall width, overall depth, web
 * thickness, flange thickness and three optional corner values. It serializes them in that order
 * after the base data, builds a twelve-point outline with square corners centred on the origin,
 * and blends two such profiles with their transforms. AssignAttributes must fill the fields first,
 * because the other methods only read them. The fillet radius only raises a one-time static flag,
 * and the flange edge radius and slope never reach the geometry.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcIShapeProfileDef4)]
	public class IfcIShapeProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCISHAPEPROFILEDEF";
		private double overallWidth;
		private double overallDepth;
		private double webThickness;
		private double flangeThickness;
		/// <summary>
		/// Static, so the first I-shape with a positive fillet radius sets it for all later ones,
		/// and nothing here clears it.
		/// </summary>
		private static bool suppressFilletMessage;
		[Apex.ApexResource(330)]
		public double OverallWidth {
			get { return overallWidth; }
		}
		[Apex.ApexResource(331)]
		public double OverallDepth {
			get { return overallDepth; }
		}
		[Apex.ApexResource(332)]
		public double WebThickness {
			get { return webThickness; }
		}
		[Apex.ApexResource(333)]
		public double FlangeThickness {
			get { return flangeThickness; }
		}
		private double? filletRadius;
		[Apex.ApexResource(334)]
		public double? FilletRadius {
			get { return filletRadius; }
		}
		private double? flangeEdgeRadius;
		[Apex.ApexResource(335)]
		public double? FlangeEdgeRadius {
			get { return flangeEdgeRadius; }
		}
		private double? flangeSlope;
		[Apex.ApexResource(336)]
		public double? FlangeSlope {
			get { return flangeSlope; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			// compress goes to the base as false, so CompressSubNodes runs once, after this
			// class's own slots have been read.
			base.AssignAttributes(parent, context, false);
			this.overallWidth = IfcNode.GetDouble(this, 3, 0d);
			this.overallDepth = IfcNode.GetDouble(this, 4, 0d);
			this.webThickness = IfcNode.GetDouble(this, 5, 0d);
			this.flangeThickness = IfcNode.GetDouble(this, 6, 0d);
			this.filletRadius = IfcNode.GetOptionalDouble(this, 7);
			this.flangeEdgeRadius = IfcNode.GetOptionalDouble(this, 8);
			this.flangeSlope = IfcNode.GetOptionalDouble(this, 9);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.overallWidth);
			ar.SerializeExFloat(ref this.overallDepth);
			ar.SerializeExFloat(ref this.webThickness);
			ar.SerializeExFloat(ref this.flangeThickness);
			ar.SerializeExFloat(ref this.filletRadius);
			ar.SerializeExFloat(ref this.flangeEdgeRadius);
			ar.SerializeExFloat(ref this.flangeSlope);
		}
		internal override Apex.WideVector2[] GetObjectSpacePoints(RenderContext context) {
			double halfWidth = (this.OverallWidth * 0.5);
			double halfDepth = (this.OverallDepth * 0.5);
			double flange = this.FlangeThickness;
			double halfWeb = (this.WebThickness * 0.5);
			if ((((this.filletRadius != null) 
						&& (this.filletRadius.Value > 0)) 
						&& (IfcIShapeProfileDef.suppressFilletMessage == false))) {
				IfcIShapeProfileDef.suppressFilletMessage = true;
			}
			// Both flanges share one width and one thickness, so xs and ys are symmetric about
			// zero.
			double[] xs = {
					(0 - halfWidth),
					(0 - halfWeb),
					halfWeb,
					halfWidth};
			double[] ys = {
					(0 - halfDepth),
					((0 - halfDepth) + flange),
					(halfDepth - flange),
					halfDepth};
			// Example: width 200, depth 300, web 10, flange 15 give xs -100, -5, 5, 100 and ys
			// -150, -135, 135, 150. The outline goes (-100,-150), (100,-150), (100,-135),
			// (5,-135), (5,135), (100,135), (100,150), (-100,150), (-100,135), (-5,135),
			// (-5,-135), (-100,-135).
			return new Apex.WideVector2[] {
					new Apex.WideVector2(xs[0], ys[0]),
					new Apex.WideVector2(xs[3], ys[0]),
					new Apex.WideVector2(xs[3], ys[1]),
					new Apex.WideVector2(xs[2], ys[1]),
					new Apex.WideVector2(xs[2], ys[2]),
					new Apex.WideVector2(xs[3], ys[2]),
					new Apex.WideVector2(xs[3], ys[3]),
					new Apex.WideVector2(xs[0], ys[3]),
					new Apex.WideVector2(xs[0], ys[2]),
					new Apex.WideVector2(xs[1], ys[2]),
					new Apex.WideVector2(xs[1], ys[1]),
					new Apex.WideVector2(xs[0], ys[1])};
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			IfcIShapeProfileDef similar = (other as IfcIShapeProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcIShapeProfileDef result = new IfcIShapeProfileDef();
			// Every field is blended with the same fraction, and the three optional ones go
			// through the nullable Lerp.
			result.filletRadius = this.filletRadius.Lerp(similar.filletRadius, fraction);
			result.flangeEdgeRadius = this.flangeEdgeRadius.Lerp(similar.flangeEdgeRadius, fraction);
			result.flangeSlope = this.flangeSlope.Lerp(similar.flangeSlope, fraction);
			result.overallWidth = this.overallWidth.Lerp(similar.overallWidth, fraction);
			result.overallDepth = this.overallDepth.Lerp(similar.overallDepth, fraction);
			result.webThickness = this.webThickness.Lerp(similar.webThickness, fraction);
			result.flangeThickness = this.flangeThickness.Lerp(similar.flangeThickness, fraction);
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

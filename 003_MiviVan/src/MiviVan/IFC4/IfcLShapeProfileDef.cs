/*
 * Reads an L-shaped profile from slots 3 to 8: depth, optional width, thickness, and optional
 * fillet, edge radius and leg slope. It serializes them in that order, builds a six-point outline
 * with square corners centred on the origin, and blends two such profiles with their transforms.
 * Any positive fillet, edge radius or slope only raises a one-time static flag.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcLShapeProfileDef4)]
	public class IfcLShapeProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCLSHAPEPROFILEDEF";
		private double depth;
		private double thickness;
		private static bool suppressFilletMessage;
		[Apex.ApexResource(330)]
		public double Depth {
			get { return depth; }
		}
		private double? width;
		[Apex.ApexResource(331)]
		public double? Width {
			get { return width; }
		}
		[Apex.ApexResource(332)]
		public double Thickness {
			get { return thickness; }
		}
		private double? filletRadius;
		[Apex.ApexResource(333)]
		public double? FilletRadius {
			get { return filletRadius; }
		}
		private double? edgeRadius;
		[Apex.ApexResource(334)]
		public double? EdgeRadius {
			get { return edgeRadius; }
		}
		private double? legSlope;
		[Apex.ApexResource(335)]
		public double? LegSlope {
			get { return legSlope; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.depth = IfcNode.GetDouble(this, 3, 0d);
			this.width = IfcNode.GetOptionalDouble(this, 4);
			this.thickness = IfcNode.GetDouble(this, 5, 0d);
			this.filletRadius = IfcNode.GetOptionalDouble(this, 6);
			this.edgeRadius = IfcNode.GetOptionalDouble(this, 7);
			this.legSlope = IfcNode.GetOptionalDouble(this, 8);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.depth);
			ar.SerializeExFloat(ref this.width);
			ar.SerializeExFloat(ref this.thickness);
			ar.SerializeExFloat(ref this.filletRadius);
			ar.SerializeExFloat(ref this.edgeRadius);
			ar.SerializeExFloat(ref this.legSlope);
		}
		internal override Apex.WideVector2[] GetObjectSpacePoints(RenderContext context) {
			double halfWidth =
			    default(double);
			// A missing or zero width falls back to the depth, giving equal legs. The == 0 test is
			// false for null, so the separate null check is what catches a missing width.
			if (((this.width == 0) 
						|| (this.width == null))) {
				halfWidth = (this.depth * 0.5);
			} else {
				halfWidth = (this.width.Value * 0.5);
			}
			double halfDepth = (this.depth * 0.5);
			if ((((((this.filletRadius != null) 
				&& (this.filletRadius.Value > 0)) 
				|| ((this.edgeRadius != null) 
				&& (this.edgeRadius.Value > 0))) 
				|| ((this.legSlope != null) 
				&& (this.legSlope.Value > 0))) 
				&& (IfcLShapeProfileDef.suppressFilletMessage == false))) {
				IfcLShapeProfileDef.suppressFilletMessage = true;
			}
			// xs[1] equals xs[2] and ys[1] equals ys[2], so each pair marks the single inner
			// corner where the two legs meet.
			double[] xs = {
					(0 - halfWidth),
					((0 - halfWidth) + this.thickness),
					((0 - halfWidth) + this.thickness),
					halfWidth};
			double[] ys = {
					(0 - halfDepth),
					(halfDepth - this.thickness),
					(halfDepth - this.thickness),
					halfDepth};
			// Example: depth 100, no width, thickness 10 give xs -50, -40, -40, 50 and ys -50, 40,
			// 40, 50. The outline is (-50,-50), (-40,-50), (-40,40), (50,40), (50,50), (-50,50).
			// One leg runs along negative x and the other along positive y, each one thickness
			// wide.
			return new Apex.WideVector2[] {
					new Apex.WideVector2(xs[0], ys[0]),
					new Apex.WideVector2(xs[1], ys[0]),
					new Apex.WideVector2(xs[2], ys[2]),
					new Apex.WideVector2(xs[3], ys[2]),
					new Apex.WideVector2(xs[3], ys[3]),
					new Apex.WideVector2(xs[0], ys[3])};
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			IfcLShapeProfileDef similar = (other as IfcLShapeProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcLShapeProfileDef result = new IfcLShapeProfileDef();
			// Each field is blended with the same fraction. The optional width, fillet, edge
			// radius and slope go through the nullable Lerp.
			result.width = this.width.Lerp(similar.width, fraction);
			result.filletRadius = this.filletRadius.Lerp(similar.filletRadius, fraction);
			result.edgeRadius = this.edgeRadius.Lerp(similar.edgeRadius, fraction);
			result.legSlope = this.legSlope.Lerp(similar.legSlope, fraction);
			result.depth = this.depth.Lerp(similar.depth, fraction);
			result.thickness = this.thickness.Lerp(similar.thickness, fraction);
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

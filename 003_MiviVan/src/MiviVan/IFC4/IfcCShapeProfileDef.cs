/*
 * Reads a C-shaped profile's depth, width, wall thickness, girth and optional inner fillet radius
 * from slots 3 to 7, and serializes them in that order after the base data. It builds a
 * twelve-point outline with square corners, centred on the origin, and blends two such profiles
 * field by field together with their transforms. The fillet radius is kept and blended, but it
 * only sets a one-time static flag in GetObjectSpacePoints.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcCShapeProfileDef4)]
	public class IfcCShapeProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCCSHAPEPROFILEDEF";
		private double depth;
		private double width;
		private double wallThickness;
		private double girth;
		/// <summary>
		/// Static and shared by all instances. The first positive fillet radius sets it to true,
		/// and it is never cleared here.
		/// </summary>
		private static bool suppressFilletMessage;
		[Apex.ApexResource(330)]
		public double Depth {
			get { return depth; }
		}
		[Apex.ApexResource(331)]
		public double Width {
			get { return width; }
		}
		[Apex.ApexResource(332)]
		public double WallThickness {
			get { return wallThickness; }
		}
		[Apex.ApexResource(333)]
		public double Girth {
			get { return girth; }
		}
		private double? internalFilletRadius;
		[Apex.ApexResource(334)]
		public double? InternalFilletRadius {
			get { return internalFilletRadius; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.depth = IfcNode.GetDouble(this, 3, 0d);
			this.width = IfcNode.GetDouble(this, 4, 0d);
			this.wallThickness = IfcNode.GetDouble(this, 5, 0d);
			this.girth = IfcNode.GetDouble(this, 6, 0d);
			this.internalFilletRadius = IfcNode.GetOptionalDouble(this, 7);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.depth);
			ar.SerializeExFloat(ref this.width);
			ar.SerializeExFloat(ref this.wallThickness);
			ar.SerializeExFloat(ref this.girth);
			ar.SerializeExFloat(ref this.internalFilletRadius);
		}
		internal override Apex.WideVector2[] GetObjectSpacePoints(RenderContext context) {
			double halfWidth = (this.width * 0.5);
			double halfDepth = (this.depth * 0.5);
			if ((((this.internalFilletRadius != null) 
						&& (this.internalFilletRadius.Value > 0)) 
						&& (IfcCShapeProfileDef.suppressFilletMessage == false))) {
				IfcCShapeProfileDef.suppressFilletMessage = true;
			}
			// xs holds the outer and inner x of the back and of the lips. ys holds the outer
			// edges, the inner wall faces, and the lip ends, which lie girth in from each outer
			// edge.
			double[] xs = {
					(0 - halfWidth),
					((0 - halfWidth) + this.wallThickness),
					halfWidth,
					(halfWidth - this.wallThickness)};
			double[] ys = {
					(0 - halfDepth),
					((0 - halfDepth) + this.wallThickness),
					((0 - halfDepth) + this.girth),
					(halfDepth - this.girth),
					(halfDepth - this.wallThickness),
					halfDepth};
			// Example: width 100, depth 200, wall 10, girth 30 give xs -50, -40, 50, 40 and ys
			// -100, -90, -70, 70, 90, 100. The outline runs (-50,-100), (50,-100), (50,-70),
			// (40,-70), (40,-90), (-40,-90), (-40,90), (40,90), (40,70), (50,70), (50,100),
			// (-50,100). The back is at negative x and the opening faces positive x.
			return new Apex.WideVector2[] {
					new Apex.WideVector2(xs[0], ys[0]),
					new Apex.WideVector2(xs[2], ys[0]),
					new Apex.WideVector2(xs[2], ys[2]),
					new Apex.WideVector2(xs[3], ys[2]),
					new Apex.WideVector2(xs[3], ys[1]),
					new Apex.WideVector2(xs[1], ys[1]),
					new Apex.WideVector2(xs[1], ys[4]),
					new Apex.WideVector2(xs[3], ys[4]),
					new Apex.WideVector2(xs[3], ys[3]),
					new Apex.WideVector2(xs[2], ys[3]),
					new Apex.WideVector2(xs[2], ys[5]),
					new Apex.WideVector2(xs[0], ys[5])};
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			IfcCShapeProfileDef similar = (other as IfcCShapeProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcCShapeProfileDef result = new IfcCShapeProfileDef();
			result.internalFilletRadius = this.internalFilletRadius.Lerp(similar.internalFilletRadius, fraction);
			result.depth = this.depth.Lerp(similar.depth, fraction);
			result.width = this.width.Lerp(similar.width, fraction);
			result.wallThickness = this.wallThickness.Lerp(similar.wallThickness, fraction);
			result.girth = this.girth.Lerp(similar.girth, fraction);
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

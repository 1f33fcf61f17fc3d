/*
 * Reads an ellipse profile's two semi-axes from slots 3 and 4, serializes them and marks the
 * profile smooth. Instead of returning outline points, it builds its cross section through the
 * IFC2x3 circle profile's ellipse routine, passing the context's DDC, this profile's transform and
 * both semi-axes. LerpWithSimilar blends the semi-axes and transforms of two ellipse profiles.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcEllipseProfileDef4)]
	public class IfcEllipseProfileDef : IfcParameterizedProfileDef {
		public const string TypeName = "IFCELLIPSEPROFILEDEF";
		private double semiAxis1;
		private double semiAxis2;
		[Apex.ApexResource(330)]
		public double SemiAxis1 {
			get { return semiAxis1; }
		}
		[Apex.ApexResource(331)]
		public double SemiAxis2 {
			get { return semiAxis2; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.semiAxis1 = IfcNode.GetDouble(this, 3, 0d);
			this.semiAxis2 = IfcNode.GetDouble(this, 4, 0d);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override bool IsSmooth {
			get { return true; }
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.semiAxis1);
			ar.SerializeExFloat(ref this.semiAxis2);
		}
		internal override Apex.FlatTriangleSoup DefineCrossSection(RenderContext context) {
			DDC ddc = context.DDC;
			WideMatrix43 matrix = this.Transform(context);
			return MiviVan.IFC2x3.IfcCircleProfileDef.DefineEllipseCrossSection(ddc, in matrix, this.semiAxis1, this.semiAxis2);
		}
		public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction) {
			IfcEllipseProfileDef similar = (other as IfcEllipseProfileDef);
			if ((similar == null)) {
				return null;
			}
			IfcEllipseProfileDef result = new IfcEllipseProfileDef();
			// semiAxis1 blends only with the other profile's semiAxis1, and semiAxis2 only with
			// its semiAxis2, so the axes are paired by slot, not by size.
			result.semiAxis1 = this.semiAxis1.Lerp(similar.semiAxis1, fraction);
			result.semiAxis2 = this.semiAxis2.Lerp(similar.semiAxis2, fraction);
			WideMatrix43 matrix = this.Transform(context);
			WideMatrix43 otherMatrix = similar.Transform(context);
			result.transform = matrix.Lerp(in otherMatrix, fraction);
			return result;
		}
	}
}

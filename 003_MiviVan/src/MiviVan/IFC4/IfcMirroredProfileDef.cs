/*
 * Builds a cross section from the parent profile's own cross section. It applies this profile's
 * Transform property, then reverses the triangle soup in place and returns that same object.
 * Attribute reading adds nothing beyond the base.
 */
namespace MiviVan.IFC4 {
	using Apex;
	using System;

	[Apex.ApexResource(Apex.ClassID.IfcMirroredProfileDef4)]
	public class IfcMirroredProfileDef : IfcDerivedProfileDef {
		public const string TypeName = "IFCMIRROREDPROFILEDEF";
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		internal override Apex.FlatTriangleSoup DefineCrossSection(RenderContext context) {
			Apex.FlatTriangleSoup crossSection = this.ParentProfile.DefineCrossSection(context);
			WideMatrix43 matrix = this.Transform;
			crossSection.Transform(in matrix);
			crossSection.Reverse();
			return crossSection;
		}
	}
}

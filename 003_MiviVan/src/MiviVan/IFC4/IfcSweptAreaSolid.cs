/*
 * Abstract base for solids made by sweeping a profile. It supplies the required profile child and
 * the optional placement child. Transform gives the placement's matrix with its translation
 * removed, or the identity when no placement exists, so it suits directions rather than points.
 */
using Apex;

namespace MiviVan.IFC4 {
	public abstract class IfcSweptAreaSolid : IfcSolidModel, IIfcInternalRotation {

		[ApexResource(310)]
		public IfcProfileDef SweptArea{get{return this.GetChild<IfcProfileDef>();}}

		[ApexResource(311)]
		public IfcAxis2Placement3D Position{get{ return this.GetOptionalChild<IfcAxis2Placement3D>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
		} //

		public WideMatrix43 Transform(RenderContext context) {
			IfcAxis2Placement3D ax2 = this.Position;
			// Untranslated drops the offset, so only rotation and scaling reach the caller.
			return ax2 != null ? ax2.Transform(context).Untranslated : WideMatrix43.Identity;
		} //
	} //
} //

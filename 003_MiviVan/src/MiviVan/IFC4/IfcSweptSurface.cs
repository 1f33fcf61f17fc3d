/*
 * Abstract base for surfaces made by sweeping a profile, with the required profile and an optional
 * placement resolved from child nodes on each access.
 */
using Apex;

namespace MiviVan.IFC4 {
	public abstract class IfcSweptSurface : IfcSurface {

		[ApexResource(310)]
		public IfcProfileDef SweptCurve{get{ return this.GetChild<IfcProfileDef>(); } }

		[ApexResource(311)]
		public IfcAxis2Placement3D Position{get{ return this.GetOptionalChild<IfcAxis2Placement3D>(); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
		} //
	} //
} //

/*
 * Describes a solid built from a spine curve and a series of cross-section profiles with their
 * placements. It stores no fields: the spine, the profiles and the placements are all looked up
 * among its child nodes on each access. Serialize therefore adds nothing after the base data.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcSectionedSpine4)]
	public class IfcSectionedSpine : IfcGeometricRepresentationItem {

		public const string TypeName = "IFCSECTIONEDSPINE";

		[ApexResource(310)]
		public IIfcCompositeCurve SpineCurve{get{ return this.GetChild<IIfcCompositeCurve>();} }

		[ApexResource(311)]
		public IfcProfileDef[] CrossSections{get{ return this.GetChilds<IfcProfileDef>();} }

		[ApexResource(312)]
		public IfcAxis2Placement3D[] CrossSectionPositions{get{ return this.GetChilds<IfcAxis2Placement3D>();} }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
		} //
	} //
} //

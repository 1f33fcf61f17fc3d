/*
 * Builds geometry for a profile swept along a directrix curve while a fixed reference direction
 * keeps its orientation. The reference is the first IfcDirection child, taken at assign time and
 * serialized. BuildFaceList samples the directrix and builds the cross-section. It passes both,
 * with the reference and colour, to SweptDirectrix.BuildSweptSoup.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4 {
	[ApexResource(ClassID.IfcFixedReferenceSweptAreaSolid4)]
	public class IfcFixedReferenceSweptAreaSolid : IfcDirectrixCurveSweptAreaSolid {

		public const string TypeName = "IFCFIXEDREFERENCESWEPTAREASOLID";

		private IfcDirection fixedReference;

		[ApexResource(323)]
		public IfcDirection FixedReference{get{ return this.fixedReference; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.fixedReference = this.GetChild<IfcDirection>();
			if(compress) {
				this.CompressSubNodes();
			} //if
		} //

		public override void Serialize(Archive ar) {
			base.Serialize (ar);
			ar.Serialize<IfcDirection>(ref this.fixedReference);
		} //

		public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
			// Missing parameters default to the range 0 to 1. For example, StartParam null and
			// EndParam 0.5 sample from 0 to 0.5.
			double a = this.StartParam ?? 0;
			double b = this.EndParam ?? 1;
			WideVector3 dir = this.fixedReference.UnitDirection;
			// The curve parameters returned alongside the points are discarded.
			WideVector3[] dirs = this.Directrix.CurvePoints3D(context, false, a, b, out double[] _);
			Apex.FlatTriangleSoup prof = this.SweptArea.DefineCrossSection(context);
			var diffuse = this.DiffuseOr(representationDiffuse);
			return Apex.SweptDirectrix.BuildSweptSoup(context, dirs, null, prof, dir, diffuse);
		} //
	} //
} //

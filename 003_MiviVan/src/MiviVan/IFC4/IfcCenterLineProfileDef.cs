/*
 * Adds a single thickness to an open arbitrary profile. It is read from slot 3 with a default of 0
 * and written to the archive after the base fields; this class has no outline or blending logic of
 * its own.
 */
namespace MiviVan.IFC4 {
	using Apex;

	[Apex.ApexResource(Apex.ClassID.IfcCenterLineProfileDef4)]
	public class IfcCenterLineProfileDef : IfcArbitraryOpenProfileDef {
		public const string TypeName = "IFCCENTERLINEPROFILEDEF";
		private double thickness;
		[Apex.ApexResource(330)]
		public double Thickness {
			get { return thickness; }
		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			this.thickness = IfcNode.GetDouble(this, 3, 0d);
			if ((compress == true)) {
				IfcNode.CompressSubNodes(this);
			}
		}
		public override void Serialize(Apex.Archive ar) {
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.thickness);
		}
	}
}

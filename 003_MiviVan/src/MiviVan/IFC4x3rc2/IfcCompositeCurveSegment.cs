/*
 * Describes one segment of a composite curve. It holds the same-sense flag read from attribute 1
 * and serialized after the base data. Its dimension and sampling step count come from the parent
 * curve child.
 */
using Apex;
using MiviVan.IFC4;
namespace MiviVan.IFC4x3rc2 {
	[ApexResource(ClassID.IfcCompositeCurveSegment_4x3rc2)]
	public class IfcCompositeCurveSegment : IfcSegment {
		public const string TypeName = "IFCCOMPOSITECURVESEGMENT";

		bool sameSense;

		public int Dim => this.ParentCurve.Dim;

		[ApexResource(311)]
		public bool SameSense { get { return sameSense; } }

		[ApexResource(312)]
		public IfcCurve ParentCurve { get { return GetChild<IfcCurve>(this); } }

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Attribute 1, defaulting to false when it cannot be read.
			this.sameSense = IfcNode.GetValue(this, 1, false);
			if (compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref sameSense);
		}

		/// <summary>
		/// A line needs only its two end points, while any other parent curve is sampled with 30
		/// points.
		/// </summary>
		public int Steps => ParentCurve is IfcLine ? 2 : 30;
	}
}

/*
 * Reads the segment's transition code and same-sense flag from attributes 0 and 1 during
 * assignment and keeps them in two small fields. Serialize writes the fields after the base data,
 * and the dimension and parent curve both come from the single child curve.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCompositeCurveSegment4)]
	public class IfcCompositeCurveSegment : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCCOMPOSITECURVESEGMENT";
		/// <summary>
		/// Stored as plain fields because they come from attribute values, not from child nodes.
		/// </summary>
		bool sameSense;
		sbyte transition;

		public int Dim => ParentCurve.Dim;

		[ApexResource(310)]
		public IfcTransitionCode Transition => (IfcTransitionCode)transition;

		[ApexResource(311)]
		public bool SameSense => sameSense;

		[ApexResource(312)]
		public IfcCurve ParentCurve => GetChild<IfcCurve>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			transition = GetEnum<IfcTransitionCode>(this, 0);
			sameSense = GetValue(this, 1, false);
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			// The archive sees transition before sameSense, so changing this order changes the
			// stored layout.
			ar.Serialize(ref transition);
			ar.Serialize(ref sameSense);
		}

	}
}

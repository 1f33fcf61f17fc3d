/*
 * Connection geometry with a curve or edge curve on the relating element and an optional one on
 * the related element. Assignment resolves both select attributes, indexes 0 and 1.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcConnectionCurveGeometry4)]
	public class IfcConnectionCurveGeometry : IfcConnectionGeometry
	{
		public const string TypeName = "IFCCONNECTIONCURVEGEOMETRY";

		[ApexResource(310)]
		public IfcCurveOrEdgeCurve CurveOnRelatingElement => GetChild<IfcCurveOrEdgeCurve>(this);
		[ApexResource(311)]
		public IfcCurveOrEdgeCurve CurveOnRelatedElement => GetOptionalChild<IfcCurveOrEdgeCurve>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcCurveOrEdgeCurve>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcCurveOrEdgeCurve>(this, 1, context, compress);
			// Child nodes are compressed only after both select attributes have been assigned.
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

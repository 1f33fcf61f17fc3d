using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Where two elements are connected along a curve (IFC2x3): the curve on the relating element
	/// and the optional curve on the related one.
	/// </summary>
	[ApexResource(ClassID.IfcConnectionCurveGeometry)]
	public class IfcConnectionCurveGeometry : IfcConnectionGeometry
	{
		public new const string TypeName = "IFCCONNECTIONCURVEGEOMETRY";

		[ApexResource(310)]
		public IfcCurveOrEdgeCurve CurveOnRelatingElement { get { return GetChild<IfcCurveOrEdgeCurve>(0); } }

		[ApexResource(311)]
		public IfcCurveOrEdgeCurve CurveOnRelatedElement { get { return GetChild<IfcCurveOrEdgeCurve>(1); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcCurveOrEdgeCurve>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcCurveOrEdgeCurve>(this, 1, context, compress);
			if (compress)
				CompressSubNodes();
		}
	}
}

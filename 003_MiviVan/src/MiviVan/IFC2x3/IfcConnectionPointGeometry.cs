using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Where two elements are connected at a point (IFC2x3): the point on the relating element and
	/// the optional point on the related one.
	/// </summary>
	[ApexResource(ClassID.IfcConnectionPointGeometry)]
	public class IfcConnectionPointGeometry : IfcConnectionGeometry
	{
		public new const string TypeName = "IFCCONNECTIONPOINTGEOMETRY";

		[ApexResource(310)]
		public IfcPointOrVertexPoint PointOnRelatingElement { get { return GetChild<IfcPointOrVertexPoint>(0); } }

		[ApexResource(311)]
		public IfcPointOrVertexPoint PointOnRelatedElement { get { return GetChild<IfcPointOrVertexPoint>(1); } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcPointOrVertexPoint>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcPointOrVertexPoint>(this, 1, context, compress);
			if (compress)
				CompressSubNodes();
		}
	}
}

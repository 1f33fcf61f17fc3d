/*
 * Connection geometry with a point or vertex point on the relating element and an optional one on
 * the related element. Assignment resolves the select at index 0 and then the one at index 1.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcConnectionPointGeometry4)]
	public class IfcConnectionPointGeometry : IfcConnectionGeometry
	{
		public const string TypeName = "IFCCONNECTIONPOINTGEOMETRY";

		[ApexResource(310)]
		public IfcPointOrVertexPoint PointOnRelatingElement => GetChild<IfcPointOrVertexPoint>(this);
		[ApexResource(311)]
		public IfcPointOrVertexPoint PointOnRelatedElement => GetOptionalChild<IfcPointOrVertexPoint>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcPointOrVertexPoint>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcPointOrVertexPoint>(this, 1, context, compress);
			// Compression, if requested, comes after both points have been assigned.
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

/*
 * Connection geometry with a surface or face surface on the relating element and an optional one
 * on the related element. Both select attributes, at indexes 0 and 1, are assigned before any
 * compression.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcConnectionSurfaceGeometry4)]
	public class IfcConnectionSurfaceGeometry : IfcConnectionGeometry
	{
		public const string TypeName = "IFCCONNECTIONSURFACEGEOMETRY";

		[ApexResource(310)]
		public IfcSurfaceOrFaceSurface SurfaceOnRelatingElement => GetChild<IfcSurfaceOrFaceSurface>(this);
		[ApexResource(311)]
		public IfcSurfaceOrFaceSurface SurfaceOnRelatedElement => GetOptionalChild<IfcSurfaceOrFaceSurface>(this);

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcSurfaceOrFaceSurface>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcSurfaceOrFaceSurface>(this, 1, context, compress);
			// Child nodes are compressed only once both surface selects are in place.
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

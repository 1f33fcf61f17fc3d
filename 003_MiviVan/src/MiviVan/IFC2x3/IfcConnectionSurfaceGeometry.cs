namespace MiviVan.IFC2x3 {
	/// <summary>
	/// It defines the connection geometry between two connection elements by linking the surface geometrical shape representation of two
	/// IfcSurfaceOrFaceSurface.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcConnectionSurfaceGeometry)]
	public class IfcConnectionSurfaceGeometry : IfcConnectionGeometry {
		public new const string TypeName = "IFCCONNECTIONSURFACEGEOMETRY";

		[Apex.ApexResource(301)]
		public IfcSurfaceOrFaceSurface SurfaceOnRelatingElement { get { return GetChild<IfcSurfaceOrFaceSurface>(0); } }


		[Apex.ApexResource(302)]
		public IfcSurfaceOrFaceSurface SurfaceOnRelatedElement { get { return GetChild<IfcSurfaceOrFaceSurface>(1); } }


		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress = false) {
			// Slot 0 is the relating element's surface and slot 1 the related one's; the getters
			// read the same indices.
			IfcSelect.AssignAttributes<IfcSurfaceOrFaceSurface>(this, 0, context, compress);
			IfcSelect.AssignAttributes<IfcSurfaceOrFaceSurface>(this, 1, context, compress);
			CompressSubNodes();
		}
	}

	public abstract class IfcConnectionGeometry : IfcEntity {
	}
}

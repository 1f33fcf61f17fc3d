using System;

namespace MiviVan.IFC2x3 {
	/// <summary>
	/// IfcSurfaceOrFaceSurface defines the geometry of a connection element by selecting the surface or the face surface, that are involved in the connection relationship. This enables a face based modelling approach where connection geometry is defined with face boundaries.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcSurfaceOrFaceSurface)]
	public class IfcSurfaceOrFaceSurface : IfcSelect {
		/// <summary>
		/// The IFC types to which this instance needs to be linked.
		/// </summary>
		/// <value>An array of types to which this instance may be linked during parameter assignment.</value>
		public override Type[] ParentTypes { get; } = { typeof(IfcConnectionSurfaceGeometry) };
	}
}

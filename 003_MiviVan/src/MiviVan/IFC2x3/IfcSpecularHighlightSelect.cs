namespace MiviVan.IFC2x3 {
	/// <summary>
	/// IfcSpecularHighlightSelect defines the data types used within the definition of the IfcSurfaceStyleShading.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcSpecularHighlightSelect)]
	public class IfcSpecularHighlightSelect : IfcSelect {
	}
}

namespace MiviVan.IFC2x3
{
	using Apex;

	public abstract partial class IfcPoint : IfcGeometricRepresentationItem
	{
		/// <summary>
		/// Dimension count of the geometric space in which the Entity is defined.
		/// </summary>
		public abstract int Dim { get; }
	}
}

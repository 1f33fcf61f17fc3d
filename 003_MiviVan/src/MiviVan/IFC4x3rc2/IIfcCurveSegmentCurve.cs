namespace MiviVan.IFC4x3rc2
{
	/// <summary>Marker: a curve that can be the parent curve of an IfcCurveSegment.</summary>
	public interface IIfcCurveSegmentCurve { }
}

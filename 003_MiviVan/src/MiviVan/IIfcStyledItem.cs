using Apex;

namespace MiviVan {
  /// <summary>
  /// Keeps Opacity apart from the diffuse colour; DiffuseOr falls back to the representation's
  /// colour.
  /// </summary>
  public interface IIfcStyledItem {
	double Opacity { get; }
	IIfcRepresentationItem IItem { get; }
	/// <summary>Get diffuse color, without opacity</summary>
	uint DiffuseOr(uint representationDiffuse);
	/// <summary>Get diffuse color, or null if not found</summary>
	uint? Diffuse();
  }
}

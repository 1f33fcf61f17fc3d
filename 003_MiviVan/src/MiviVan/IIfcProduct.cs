using Apex;
using Apex.BIM;

namespace MiviVan {
  /// <summary>For recognizing as IfcProduct</summary>
  public interface IIfcProduct : Apex.INode, Apex.ISerialize, IIfcGlobalID {
	/// <summary>Make a copy;  do NOT copy representation</summary>
	IIfcProduct Duplicate(DDC ddc, MeshWrapper mesh);

	/// <summary>
	/// The enclosing spatial product, typed as IIfcProduct so that containers can be followed in
	/// turn.
	/// </summary>
	IIfcProduct SpatialContainer { get; }

	/// <summary>If nonzero, use this to create IDnumbers for tess batch</summary>
	int IDNumber { get; set; }

	/// <summary>
	/// Settable, so a product can be attached to a shared representation map after it is created.
	/// </summary>
	IIfcRepresentationMap ReusableRepMap { get; set; }

	/// <summary>
	/// Returns the product's own diffuse colour as a packed uint.
	/// </summary>
	uint Diffuse();

	/// <summary>
	/// Callers get the rotation source here and then ask it for a matrix per render context.
	/// </summary>
	IIfcInternalRotation GetInternalRotation();
  }
}

using Apex;

namespace MiviVan {
  /// <summary>For recognizing as IfcRepresentationItem</summary>
  public interface IIfcRepresentationItem : Apex.INode, Apex.ISerialize {
	/// <summary>
	/// Settable, so a style can be attached to an item after the item exists.
	/// </summary>
	IIfcStyledItem StyledItem { get; set; }
  }
}

/*
 * Interface exposing MappedItemReuse by reference, so callers can change it in place.
 */
using Apex;

namespace MiviVan {
	/// <summary>For recognizing IIfcRepresentationMap</summary>
	public interface IIfcRepresentationMap : Apex.INode, Apex.ISerialize {
		ref MappedItemReuse Reuse { get; }
	}
}

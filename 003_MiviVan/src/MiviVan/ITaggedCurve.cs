/*
 * Interface for curves that expose a read-only string tag.
 */
using Apex;

namespace MiviVan {
  public interface ITaggedCurve {
	string Tag { get; }
  }
}

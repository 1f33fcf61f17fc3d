/*
 * Interface that yields a transform matrix for a given render context.
 */
namespace MiviVan {
  public interface IIfcInternalRotation {
	Apex.WideMatrix43 Transform(Apex.RenderContext context);
  }
}

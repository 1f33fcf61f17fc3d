/*
 * Filter for product lookups by mesh presence; lookups default to Yes.
 */
namespace MiviVan {
  public enum Meshness {
	No = 0,
	Yes = 1,
	DontCare = 2,
  }
}

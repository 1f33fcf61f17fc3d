/*
 * Bucket indices run from 0 to 5; Count, which is 6, gives their number for sizing arrays.
 */
namespace MiviVan {
  public enum SubBucket {
	Profiles = 0,
	Properties = 1,
	Mappings = 2,
	Representations = 3,
	Placements = 4,
	Others = 5,
	Count = 6,
  }
}

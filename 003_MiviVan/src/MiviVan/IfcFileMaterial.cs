/*
 * A grouping-by-class node type with no members of its own.
 */
using Apex;

namespace MiviVan {
  [ApexResource( ClassID.IfcFileMaterial)]
  public class IfcFileMaterial : IfcFileGroupingByClass
  {
  }
}

/*
 * A file node marked IIfcDontSave whose only addition is the HEADER type name.
 */
using Apex;

namespace MiviVan {
[ApexResource(ClassID.IfcFileHeader)]
public class IfcFileHeader : IfcFileNode, IIfcDontSave
{
  public const string TypeName = "HEADER";
}
}

/*
 * Returns the first node that FlatChildsDynamic yields for the IIfcProject type.
 */
using System.Linq;
using Apex;

namespace MiviVan {
[ApexResource(ClassID.IfcFileObjects)]
public class IfcFileObjects : IfcFileNode, IIfcDontSave
{
  /// <summary>The file's IfcProject, or null.</summary>
  public IfcNode GetProject() => FlatChildsDynamic(typeof(IIfcProject)).FirstOrDefault();
}
}

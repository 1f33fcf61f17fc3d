using Apex;

namespace MiviVan {
/// <summary>
/// Holds a file's object nodes; IfcFileData.Render searches the first of these.
/// </summary>
[ApexResource(ClassID.IfcFileObjects)]
public class IfcFileObjects : IfcFileNode, IIfcDontSave
{
}
}

using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Selection of either an open or a closed shell, i.e. a continuous collection of connected faces. An open shell is permitted to have free edges.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcShell)]
    public class IfcShell : IfcSelect
    {
    }
}

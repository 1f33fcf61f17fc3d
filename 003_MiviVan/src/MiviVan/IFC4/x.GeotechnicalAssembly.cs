using Newtonsoft.Json.Linq;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A geotechnical assembly is a grouping of geotechnical elements from exploration and testing
    /// </summary>
    public abstract class IfcGeotechnicalAssembly : IfcGeotechnicalElement
    {
    }
}

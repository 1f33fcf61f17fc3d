using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A geotechnical element is any artificial and/or natural feature in the underground.
    /// </summary>
    public abstract class IfcGeotechnicalElement : IfcElement
    {
    }
}

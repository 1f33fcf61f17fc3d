using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A geotechnical stratum is a layer of material with similar geotechnical properties, either artificial or natural.
    /// </summary>
    public abstract class IfcGeotechnicalStratum : IfcGeotechnicalElement
    {
    }
}

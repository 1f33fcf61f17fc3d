using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcPlant is used to identify all plants that occur within an IfcSite or on Earth.
    /// </summary>
    [ApexResource(ClassID.IfcPlant)]
    public class IfcPlant : IfcGeographicElement
    {
        /// <summary>
        /// Entity name as written in model files; the class adds no attributes.
        /// </summary>
        public const string TypeName = "IFCPLANT";
    }
}

using Apex;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A geomodel is a grouping of geotechnical elements from an exploration and testing process
    /// </summary>
    [ApexResource(ClassID.IfcGeomodel)]
    public class IfcGeomodel : IfcGeotechnicalAssembly
    {
        /// <summary>
        /// Entity name as written in model files. The class adds no attributes to the geotechnical
        /// assembly.
        /// </summary>
        public const string TypeName = "IFCGEOMODEL";
    }
}

using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Physical and geographical locations on the Earth’s surface and sub-surface that are created to support the construction and operation of roads (both rural and municipal), railways, etc.
    /// </summary>
    [ApexResource(ClassID.IfcEarthworksElement)]
    public class IfcEarthworksElement : IfcBuiltElement
    {
        /// <summary>
        /// Entity name as written in model files. The class adds no attributes and serves as the
        /// base for earthworks fill.
        /// </summary>
        public const string TypeName = "IFCEARTHWORKSELEMENT";
    }
}

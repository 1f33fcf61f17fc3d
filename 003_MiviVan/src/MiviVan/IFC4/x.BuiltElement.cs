using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcBuiltElement is a distinguishable part of a buildup construction or superstructure as a whole, or it may be a distinguishable part of a larger building structure created by aggregation.
    /// NOTE  An occurrence of an IfcBuildingElement (its subtypes) may define an individual construction element, or a final manufactured or preassembled product which is incorporated into a construction element. Individual elements can be connected, contain or may be contained.
    /// </summary>
    [ApexResource(ClassID.IfcBuiltElement)]
    public class IfcBuiltElement : IfcBuildingElement
    {
        /// <summary>
        /// Entity name as written in model files. The class adds no attributes and serves as the
        /// base for the built element subtypes here.
        /// </summary>
        public const string TypeName = "IFCBUILTELEMENT";
    }
}

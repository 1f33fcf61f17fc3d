using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A road or analogous way for traffic is an open site that carries a roadway. It is intended to link places. This entity is used as a container for a set of IfcRoads.
    /// </summary>
    [ApexResource(ClassID.IfcRoad)]
    public class IfcRoad : IfcFacility, IRoadDomain
    {
        /// <summary>
        /// Entity name as written in model files. The class adds no attributes to IfcFacility.
        /// </summary>
        public const string TypeName = "IFCROAD";
    }
}

using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcPavementType defines a particular type that characterizes applicability to a set of products. It is a container for shared product specifications of in-situ construction.
    /// </summary>
    [ApexResource(ClassID.IfcPavementType)]
    public class IfcPavementType : IfcBuiltElementType
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCPAVEMENTTYPE";

        // convenience
        [ApexResource(350)]
        public bool Flexible => GetValue(9, false);
    }
}

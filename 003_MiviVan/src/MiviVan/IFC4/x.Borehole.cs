using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The entity IfcBoreHole is used to define a borehole done for geotechnical purposes, such as exploration and testing. It is also used for environmental purposes such as pollution control.
    /// </summary>
    [ApexResource(ClassID.IfcBorehole)]
    public class IfcBorehole : IfcGeotechnicalAssembly
    {
        /// <summary>
        /// Entity name as written in model files; no attributes are added to the geotechnical
        /// assembly.
        /// </summary>
        public const string TypeName = "IFCBOREHOLE";
    }
}

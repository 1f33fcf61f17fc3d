using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcRelAssociatesProfileDef is a concrete IFC relationship used for associating a Profile Definition (cross-section) to objects.
    /// </summary>
    [ApexResource(ClassID.IfcRelAssociatesProfileDef)]
    public class IfcRelAssociatesProfileDef : IfcRelAssociates
    {
        /// <summary>
        /// Entity name as written in model files; the profile is read as a child node.
        /// </summary>
        public const string TypeName = "IFCRELASSOCIATESPROFILEDEF";

        // convenience
        [ApexResource(330)]
        public IfcProfileDef RelatingProfileDef => GetChild<IfcProfileDef>();
    }
}

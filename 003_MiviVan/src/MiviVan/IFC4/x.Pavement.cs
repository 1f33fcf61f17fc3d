using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcPavement is a distinguishable part of a complex construction that is horizontal, or approximately related to a horizontal plane, layered over a course. Specific application includes, but not limited to the wearing course, base course and sub-base course.
    /// </summary>
    [ApexResource(ClassID.IfcPavement)]
    public class IfcPavement : IfcBuiltElement
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCPAVEMENT";

        // convenience
        [ApexResource(350)]
        public bool? Flexible => GetOptionalBool(8);
    }
}

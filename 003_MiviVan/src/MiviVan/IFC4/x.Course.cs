using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The IfcCourse is a distinguishable part of a complex construction that are horizontal, or approximately related to a horizontal plane, built over sub-grade, or undisturbed subsoil.
    /// </summary>
    [ApexResource(ClassID.IfcCourse)]
    public class IfcCourse : IfcBuiltElement
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCCOURSE";

        /// <summary>
        /// Nullable signed byte holding the optional course enum; null when the attribute is
        /// absent.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcCourseTypeEnum? PredefinedType => (IfcCourseTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional enum at slot 8. CompressSubNodes runs only after all reads, because base is
            // called with compress false.
            this.predefinedType = GetOptionalEnum<IfcCourseTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

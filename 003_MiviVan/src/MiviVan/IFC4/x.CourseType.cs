using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcCourseType defines a particular type that characterizes applicability to a set of products. It is a container for shared product specifications of in-situ construction.
    /// </summary>
    [ApexResource(ClassID.IfcCourseType)]
    public class IfcCourseType : IfcBuiltElementType
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCCOURSETYPE";

        /// <summary>
        /// Not nullable, because the type object reads this enum as a required value.
        /// </summary>
        private sbyte predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcCourseTypeEnum PredefinedType => (IfcCourseTypeEnum)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Slot 9 holds the predefined type for type objects, one past the occurrence's slot 8.
            predefinedType = GetEnum<IfcCourseTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

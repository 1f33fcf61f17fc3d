using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The IfcBuiltElementType is the type object for the IfcBuiltElement. It is used to declare predefined types as well as the common attributes of all IfcBuiltElement occurrences.
    /// </summary>
    [ApexResource(ClassID.IfcBuiltElementType)]
    public class IfcBuiltElementType : IfcBuildingElementType
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCBUILTELEMENTTYPE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base is called with compress false, and no compression happens here afterwards.
            base.AssignAttributes(parent, context, false);
        }
    }
}

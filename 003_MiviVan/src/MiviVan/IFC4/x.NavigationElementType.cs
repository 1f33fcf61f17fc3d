using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcNavigationElementType defines a named type of mark which is used as a visual aid for, or in conjunction with, a facility.
    /// </summary>
    [ApexResource(ClassID.IfcNavigationElementType)]
    public class IfcNavigationElementType : IfcBuiltElementType, IPortsAndWaterwaysDomain
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCNAVIGATIONELEMENTTYPE";

        /// <summary>
        /// Not nullable, because the type object reads the navigation type as required.
        /// </summary>
        private sbyte predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcNavigationElementTypeEnum PredefinedType => (IfcNavigationElementTypeEnum)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Required enum at slot 9, following the occurrence's slot 8.
            predefinedType = GetEnum<IfcNavigationElementTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

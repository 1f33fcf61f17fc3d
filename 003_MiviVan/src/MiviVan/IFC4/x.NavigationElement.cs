using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcNavigationElement is a distinguishable part of a building structure or a complete construction that has an defined navigation-related function within a facility.
    /// </summary>
    [ApexResource(ClassID.IfcNavigationElement)]
    public class IfcNavigationElement : IfcBuiltElement, IPortsAndWaterwaysDomain
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCNAVIGATIONELEMENT";

        /// <summary>
        /// Nullable signed byte holding the optional navigation type; null when the attribute is
        /// absent.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcNavigationElementTypeEnum? PredefinedType => (IfcNavigationElementTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional enum at slot 8; it is read before compression because base was told not to
            // compress.
            this.predefinedType = GetOptionalEnum<IfcNavigationElementTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

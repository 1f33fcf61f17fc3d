using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A marine facility is an immoveable construction within a body of water for purposes of water transport.
    /// </summary>
    [ApexResource(ClassID.IfcMarineFacility)]
    public class IfcMarineFacility : IfcFacility, IPortsAndWaterwaysDomain
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCMARINEFACILITY";

        /// <summary>
        /// Nullable signed byte holding the optional facility enum; null when the attribute is
        /// absent.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(360)]
        public IfcMarineFacilityTypeEnum? PredefinedType => (IfcMarineFacilityTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The optional enum at slot 9 follows the inherited facility attributes.
            predefinedType = GetOptionalEnum<IfcMarineFacilityTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

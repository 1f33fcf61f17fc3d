using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcEarthworksCut is a feature element that represents a fully or partially non-permanent removal of material. It is used to suppress another element while generating its geometry.
    /// </summary>
    [ApexResource(ClassID.IfcEarthworksCut)]
    public class IfcEarthworksCut : IfcFeatureElementSubtraction
    {
        /// <summary>
        /// Entity name as written in model files.
        /// </summary>
        public const string TypeName = "IFCEARTHWORKSCUT";

        /// <summary>
        /// Nullable, so an absent predefined type reads back as null rather than as the first enum
        /// member.
        /// </summary>
        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcEarthworksCutTypeEnum? PredefinedType => (IfcEarthworksCutTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Optional enum at slot 8; compression is deferred until after this read, because base
            // is called with compress false.
            predefinedType = GetOptionalEnum<IfcEarthworksCutTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

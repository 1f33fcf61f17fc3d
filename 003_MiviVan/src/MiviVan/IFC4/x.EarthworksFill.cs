/*
 * Reads an earthworks fill's optional predefined-type enum from attribute 8, keeps it as a
 * nullable signed byte behind PredefinedType, and archives it after the IfcEarthworksElement
 * fields.
 */
using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An IfcEarthworksFill is an earth structure, such as an embankment compacted with cohesion-less or cohesive materials.
    /// </summary>
    [ApexResource(ClassID.IfcEarthworksFill)]
    public class IfcEarthworksFill : IfcEarthworksElement
    {
        public const string TypeName = "IFCEARTHWORKSFILL";

        private sbyte? predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcEarthworksFillTypeEnum? PredefinedType => (IfcEarthworksFillTypeEnum?)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The base call runs with compress false, so sub-nodes are compressed only once, after
            // this attribute has been read.
            this.predefinedType = GetOptionalEnum<IfcEarthworksFillTypeEnum>(8);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref predefinedType);
        }
    }
}

/*
 * Implements the IFC4 tube bundle occurrence and its type for the HVAC domain, each adding one
 * IfcTubeBundleTypeEnum held in an sbyte. Reading follows a fixed order: base attributes without
 * compression, then the enum from attribute 8 (optional) or 9 (required), then CompressSubNodes
 * when compress is true. Serialize writes the enum after everything the base writes.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcTubeBundle4)]
    public class IfcTubeBundle : IfcEnergyConversionDevice, IHVACDomain
    {
        public new const string TypeName = "IFCTUBEBUNDLE";
        /// <summary>
        /// Nullable so that the optional attribute 8 can leave PredefinedType null.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcTubeBundleTypeEnum? PredefinedType { get { return (IfcTubeBundleTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcTubeBundleTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcTubeBundleType4)]
    public class IfcTubeBundleType : IfcEnergyConversionDeviceType, IHVACDomain
    {
        public new const string TypeName = "IFCTUBEBUNDLETYPE";
        /// <summary>
        /// IfcTubeBundleTypeEnum values must fit the sbyte range to be stored in this field.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcTubeBundleTypeEnum PredefinedType { get { return (IfcTubeBundleTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcTubeBundleTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }


}

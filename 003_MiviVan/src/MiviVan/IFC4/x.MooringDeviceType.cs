/*
 * Reads a mooring device type's required predefined-type enum from attribute 9, keeps it as a
 * signed byte behind PredefinedType, and archives it after the built element type fields.
 */
using Apex;
using Newtonsoft.Json.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The mooring device type is the type object for a mooring device.
    /// </summary>
    [ApexResource(ClassID.IfcMooringDeviceType)]
    public class IfcMooringDeviceType : IfcBuiltElementType, IPortsAndWaterwaysDomain
    {
        public const string TypeName = "IFCMOORINGDEVICETYPE";

        private sbyte predefinedType;

        // convenience
        [ApexResource(350)]
        public IfcMooringDeviceTypeEnum PredefinedType => (IfcMooringDeviceTypeEnum)predefinedType;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetEnum<IfcMooringDeviceTypeEnum>(9);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Because this call follows base.Serialize, the field's position comes after every
            // inherited field in the archive.
            ar.Serialize(ref predefinedType);
        }
    }
}

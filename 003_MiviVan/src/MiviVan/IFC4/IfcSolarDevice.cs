/*
 * Holds the IFC4 solar device occurrence and its type, both energy-conversion elements tagged with
 * IElectricalDomain. Each keeps one predefined-type value as an sbyte: nullable and optional at
 * attribute 8 for the occurrence, required at attribute 9 for the type. Attribute reading runs the
 * base first with compression off, then the enum, then optional sub-node compression.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcSolarDevice4)]
    public class IfcSolarDevice : IfcEnergyConversionDevice, IElectricalDomain
    {
        public new const string TypeName = "IFCSOLARDEVICE";
        /// <summary>
        /// Stored as a byte, so IfcSolarDeviceTypeEnum values must lie in the sbyte range to be
        /// kept here.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcSolarDeviceTypeEnum? PredefinedType { get { return (IfcSolarDeviceTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcSolarDeviceTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcSolarDeviceType4)]
    public class IfcSolarDeviceType : IfcEnergyConversionDeviceType, IElectricalDomain
    {
        public new const string TypeName = "IFCSOLARDEVICETYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcSolarDeviceTypeEnum PredefinedType { get { return (IfcSolarDeviceTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcSolarDeviceTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            // Base data goes first; moving this call would shift where the enum lands in the
            // archive.
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }


}

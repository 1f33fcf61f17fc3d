/*
 * Provides the IFC4 switching device occurrence and type, flow controllers in the electrical
 * domain. Each adds one predefined-type enum packed into an sbyte, nullable on the occurrence and
 * required on the type. AssignAttributes fills the base without compressing, reads the enum from
 * attribute 8 or 9, and compresses sub nodes only afterwards; Serialize writes the enum after the
 * base data.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcSwitchingDevice4)]
    public class IfcSwitchingDevice : IfcFlowController, IElectricalDomain
    {
        public new const string TypeName = "IFCSWITCHINGDEVICE";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcSwitchingDeviceTypeEnum? PredefinedType { get { return (IfcSwitchingDeviceTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcSwitchingDeviceTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcSwitchingDeviceType4)]
    public class IfcSwitchingDeviceType : IfcFlowControllerType, IElectricalDomain
    {
        public new const string TypeName = "IFCSWITCHINGDEVICETYPE";
        /// <summary>
        /// Non-nullable because the type reads attribute 9 through GetEnum, not through the
        /// optional reader.
        /// </summary>
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcSwitchingDeviceTypeEnum PredefinedType { get { return (IfcSwitchingDeviceTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false so that any compression happens only once this class's enum has
            // been read.
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcSwitchingDeviceTypeEnum>(9);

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

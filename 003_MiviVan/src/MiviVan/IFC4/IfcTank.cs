/*
 * Covers the IFC4 tank occurrence and tank type, storage devices in the HVAC domain. Both wrap an
 * IfcTankTypeEnum stored as an sbyte: optional at attribute 8 for a tank, required at attribute 9
 * for its type. After the base has populated uncompressed, each reads its enum and then compresses
 * sub nodes if requested, and Serialize appends the byte after the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcTank4)]
    public class IfcTank : IfcFlowStorageDevice, IHVACDomain
    {
        public new const string TypeName = "IFCTANK";
        private sbyte? predefinedType;

        /// <summary>
        /// Casting the nullable byte yields a null enum when the field holds no value.
        /// </summary>
        [ApexResource(350)]
        public IfcTankTypeEnum? PredefinedType { get { return (IfcTankTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcTankTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcTankType4)]
    public class IfcTankType : IfcFlowStorageDeviceType, IHVACDomain
    {
        public new const string TypeName = "IFCTANKTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcTankTypeEnum PredefinedType { get { return (IfcTankTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcTankTypeEnum>(9);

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

/*
 * Pairs the IFC4 pump occurrence with its pump type, both carrying an IfcPumpTypeEnum held as an
 * sbyte. The occurrence reads it as optional from attribute 8 and keeps a nullable value, while
 * the type reads it as required from attribute 9. In both, the base populates without compression,
 * the enum is read next, and sub nodes are compressed last if requested.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcPump4)]
    public class IfcPump : IfcFlowMovingDevice, IHVACDomain
    {
        public new const string TypeName = "IFCPUMP";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcPumpTypeEnum? PredefinedType { get { return (IfcPumpTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcPumpTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Written after base.Serialize, so this byte sits after all inherited data in the
            // archive.
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcPumpType4)]
    public class IfcPumpType : IfcFlowMovingDeviceType, IHVACDomain
    {
        public new const string TypeName = "IFCPUMPTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcPumpTypeEnum PredefinedType { get { return (IfcPumpTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcPumpTypeEnum>(9);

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

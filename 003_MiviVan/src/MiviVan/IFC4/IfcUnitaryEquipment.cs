/*
 * Maps the IFC4 unitary equipment occurrence and type, energy-conversion elements in the HVAC
 * domain. Both add a predefined-type enum kept as an sbyte: nullable and read from optional
 * attribute 8 on the occurrence, required and read from attribute 9 on the type. Each populates
 * its base with compression off, reads the enum, then compresses sub nodes if asked.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcUnitaryEquipment4)]
    public class IfcUnitaryEquipment : IfcEnergyConversionDevice, IHVACDomain
    {
        public new const string TypeName = "IFCUNITARYEQUIPMENT";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcUnitaryEquipmentTypeEnum? PredefinedType { get { return (IfcUnitaryEquipmentTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression until after attribute 8 is read below.
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcUnitaryEquipmentTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcUnitaryEquipmentType4)]
    public class IfcUnitaryEquipmentType : IfcEnergyConversionDeviceType, IHVACDomain
    {
        public new const string TypeName = "IFCUNITARYEQUIPMENTTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcUnitaryEquipmentTypeEnum PredefinedType { get { return (IfcUnitaryEquipmentTypeEnum)predefinedType; } }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcUnitaryEquipmentTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Written after the base data, so the layout is the base fields followed by this byte.
            ar.Serialize(ref predefinedType);
        }
    }


}

/*
 * Defines the IFC4 transformer occurrence and type, energy-conversion elements in the electrical
 * domain. Each keeps one predefined-type value as an sbyte and exposes it cast to
 * IfcTransformerTypeEnum. The occurrence reads that value as optional from attribute 8, the type
 * as required from attribute 9; both populate the base with compression off and compress sub nodes
 * only after the read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcTransformer4)]
    public class IfcTransformer : IfcEnergyConversionDevice, IElectricalDomain
    {
        public new const string TypeName = "IFCTRANSFORMER";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcTransformerTypeEnum? PredefinedType { get { return (IfcTransformerTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcTransformerTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Appended after the base fields; changing this order changes the archive layout.
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcTransformerType4)]
    public class IfcTransformerType : IfcEnergyConversionDeviceType, IElectricalDomain
    {
        public new const string TypeName = "IFCTRANSFORMERTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcTransformerTypeEnum PredefinedType { get { return (IfcTransformerTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Required attribute 9, held in a non-nullable field, so the type has no null state.
            predefinedType = GetEnum<IfcTransformerTypeEnum>(9);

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

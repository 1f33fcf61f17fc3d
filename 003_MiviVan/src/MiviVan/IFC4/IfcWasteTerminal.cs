/*
 * Models the IFC4 waste terminal occurrence and its type, flow terminals in the plumbing and fire
 * protection domain. Both extend their base with a single predefined-type enum held as an sbyte
 * and exposed through a cast. The occurrence reads it as optional from attribute 8, the type as
 * required from attribute 9, and each compresses sub nodes only after that read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcWasteTerminal4)]
    public class IfcWasteTerminal : IfcFlowTerminal, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCWASTETERMINAL";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcWasteTerminalTypeEnum? PredefinedType { get { return (IfcWasteTerminalTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcWasteTerminalTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Follows base.Serialize; the enum byte must stay after the inherited fields.
            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcWasteTerminalType4)]
    public class IfcWasteTerminalType : IfcFlowTerminalType, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCWASTETERMINALTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcWasteTerminalTypeEnum PredefinedType { get { return (IfcWasteTerminalTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Unlike the occurrence, the type reads attribute 9 through the required reader.
            predefinedType = GetEnum<IfcWasteTerminalTypeEnum>(9);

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

/*
 * Describes the IFC4 stack terminal occurrence and its type, both flow terminals in the plumbing
 * and fire protection domain. Each stores its predefined type as an sbyte and exposes it through a
 * cast to IfcStackTerminalTypeEnum. Population is ordered: base attributes with compression off,
 * then the enum, then CompressSubNodes only when compress is true.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcStackTerminal4)]
    public class IfcStackTerminal : IfcFlowTerminal, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCSTACKTERMINAL";
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcStackTerminalTypeEnum? PredefinedType { get { return (IfcStackTerminalTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The occurrence reads attribute 8 through the optional reader into a nullable field,
            // unlike the type's required attribute 9.
            predefinedType = GetOptionalEnum<IfcStackTerminalTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcStackTerminalType4)]
    public class IfcStackTerminalType : IfcFlowTerminalType, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCSTACKTERMINALTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcStackTerminalTypeEnum PredefinedType { get { return (IfcStackTerminalTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcStackTerminalTypeEnum>(9);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Serialized after the base so the enum byte trails the inherited fields.
            ar.Serialize(ref predefinedType);
        }
    }


}

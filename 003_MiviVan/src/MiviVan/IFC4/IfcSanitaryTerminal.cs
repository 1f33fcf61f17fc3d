/*
 * Models the IFC4 sanitary terminal occurrence and type, each extending its flow-terminal base
 * with a single predefined-type enum. AssignAttributes defers compression: the base is populated
 * with compress false, the enum is read, and only then are sub nodes compressed if the caller
 * asked. Serialize appends the enum after the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcSanitaryTerminal4)]
    public class IfcSanitaryTerminal : IfcFlowTerminal, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCSANITARYTERMINAL";
        /// <summary>
        /// Nullable to hold the optional attribute 8; the nullable cast in PredefinedType carries a
        /// null through unchanged.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcSanitaryTerminalTypeEnum? PredefinedType { get { return (IfcSanitaryTerminalTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcSanitaryTerminalTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcSanitaryTerminalType4)]
    public class IfcSanitaryTerminalType : IfcFlowTerminalType, IPlumbingFireProtectionDomain
    {
        public new const string TypeName = "IFCSANITARYTERMINALTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcSanitaryTerminalTypeEnum PredefinedType { get { return (IfcSanitaryTerminalTypeEnum)predefinedType; } }
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Required here at attribute 9, unlike the optional attribute 8 read by the
            // occurrence.
            predefinedType = GetEnum<IfcSanitaryTerminalTypeEnum>(9);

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

/*
 * Defines the IFC4 space heater occurrence and type as flow terminals in the HVAC domain. Both add
 * one enum read from the node's attributes, index 8 and optional for the occurrence, index 9 and
 * required for the type, and append it to the archive after the base fields. Compression of sub
 * nodes waits until that enum has been read.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(Apex.ClassID.IfcSpaceHeater4)]
    public class IfcSpaceHeater : IfcFlowTerminal, IHVACDomain
    {
        public new const string TypeName = "IFCSPACEHEATER";
        /// <summary>
        /// When this field is null, the nullable cast in PredefinedType yields a null enum rather
        /// than a default value.
        /// </summary>
        private sbyte? predefinedType;

        [ApexResource(350)]
        public IfcSpaceHeaterTypeEnum? PredefinedType { get { return (IfcSpaceHeaterTypeEnum?)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetOptionalEnum<IfcSpaceHeaterTypeEnum>(8);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref predefinedType);
        }
    }

    [ApexResource(Apex.ClassID.IfcSpaceHeaterType4)]
    public class IfcSpaceHeaterType : IfcFlowTerminalType, IHVACDomain
    {
        public new const string TypeName = "IFCSPACEHEATERTYPE";
        private sbyte predefinedType;

        [ApexResource(350)]
        public IfcSpaceHeaterTypeEnum PredefinedType { get { return (IfcSpaceHeaterTypeEnum)predefinedType; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            predefinedType = GetEnum<IfcSpaceHeaterTypeEnum>(9);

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

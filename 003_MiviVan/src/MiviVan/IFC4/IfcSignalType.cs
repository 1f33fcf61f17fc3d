///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcSignalType categorizes the class of signal to be transmitted between the IFC defined parent flow terminal and the connected flow controllers. It also controls the specification of PropertySets that may be applied to the signal.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSignalType)]
    public class IfcSignalType : IfcFlowTerminalType
    {
        public new const string TypeName = "IFCSIGNALTYPE";
        /// <summary>
        /// Not nullable, because the type object's predefined type at index 9 is read with GetEnum
        /// rather than GetOptionalEnum.
        /// </summary>
        private sbyte predefinedType;

        [Apex.ApexResource(350)]
        public IfcSignalTypeEnum PredefinedType { get { return (IfcSignalTypeEnum)this.predefinedType; } }

        /// <summary>
        /// The type object's predefined type is attribute 9, one past the occurrence class's index
        /// 8.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetEnum<IfcSignalTypeEnum>(9);
        }

        /// <summary>
        /// The predefined type is written after the base fields.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.predefinedType);
        }
    }
}

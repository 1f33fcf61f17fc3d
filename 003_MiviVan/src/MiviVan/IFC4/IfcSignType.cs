///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A sign is a type that categorizes information signs that are to be placed on a route to lead travellers to their intended destination; for example night indication boards, boarding indication boards, and direction indication boards. It is utilized for informing passengers and freight flows in the transportation element domain.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSignType)]
    public class IfcSignType : IfcElementComponentType
    {
        public new const string TypeName = "IFCSIGNTYPE";
        /// <summary>
        /// Not nullable, because the predefined type at index 9 is read as a required enum.
        /// </summary>
        private sbyte predefinedType;

        [Apex.ApexResource(350)]
        public IfcSignTypeEnum PredefinedType { get { return (IfcSignTypeEnum)this.predefinedType; } }

        /// <summary>
        /// The type object's predefined type sits at attribute 9, not at 8 as on IfcSign.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetEnum<IfcSignTypeEnum>(9);
        }

        /// <summary>
        /// The predefined type is written after the base fields. Readers depend on this order.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.predefinedType);
        }
    }
}

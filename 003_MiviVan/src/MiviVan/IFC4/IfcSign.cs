///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System.Collections.Generic;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// An information sign that is to be placed on a route to lead travellers to this destination, for example night indication boards, boarding indication boards and direction indication boards.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSign)]
    public class IfcSign : IfcElementComponent
    {
        /// <summary>
        /// Identifies the IFCSIGN record type.
        /// </summary>
        public new const string TypeName = "IFCSIGN";
        /// <summary>
        /// Held as a nullable sbyte so an absent value stays null through serialization.
        /// </summary>
        private sbyte? predefinedType;

        [Apex.ApexResource(350)]
        public IfcSignTypeEnum? PredefinedType { get { return predefinedType.HasValue ? (IfcSignTypeEnum?)predefinedType.GetValueOrDefault() : default(IfcSignTypeEnum?); } }

        /// <summary>
        /// The predefined type is optional attribute 8, read after the base attributes.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetOptionalEnum<IfcSignTypeEnum>(8);
        }

        /// <summary>
        /// The base fields are written first, then the predefined type. Readers depend on this
        /// order.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.predefinedType);
        }
    }
}

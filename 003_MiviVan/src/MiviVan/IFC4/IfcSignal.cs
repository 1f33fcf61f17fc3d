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
    /// The sensor or transducing element that is partially embedded within a flow terminal providing a signal to display or to report a measured value in the system configuration.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcSignal)]
    public class IfcSignal : IfcFlowTerminal
    {
        /// <summary>
        /// Identifies the IFCSIGNAL record type.
        /// </summary>
        public new const string TypeName = "IFCSIGNAL";
        /// <summary>
        /// Held as a nullable sbyte so an absent value stays null through serialization.
        /// </summary>
        private sbyte? predefinedType;

        [Apex.ApexResource(350)]
        public IfcSignalTypeEnum? PredefinedType { get { return predefinedType.HasValue ? (IfcSignalTypeEnum?)predefinedType.GetValueOrDefault() : default(IfcSignalTypeEnum?); } }

        /// <summary>
        /// The predefined type is optional attribute 8, read after the base attributes.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.predefinedType = GetOptionalEnum<IfcSignalTypeEnum>(8);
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

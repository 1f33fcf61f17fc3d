/*
 * Reports one validation finding: a test type code and an error code as single bytes, a list of
 * product strings, and the ID, entity, type, property set and property name it concerns. All of
 * these are serialized in that order with no XML namespace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [Serializable]
    [ComVisible(true)]
    [Guid("80690E14-2DCA-4410-922C-A7BB16DC33B0")]
    [DataContract(Name = "ValidationResult", Namespace = "")]
    public struct ValidationResult {
        /// <summary>
        /// TestType and Error carry numeric codes only, and nothing in this struct maps them to
        /// names.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        [DataMember(Name = "TestType", Order = 1)]
        public byte TestType;

        [MarshalAs(UnmanagedType.I1)]
        [DataMember(Name = "Error", Order = 2)]
        public byte Error;

        [MarshalAs(UnmanagedType.SafeArray)]
        [DataMember(Name = "Products", Order = 3)]
        public string[] Products;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ID", Order = 4)]
        public string ID;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "IfcEntity", Order = 5)]
        public string IfcEntity;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "IfcType", Order = 6)]
        public string IfcType;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "PropertySet", Order = 7)]
        public string PropertySet;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "PropertyName", Order = 8)]
        public string PropertyName;
    }
}

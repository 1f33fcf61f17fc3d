/*
 * Describes one record by its own ID, a ParentID that can name another record, a type name, a name
 * and a description. All five are passed to COM as BSTR strings and serialized in that order.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [ComVisible(true)]
    [Guid("D2C85639-E5BB-46EC-B324-68355A02723A")]
    [DataContract(Name = "SpatialStructure", Namespace = "")]
    public struct SpatialStructure {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ID", Order = 1)]
        public string ID;

        /// <summary>
        /// Records refer to one another only through this string ID, not through an object
        /// reference.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ParentID", Order = 2)]
        public string ParentID;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "IfcType", Order = 3)]
        public string IfcType;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Name", Order = 4)]
        public string Name;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Description", Order = 5)]
        public string Description;
    }
}

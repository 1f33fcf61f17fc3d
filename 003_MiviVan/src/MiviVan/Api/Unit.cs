/*
 * Describes a unit by type strings, a prefix, a name and an int array. RefUnits can nest further
 * Unit records, so one value can form a tree of units.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [ComVisible(true)]
    [Guid("4088A959-173D-4BBF-BD97-DF8403B5B211")]
    [DataContract(Name = "Unit", Namespace = "")]
    public struct Unit {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "IfcType", Order = 1)]
        public string IfcType;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Type", Order = 2)]
        public string Type;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Prefix", Order = 3)]
        public string Prefix;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        [DataMember(Name = "Dimensions", Order = 4)]
        public int[] Dimensions;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Name", Order = 5)]
        public string Name;

        /// <summary>
        /// VT_RECORD marshals each nested Unit as a COM user-defined type, and the data contract
        /// serializer walks the same nesting member by member.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
        [DataMember(Name = "RefUnits", Order = 6)]
        public Unit[] RefUnits;
    }
}

/*
 * Links one ID to an array of related IDs. Both cross COM as BSTR strings and are serialized in
 * ID, RelationID order with no XML namespace.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [ComVisible(true)]
    [Guid("6E50B639-847C-4012-B680-C7F36CBD62FE")]
    [DataContract(Name = "Relationship", Namespace = "")]
    public struct Relationship {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ID", Order = 1)]
        public string ID;

        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        [DataMember(Name = "RelationID", Order = 2)]
        public string[] RelationID;
    }
}

/*
 * Holds a project ID plus include and exclude lists of strings. The layout hands COM clients a
 * BSTR and two SAFEARRAYs of BSTR, and the data contract serializer writes ProjectID,
 * IncludeFilter and then ExcludeFilter.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [ComVisible(true)]
    [Guid("A80610BE-6EC1-4477-A6D5-5367FE2DD0E8")]
    [DataContract(Name = "ProductFilter", Namespace = "")]
    public struct ProductFilter {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ProjectID", Order = 1)]
        public string ProjectID;

        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        [DataMember(Name = "IncludeFilter", Order = 2)]
        public string[] IncludeFilter;

        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        [DataMember(Name = "ExcludeFilter", Order = 3)]
        public string[] ExcludeFilter;
    }
}

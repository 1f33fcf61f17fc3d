/*
 * Pairs a type name with an int count, exposed to COM under a fixed GUID and serialized as IfcType
 * then Quantity with no XML namespace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [Serializable]
    [ComVisible(true)]
    [Guid("0BEBF19C-D4DA-4D1B-B67C-D56FAD2A90E8")]
    [DataContract(Name = "ProductSummary", Namespace = "")]
    public struct ProductSummary {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "IfcType", Order = 1)]
        public string IfcType;

        [DataMember(Name = "Quantity", Order = 2)]
        public int Quantity;
    }
}

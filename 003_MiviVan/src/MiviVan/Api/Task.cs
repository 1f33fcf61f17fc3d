/*
 * Holds one schedule item with an ID, name, description, three schedule values and a string array
 * of products. These go to COM as BSTRs and a SAFEARRAY of BSTR, and are serialized in declared
 * order with no XML namespace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [Serializable]
    [ComVisible(true)]
    [Guid("F96D190E-6C23-46CE-8CDB-6878E442E62A")]
    [DataContract(Name = "Task", Namespace = "")]
    public struct Task {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ID", Order = 1)]
        public string ID;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Description", Order = 3)]
        public string Description;

        /// <summary>
        /// Start, duration and finish are kept as text, so this type does no date parsing or
        /// checking.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ScheduleStart", Order = 4)]
        public string ScheduleStart;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ScheduleDuration", Order = 5)]
        public string ScheduleDuration;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ScheduleFinish", Order = 6)]
        public string ScheduleFinish;

        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        [DataMember(Name = "Products", Order = 7)]
        public string[] Products;
    }
}

/*
 * Holds the fields of one project record: identity, descriptive text, ownership, revision data,
 * size, timestamps and public, folder and lock flags. Strings cross COM as BSTRs, the long fields
 * as 64-bit integers and the flags as Win32 BOOLs. The data contract gives each member a fixed
 * wire name and position, with no XML namespace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
    [Serializable]
    [ComVisible(true)]
    [Guid("B6EA38BF-BCBF-4C13-AE70-F07895C5CD1E")]
    [DataContract(Name = "Project", Namespace = "")]
    public struct Project {
        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "ID", Order = 1)]
        public string ID;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Name", Order = 2)]
        public string Name;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Description", Order = 3)]
        public string Description;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "FileName", Order = 4)]
        public string FileName;

        /// <summary>
        /// Created, Modified and RevisionCreated are plain 64-bit integers marked I8, so they cross
        /// COM as 8-byte values with no date conversion in this struct.
        /// </summary>
        [MarshalAs(UnmanagedType.I8)]
        [DataMember(Name = "Created", Order = 5)]
        public long Created;

        [MarshalAs(UnmanagedType.I8)]
        [DataMember(Name = "Modified", Order = 6)]
        public long Modified;

        [MarshalAs(UnmanagedType.I8)]
        [DataMember(Name = "Size", Order = 7)]
        public long Size;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Person", Order = 8)]
        public string Person;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Organization", Order = 9)]
        public string Organization;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "Application", Order = 10)]
        public string Application;

        [MarshalAs(UnmanagedType.BStr)]
        [DataMember(Name = "User", Order = 11)]
        public string User;

        /// <summary>
        /// UnmanagedType.Bool sends IsPublic, IsFolder and IsLocked as 4-byte Win32 BOOL values,
        /// not as 1-byte or VARIANT_BOOL values.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        [DataMember(Name = "IsPublic", Order = 12)]
        public bool IsPublic;

        [MarshalAs(UnmanagedType.Bool)]
        [DataMember(Name = "IsFolder", Order = 13)]
        public bool IsFolder;

        [DataMember(Name = "RevisionNumber", Order = 14)]
        public int RevisionNumber;

        [DataMember(Name = "RevisionNotes", Order = 15)]
        public string RevisionNotes;

        [MarshalAs(UnmanagedType.I8)]
        [DataMember(Name = "RevisionCreated", Order = 16)]
        public long RevisionCreated;

        [DataMember(Name = "IfcVersion", Order = 17)]
        public string IfcVersion;

        [DataMember(Name = "MasterID", Order = 18)]
        public string MasterID;

        [DataMember(Name = "ParentID", Order = 19)]
        public string ParentID;

        [DataMember(Name = "AccountID", Order = 20)]
        public string AccountID;

        [DataMember(Name = "UserRevisionNumber", Order = 21)]
        public string UserRevisionNumber;

        [DataMember(Name = "RevisionGroupID", Order = 22)]
        public string RevisionGroupID;

        [MarshalAs(UnmanagedType.Bool)]
        [DataMember(Name = "IsLocked", Order = 23)]
        public bool IsLocked;
    }
}

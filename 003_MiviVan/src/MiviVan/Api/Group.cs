/*
 * Group record for COM and data-contract serialization. Nested Groups form a tree of any depth,
 * Products holds BSTR strings, Application is embedded inline, and Entity is a plain string.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to group data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("AADE2A49-D6BB-4D38-BD67-D096237A46BA")]
  [DataContract(Name = "Group", Namespace = "")]
  [Serializable()]
  public struct Group {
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
	[DataMember(Name = "Entity", Order = 4)]
	public string Entity;

	/// <summary>
	/// Each child is a full Group with its own Groups and Products, so walking a group means
	/// recursing through this field.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "Groups", Order = 5)]
	public Group[] Groups;

	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	[DataMember(Name = "Products", Order = 6)]
	public string[] Products;

	[DataMember(Name = "Application", Order = 7)]
	public Application Application;
  }
}

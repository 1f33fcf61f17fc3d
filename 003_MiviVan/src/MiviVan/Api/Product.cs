/*
 * Product record for COM and data-contract serialization. It holds an ID with ParentID and
 * SpatialStructureID links to other records, IFC entity and type names, descriptive strings, a
 * Domain byte, a Viewable flag and a Material string. GetAllProducts and GetProducts in IComQuery
 * return arrays of it.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to product data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("6A986FD5-F28F-4D6C-9EC6-0D25BC56B281")]
  [DataContract(Name = "Product", Namespace = "")]
  [Serializable()]
  public struct Product {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ID", Order = 1)]
	public string ID;

	/// <summary>
	/// Parents are referenced by ID string, so building a tree means matching ParentID against
	/// other products' ID values.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ParentID", Order = 2)]
	public string ParentID;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "SpatialStructureID", Order = 3)]
	public string SpatialStructureID;

	/// <summary>Range [1..8].</summary>
	[MarshalAs(UnmanagedType.I1)]
	[DataMember(Name = "Domain", Order = 4)]
	public byte Domain;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "IfcEntity", Order = 5)]
	public string IfcEntity;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "IfcType", Order = 6)]
	public string IfcType;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 7)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Description", Order = 8)]
	public string Description;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ObjectType", Order = 9)]
	public string ObjectType;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "PredefinedType", Order = 10)]
	public string PredefinedType;

	/// <summary>
	/// UnmanagedType.Bool makes this a 4-byte Win32 BOOL in the native record.
	/// </summary>
	[MarshalAs(UnmanagedType.Bool)]
	[DataMember(Name = "Viewable", Order = 11)]
	public bool Viewable;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Material", Order = 12)]
	public string Material;
  }
}

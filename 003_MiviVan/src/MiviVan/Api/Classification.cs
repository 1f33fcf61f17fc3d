/*
 * Classification records and their references, shaped for COM record marshalling and data-contract
 * serialization. A Classification holds top-level ClassificationReference entries, and each
 * reference can hold its own References array, so the data forms a tree of any depth. A struct can
 * nest itself only because arrays are reference fields. Products is a SafeArray of BSTR strings,
 * and Application is embedded inline.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to project classification data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("31EAD38D-FE7A-415C-BC7F-499104DCC9B2")]
  [DataContract(Name = "Classification", Namespace = "")]
  [Serializable()]
  public struct Classification {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 1)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Description", Order = 2)]
	public string Description;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Source", Order = 3)]
	public string Source;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Edition", Order = 4)]
	public string Edition;

	/// <summary>
	/// Each element crosses COM as a VT_RECORD, so the SafeArray's native layout follows
	/// ClassificationReference field by field.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "References", Order = 5)]
	public ClassificationReference[] References;

	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	[DataMember(Name = "Products", Order = 6)]
	public string[] Products;

	[DataMember(Name = "Application", Order = 7)]
	public Application Application;
  }

  /// <summary>Allows structured access to project classification reference data.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("9F4F2D41-A4D7-4645-8D18-E836849E255C")]
  [DataContract(Name = "ClassificationReference", Namespace = "")]
  [Serializable()]
  public struct ClassificationReference {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 1)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Identification", Order = 2)]
	public string Identification;

	/// <summary>
	/// Each child reference carries its own References, so code that reads a classification must
	/// recurse through this field; a null or empty array ends that branch.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "References", Order = 3)]
	public ClassificationReference[] References;

	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	[DataMember(Name = "Products", Order = 4)]
	public string[] Products;
  }
}

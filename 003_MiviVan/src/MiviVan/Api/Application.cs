/*
 * Application record describing a program, its organization, version and home page. It is laid out
 * sequentially for COM, and every field crosses as a BSTR, so a null string becomes a null BSTR.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to application properties.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("A72B0E02-6514-4C9E-AF1A-FB0DB219B4C0")]
  [DataContract(Name = "OwnerHistory", Namespace = "")]
  [Serializable()]
  public struct Application {
	/// <summary>
	/// Classification, Group and IfcRootEditParameters embed this struct by value, so changing its
	/// fields changes their native layout too.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 1)]
	public string Name;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Identifier", Order = 2)]
	public string Identifier;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Organization", Order = 3)]
	public string Organization;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "OrganizationIdentifier", Order = 4)]
	public string OrganizationIdentifier;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Version", Order = 5)]
	public string Version;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "WWWHomePageURL", Order = 6)]
	public string WWWHomePageURL;
  }
}

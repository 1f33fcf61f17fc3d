/*
 * IFC error record for COM and data-contract serialization: a short Code plus the GlobalId, Entity
 * and Property strings, each a BSTR, that locate the error.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to IFC file errors.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("A1FD484D-97BD-49C7-8118-960012BC2BCD")]
  [DataContract(Name = "IfcError", Namespace = "")]
  [Serializable()]
  public struct IfcError {
	/// <summary>
	/// Code is a 16-bit signed value, so it ranges from -32768 to 32767.
	/// </summary>
	[DataMember(Name = "Action", Order = 1)]
	public short Code;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "GlobalId", Order = 2)]
	public string GlobalId;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Entity", Order = 3)]
	public string Entity;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Property", Order = 4)]
	public string Property;
  }
}

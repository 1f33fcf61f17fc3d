/*
 * Named property value used by IFC root queries and edits. Value is an object array, and the
 * KnownType attributes let data-contract deserialization accept IfcRootProperty and IfcRootEdit
 * values inside it, so properties can nest.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to IFC root property information.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("99E9F6AF-6A94-41AC-8237-58007EE70A03")]
  [DataContract(Name = "IfcRootProperty", Namespace = "")]
  [Serializable()]
  [KnownType(typeof(MiviVan.Api.IfcRootProperty))]
  [KnownType(typeof(MiviVan.Api.IfcRootEdit))]
  public struct IfcRootProperty {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 1)]
	public string Name;

	[DataMember(Name = "Value", Order = 2)]
	public object[] Value;
  }
}

/*
 * One edit to an IFC root object for COM and data-contract serialization: an Action byte, the
 * object's GlobalId and Entity, and IfcRootProperty entries that carry the values.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to IFC file editing.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("EDC65AD4-C804-45B9-8409-F221729A295E")]
  [DataContract(Name = "IfcRootEdit", Namespace = "")]
  [Serializable()]
  public struct IfcRootEdit {
	/// <summary>
	/// Held in a single byte, so values run from 0 to 255.
	/// </summary>
	[DataMember(Name = "Action", Order = 1)]
	public byte Action;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "GlobalId", Order = 2)]
	public string GlobalId;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Entity", Order = 3)]
	public string Entity;

	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "Properties", Order = 4)]
	public IfcRootProperty[] Properties;
  }
}

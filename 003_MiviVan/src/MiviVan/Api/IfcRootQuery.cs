/*
 * IFC root object description used both as the query sent to GetIfcRootObjects and as its result,
 * identified by GlobalId and Entity.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to IFC root object info.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("4BD85B87-D583-41BB-86CD-B6BC92923B3B")]
  [DataContract(Name = "IfcRootQuery", Namespace = "")]
  [Serializable()]
  public struct IfcRootQuery {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "GlobalId", Order = 1)]
	public string GlobalId;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Entity", Order = 2)]
	public string Entity;

	/// <summary>
	/// In results this holds the properties read for the object, and each entry's Value is an
	/// object array.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)]
	[DataMember(Name = "Properties", Order = 3)]
	public IfcRootProperty[] Properties;
  }
}

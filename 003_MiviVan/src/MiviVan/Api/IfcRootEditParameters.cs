using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to IFC file editing.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("65815A3F-3667-42EA-AED6-4E7A6A10F2FD")]
  [DataContract(Name = "IfcRootEditParameters", Namespace = "")]
  [Serializable()]
  public struct IfcRootEditParameters {
	/// <summary>
	/// The project the edits apply to.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ProjectID", Order = 1)]
	public string ProjectID;

	[DataMember(Name = "Application", Order = 2)]
	public Application Application;

	/// <summary>
	/// The edits go as a SafeArray.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray)]
	[DataMember(Name = "IfcRootEdits", Order = 3)]
	public IfcRootEdit[] IfcRootEdits;

	/// <summary>
	/// An int passed along with the edits.
	/// </summary>
	[DataMember(Name = "Version", Order = 4)]
	public int Version;

	/// <summary>Bit field:  0x01=see CloudResponseMessage/Exception elements, 0x02=see CloudResponseMessage/Error/Details elements, 0x04=include, CloudResponseMessage/Queries element</summary>
	[DataMember(Name = "Flags", Order = 5)]
	public int Flags;
  }
}

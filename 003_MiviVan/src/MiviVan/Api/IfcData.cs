using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to the IFC database.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("C4B0D5BA-E9F7-4C80-AA63-B4CD9FACB34D")]
  [DataContract(Name = "IfcData", Namespace = "")]
  public struct IfcData {
	/// <summary>
	/// The session these commands belong to.
	/// </summary>
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "SessionID", Order = 1)]
	public string SessionID;

	/// <summary>
	/// Marshalled as a SafeArray of BSTRs, like the SafeArrays used in the other records.
	/// </summary>
	[MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
	[DataMember(Name = "Commands", Order = 2)]
	public string[] Commands;
  }
}

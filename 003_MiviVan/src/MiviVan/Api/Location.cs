/*
 * Location record for COM and data-contract serialization that pairs an ID string with an
 * elevation.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to location information.</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("DD30D6D9-DC8E-4DFF-9117-6B839F751F35")]
  [DataContract(Name = "Location", Namespace = "")]
  [Serializable()]
  public struct Location {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ID", Order = 1)]
	public string ID;

	/// <summary>
	/// R4 marshals it as a 4-byte IEEE float, so only about seven significant digits survive.
	/// </summary>
	[MarshalAs(UnmanagedType.R4)]
	[DataMember(Name = "Elevation", Order = 2)]
	public float Elevation;
  }
}

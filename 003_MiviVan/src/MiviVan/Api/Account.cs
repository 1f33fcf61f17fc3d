/*
 * Account record that crosses COM as a sequential struct and goes through data-contract
 * serialization, with ID then Name in that order and both strings sent as BSTRs.
 */
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MiviVan.Api {
  /// <summary>Allows structured access to data access properties (account).</summary>
  [StructLayout(LayoutKind.Sequential)]
  [ComVisible(true)]
  [Guid("8687C83B-B509-4BE3-BAD1-B7583B841CFF")]
  [DataContract(Name = "Account", Namespace = "")]
  public struct Account {
	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "ID", Order = 1)]
	public string ID;

	[MarshalAs(UnmanagedType.BStr)]
	[DataMember(Name = "Name", Order = 2)]
	public string Name;
  }
}

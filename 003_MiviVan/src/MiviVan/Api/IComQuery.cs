/*
 * IUnknown-based COM query interface. After login, callers list accounts, find or list projects
 * under an account ID, then read products, summaries, property sets and IFC root objects by
 * project ID. Most methods use PreserveSig, so their int is the native return and results come
 * back through out arrays.
 */
using System.Runtime.InteropServices;

namespace MiviVan.Api {
  /// <summary>Supports querying of project data.</summary>
  [ComVisible(true)]
  [Guid("C8C4F98E-FAD2-498C-9CA6-A6FFE529FF22")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComQuery {
	bool LoginForm();
	/// <summary>
	/// PreserveSig makes the bool the raw native return value instead of an HRESULT, so a failure
	/// is not raised as an exception here.
	/// </summary>
	[PreserveSig]
	bool IsLoggedIn();
	[PreserveSig]
	string GetLoggedInUser();
	string GetSecurityToken();
	void SetSecurityToken(string token);
	[PreserveSig]
	int GetUserAccounts(
	  out Account[] accounts);
	[PreserveSig]
	int SearchProjectsByDescription(
	  [In, MarshalAs(UnmanagedType.BStr)] string accountID,
	  [In, MarshalAs(UnmanagedType.BStr)] string searchText,
	  out Project[] projects);
	[PreserveSig]
	int SearchProjectsByName(
	  [In, MarshalAs(UnmanagedType.BStr)] string accountID,
	  [In, MarshalAs(UnmanagedType.BStr)] string searchText,
	  out Project[] projects);
	/// <summary>
	/// Only this search states the out array's marshalling explicitly, as a SafeArray of records;
	/// the description and name searches rely on the default.
	/// </summary>
	[PreserveSig]
	int SearchProjectsByFileName(
	  [In, MarshalAs(UnmanagedType.BStr)] string accountID,
	  [In, MarshalAs(UnmanagedType.BStr)] string searchText,
	  [Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_RECORD)] out Project[] projects);
	[PreserveSig]
	int GetProjects(
	  [In, MarshalAs(UnmanagedType.BStr)] string accountID,
	  out Project[] projects);
	[PreserveSig]
	int GetProject(
	  [In, MarshalAs(UnmanagedType.BStr)] string projectID,
	  out Project project);
	[PreserveSig]
	int GetAllProducts(
	  [In, MarshalAs(UnmanagedType.BStr)] string projectID,
	  out Product[] products);
	[PreserveSig]
	int GetProducts(
	  [In] ProductFilter filter,
	  out Product[] products);
	[PreserveSig]
	int GetProductSummary(
	  [In, MarshalAs(UnmanagedType.BStr)] string projectID,
	  out ProductSummary[] products);
	[PreserveSig]
	int GetPropertySets(
	  [In, MarshalAs(UnmanagedType.BStr)] string projectID,
	  out PropertySet[] sets);
	/// <summary>
	/// The query array is sent in and matching objects return in queryResult. Both use IfcRootQuery
	/// records with GlobalId, Entity and Properties.
	/// </summary>
	[PreserveSig]
	int GetIfcRootObjects(
	  [In, MarshalAs(UnmanagedType.BStr)] string projectID,
	  [In] IfcRootQuery[] query,
	  out IfcRootQuery[] queryResult);
  }
}

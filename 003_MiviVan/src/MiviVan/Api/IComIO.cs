/*
 * IUnknown-based COM interface for logging in, getting and setting the security token, and
 * uploading an IFC file to an account folder.
 */
using System.Runtime.InteropServices;

namespace MiviVan.Api {
  /// <summary>Supports modification of project data.</summary>
  [ComVisible(true)]
  [Guid("B3D028A7-4B6A-41F6-AF78-781C69613332")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IComIO {
	bool LoginForm();
	bool IsLoggedIn();
	string GetSecurityToken();
	void SetSecurityToken(string token);
	/// <summary>
	/// With PreserveSig the int is the native return value rather than an HRESULT turned into an
	/// exception. The progress delegate goes as a function pointer, so it must stay reachable while
	/// native code may call it.
	/// </summary>
	[PreserveSig]
	int UploadIFC(
	  [In, MarshalAs(UnmanagedType.BStr)] string fileName,
	  [In, MarshalAs(UnmanagedType.BStr)] string accountID,
	  [In, MarshalAs(UnmanagedType.BStr)] string folderID,
	  [Out, MarshalAs(UnmanagedType.BStr)] out string projectID,
	  [Out, MarshalAs(UnmanagedType.BStr)] out string error,
	  [In, MarshalAs(UnmanagedType.FunctionPtr)] ProgressEventHandler progressCallback);
  }
}

using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using AddIn;

// The suite's stand-in host and the tests call the loader; in the suite its native half did.
[assembly: InternalsVisibleTo("TeamplanHost")]
[assembly: InternalsVisibleTo("AddIn.Tests")]

/// <summary>
/// The host's COM object as the native caller hands it in; only its address is used.
/// </summary>
internal struct IUnknown
{
}

/// <summary>
/// The managed members of the add-in loader, moved out of Module1.cs (whose native rest does not compile).
/// </summary>
internal partial class Module1
{
	internal unsafe static IGarbelioAPPAddIn LoadAddIn(string dllname, IUnknown* app_ptr)
	{
		// LoadFile loads from this exact path. A missing or invalid file throws here, and the
		// exception reaches the caller.
		Type[] exportedTypes = Assembly.LoadFile(dllname).GetExportedTypes();
		Type addInInterface = typeof(IGarbelioAPPAddIn);
		for (int i = 0; i < exportedTypes.Length; i++)
		{
			// The first exported type assignable to the add-in interface wins, in the order
			// GetExportedTypes returns them. Any later matches are ignored.
			if (addInInterface.IsAssignableFrom(exportedTypes[i]))
			{
				// The type needs a public parameterless constructor, or CreateInstance throws.
				IGarbelioAPPAddIn addIn = (IGarbelioAPPAddIn)Activator.CreateInstance(exportedTypes[i]);
				// The host's IUnknown is wrapped in a runtime callable wrapper, so the add-in
				// receives an ordinary managed object.
				object application = global::System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(new IntPtr(app_ptr));
				// The add-in is started before it is returned, so the caller only ever gets a
				// started add-in. If ApplicationStart throws, nothing is returned.
				addIn.ApplicationStart(application);
				return addIn;
			}
		}
		// A library with no matching exported type gives null, not an exception.
		return null;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool ContainsIgnoreCase(string[] strArray, string searchString)
	{
		for (int i = 0; i < strArray.Length; i++)
		{
			// This is a substring test, not an equality test. With "cppinterface.dll" as the
			// entry, a file named "mycppinterface.dll" also matches. ToLower uses the current
			// culture, and a null entry would throw.
			if (strArray[i].ToLower().Contains(searchString.ToLower()))
			{
				return true;
			}
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsInBidConSyncFolder(string path)
	{
		// The walk starts at the parent, so only enclosing folders count. The file's own name is
		// never compared.
		DirectoryInfo parent = Directory.GetParent(path);
		while (parent != null)
		{
			// The whole folder name must match, ignoring case. "bidconsync" matches, but
			// "BidConSyncOld" does not.
			if (parent.Name.Equals("BidConSync", StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			// Parent becomes null above the root, which ends the loop with false.
			parent = parent.Parent;
		}
		return false;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsExcludedDll(string path)
	{
		string fileName = Path.GetFileName(path);
		string[] excludedNames = new string[1] { "cppinterface.dll" };
		int result;
		// A library is excluded when its file name contains the interop library's name or when any
		// enclosing folder matches. The folder walk runs only if the name test fails.
		if (!ContainsIgnoreCase(excludedNames, fileName) && !IsInBidConSyncFolder(path))
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}
}

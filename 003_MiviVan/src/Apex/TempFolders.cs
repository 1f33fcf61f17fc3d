/*
 * Looks up a folder path in the registry and falls back to the system temp folder. Registry
 * strings are read under the current user first and then under the local machine. A missing key or
 * value reads as an empty string.
 */
namespace Apex
{
	public static class TempFolders
	{
		public static string GetParamString(Microsoft.Win32.RegistryKey key, string subkey, string value_name)
		{
			string result = "";

			Microsoft.Win32.RegistryKey subkey_ptr = key.OpenSubKey(subkey, false);
			// A missing subkey leaves the result empty, and a missing value yields the empty
			// default rather than null.
			if (subkey_ptr != null)
				result = subkey_ptr.GetValue(value_name, "").ToString();

			return result;
		}

		public static string GetParamString(string subkey, string value_name)
		{
			// Try the current user registry key first.
			string result = GetParamString(Microsoft.Win32.Registry.CurrentUser,
				subkey, value_name);

			// Try HKLM if we didn't find it.
			if (result.Length == 0)
				result = GetParamString(Microsoft.Win32.Registry.LocalMachine,
					subkey, value_name);

			// Return the parameter's value.
			return result;
		}

		public static string GetQPBimPath()
		{
			string QPBimPath = System.IO.Path.GetTempPath();
			string QPBimPathCheck = GetParamString("SOFTWARE\\Mirilio\\Powerproject Teamplan\\1.0\\Client\\", "BimFolder");
			// The registry folder is used only when it is set and exists on disk; otherwise the
			// path from GetTempPath is returned.
			if (QPBimPathCheck != "" && System.IO.Directory.Exists(QPBimPathCheck)) QPBimPath = QPBimPathCheck;
			return QPBimPath;
		}
	}
}

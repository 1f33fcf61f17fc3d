using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Apex
{
	/// <summary>
	/// A list of strings kept under one value name in the per-user registry, newest first (e.g. the
	/// recent files). Paths compare without regard to case.
	/// </summary>
	public class RegStrings : IEnumerable<string>
	{
		readonly string name;
		readonly List<string> strings;

		public RegStrings(string name)
		{
			this.name = name;
			strings = (Application.UserAppDataRegistry.GetValue(name) as string[] ?? new string[0]).ToList();
		}

		public void RemoveAll(string s)
		{
			strings.RemoveAll(x => string.Equals(x, s, StringComparison.OrdinalIgnoreCase));
		}

		public void Save(int max)
		{
			Application.UserAppDataRegistry.SetValue(name, strings.Take(max).ToArray());
		}

		/// <summary>
		/// Puts s at the front of the list called name, once, and keeps at most max entries.
		/// </summary>
		public static void AddFirst(string name, int max, string s)
		{
			var list = new RegStrings(name);
			list.RemoveAll(s);
			list.strings.Insert(0, s);
			list.Save(max);
		}

		public IEnumerator<string> GetEnumerator()
		{
			return strings.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Apex
{
	/// <summary>
	/// Collects the errors of a piece of work on this thread; Display shows them once and clears them.
	/// </summary>
	public static class ErrorStack
	{
		[ThreadStatic]
		static List<string> errors;

		/// <returns>false, so a failing method can return it.</returns>
		public static bool Push(string error)
		{
			(errors ?? (errors = new List<string>())).Add(error);
			return false;
		}

		public static bool Push(Exception e)
		{
			return Push(e.Message);
		}

		public static void Display()
		{
			if (errors == null || errors.Count == 0)
				return;
			string text = string.Join(Environment.NewLine, errors);
			errors.Clear();
			MessageBox.Show(ApexMDI.Instance, text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}
}

/*
 * Resolves display text by key from the assembly's ZenvoNix.Resources resource set and turns each
 * "~" into a CRLF line break. A missing key is logged and the key itself is returned instead.
 */
using System;
using System.Text;
using System.Globalization;
using System.Resources;
using System.Reflection;
using Microsoft.VisualBasic.CompilerServices;
namespace ZenvoNix
{
	[StandardModule]
	internal sealed class Langs
	{
		public static CultureInfo CurrentCulture = new CultureInfo("en-GB");

		private static ResourceManager RM = new ResourceManager("ZenvoNix.Resources", Assembly.GetExecutingAssembly());

		internal static void InitaliseModule()
		{
			RM.IgnoreCase = true;
		}

		internal static string GT(string TextCode)
		{
			// This lookup uses the thread's UI culture. CurrentCulture applies only to the
			// UnknownText lookup in the log message below.
			string @string = RM.GetString(TextCode);
			if (@string == null)
			{
				PE2.logDebug((RM.GetString("UnexpectedError") ?? "UnexpectedError").Replace("~", "\r\n") + " " + string.Format("{0} '{1}'", RM.GetString("UnknownText", CurrentCulture), TextCode));
				@string = TextCode;
			}
			@string = @string.Replace("~", "\r\n");
			return @string;
		}
	}
}

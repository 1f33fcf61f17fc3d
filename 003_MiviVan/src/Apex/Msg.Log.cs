using System.Diagnostics;

namespace Apex
{
	/// <summary>
	/// The viewer's diagnostic log (loading, decompression and pipe timings).
	/// </summary>
	public static class Msg
	{
		public static void Log(string text)
		{
			Trace.WriteLine(text);
		}
	}
}

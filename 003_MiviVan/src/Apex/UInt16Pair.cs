using System.Runtime.InteropServices;

namespace Apex
{
	/// <summary>
	/// Two 16-bit values filled in by the renderer, e.g. a pattern texture's width and height.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct UInt16Pair
	{
		public ushort First;
		public ushort Second;
	}
}

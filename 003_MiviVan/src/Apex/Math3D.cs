namespace Apex
{
	/// <summary>
	/// Constants of the geometry code.
	/// </summary>
	public static class Math3D
	{
		public const double TwoPi = 2 * System.Math.PI;
	}
}

namespace Apex
{
	/// <summary>
	/// Archive format versions (Archive.Version) at which a class's stored fields changed.
	/// </summary>
	public static class ApexVersion
	{
		public const int V7 = 7;
		public const int V10 = 10;
		public const int V11 = 11;
		public const int V35 = 35;
		public const int V55 = 55;
	}
}

namespace Apex
{
	/// <summary>
	/// Options for splitting faces across a plane.
	/// </summary>
	[System.Flags]
	public enum SplitFlags
	{
		None = 0,
		AreaTests = 1,
		Allow1DTris = 2,
	}
}

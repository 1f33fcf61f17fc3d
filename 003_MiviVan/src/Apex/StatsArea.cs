namespace Apex
{
	/// <summary>
	/// The parts of the statistics work. The first four are switches (see StatsOptions.NumSwitches),
	/// all of them are timed.
	/// </summary>
	public enum StatsArea
	{
		BuildMesh,
		Gross,
		Net,
		BoundingBox,
		HorizontalSilhouette,
		ForwardSilhouette,
		HSilhouetteForAggregates,
		FSilhouetteForAggregates,
		Roof,
		Sanitize,
		CombineMeshes,
	}
}

namespace Apex
{
	/// <summary>
	/// What a <see cref="MSG.PropList"/> message asks of the properties and tree windows.
	/// </summary>
	public enum PropListAction
	{
		Add,
		SyncSelect,
		ShowItemExpandingAncestors,
		PopulateTypeCombo = Add,
	}
}

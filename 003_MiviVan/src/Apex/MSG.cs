namespace Apex
{
	/// <summary>
	/// The messages that <see cref="INode.Invoke"/> passes down the tree.
	/// </summary>
	public enum MSG
	{
		Command,
		TreeCommand,
		ContextMenu,
		EndContextMenu,
		PropList,
		IdleUpdate,
		TranslateItem,
		DropAccept,
		TreeList,
		CanDelete,
		Help,
	}

	/// <summary>
	/// What a change makes stale; kept in the lower byte of <see cref="Node.flags"/>.
	/// </summary>
	[System.Flags]
	public enum Inval
	{
		None = 0,
		Properties = 1,
		Render = 2,
		Names = 4,
		TreeList = 8,
		Selection = 16,
		Nodes = 32,
		Idle = 1024,
	}
}

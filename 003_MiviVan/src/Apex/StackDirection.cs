namespace Apex
{
	/// <summary>
	/// The side a product is moved to when it is stacked beside the others.
	/// </summary>
	public enum StackDirection
	{
		Left,
		Right,
		Front,
		Back,
		Up,
		Down,
	}
}

namespace Apex
{
	/// <summary>
	/// Winding rule handed to the tessellator (StartTess3): keep the regions wound counter-clockwise
	/// (Positive) or clockwise (Negative) about the normal. Plain tessellation passes 0, the odd rule.
	/// </summary>
	public enum Winding
	{
		Positive = 2,
		Negative = 3,
	}
}

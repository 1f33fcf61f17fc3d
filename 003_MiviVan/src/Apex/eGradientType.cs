namespace Apex
{
	/// <summary>
	/// How the view's background is filled.
	/// </summary>
	public enum eGradientType
	{
		eSolidColour,
	}
}

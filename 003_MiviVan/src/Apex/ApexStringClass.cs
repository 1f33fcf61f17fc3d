namespace Apex
{
	/// <summary>
	/// ApexResource ids of properties that are not IFC attributes and have no id of their own class.
	/// </summary>
	public static class ApexStringClass
	{
		public const int Show = 3160;
	}
}

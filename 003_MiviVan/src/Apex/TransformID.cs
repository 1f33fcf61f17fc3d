namespace Apex
{
	/// <summary>
	/// Slots of the renderer's transform stack (IDC.PushTransform/PopTransform) used by the 2D nodes
	/// and tools; the other callers pass their own numbers.
	/// </summary>
	public static class TransformID
	{
		public const int OBJECT = 10;
		public const int GRABCIRCLE = 11;
		public const int GRABHANDLE = 12;
	}
}

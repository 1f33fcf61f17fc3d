namespace Apex
{
	/// <summary>
	/// Slots of the renderer's transform stack (IDC.PushTransform/PopTransform) used while the model
	/// is drawn: a project's scale and orientation, a content placement, a product's placement
	/// (<see cref="Dc.Transform"/>).
	/// </summary>
	public static class TransformGravity
	{
		public const int Project = 1;
		public const int Content = 2;
	}

	public static class Dc
	{
		public const int Transform = 3;
	}
}

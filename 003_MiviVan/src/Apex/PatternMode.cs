namespace EmbeddableViewer
{
	/// <summary>
	/// How product patterns are laid on: flat on screen or fixed to the model.
	/// </summary>
	public enum PatternMode
	{
		Pattern2D,
		Pattern3D,
	}
}

namespace Apex
{
	/// <summary>
	/// How one display list is drawn; combined and handed to the renderer.
	/// </summary>
	[System.Flags]
	public enum RenderFlags
	{
		None = 0,
		Ortho = 1,
		MRT = 2,
		ShadowMap = 4,
		UncappedClips = 8,
		SuppressIDs = 16,
		DisableZWrite = 32,
		NoCulling = 64,
		LowResolution = 128,
		GrowthSimulation = 256,
		Pattern2D = 512,
		Pattern3D = 1024,
	}
}

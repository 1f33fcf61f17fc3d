namespace Apex
{
	/// <summary>
	/// Which texture table a texture goes to; the renderer takes the value with each upload.
	/// </summary>
	public enum TextureType
	{
		Diffuse,
		NormalMap,
		Pattern,
		DiffuseSkyBox,
		Normal = NormalMap,
		Top,
		Sides,
	}
}

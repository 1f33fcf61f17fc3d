using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// TypeID: 253<br></br>
	/// Usage: concrete<br></br>
	/// </summary>
	[ApexResource(ClassID.IfcImageTexture)]
	public class IfcImageTexture : IfcSurfaceTexture
	{
		/// <summary>
		/// The type name code as defined in ISO 10303-21.
		/// </summary>
		public const string TypeName = "IFCIMAGETEXTURE";

		// Fields
		private string urlReference;


		// Properties
		/// <summary>
		/// reference for image content. It may be a URL, or other means of addresssing some other place - but it must be something that
		/// can be transferred as
		/// a Step-like string.
		/// </summary>
		[ApexResource(320)]
		public string UrlReference
		{
			get
			{
				return this.urlReference;
			}
		}


		// Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// The URL is required; a missing one becomes an empty string.
			this.urlReference = GetValue(4, "");
			if (compress)
			{
				CompressSubNodes();
			}
		}
		/// <summary>
		/// implements Serialize for topology navigation
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.urlReference);
		}
	}
}

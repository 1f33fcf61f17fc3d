/*
 * Holds an image texture given as raw pixels: width, height and colour component count are
 * integers at attribute indices 4, 5 and 6, and the pixel data is a string list at index 7. All
 * four values are archived after the base fields in the same order they are read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcPixelTexture)]		
	public class IfcPixelTexture : IfcSurfaceTexture
	{
		public const string TypeName = "IFCPIXELTEXTURE";
		
		private int width;
		private int height;
		private int colourComponents;
		private string[] pixel;

		[ApexResource(320)]
		public int Width
		{
			get
			{
				return width;
			}
		}

		[ApexResource(321)]
		public int Height
		{
			get
			{
				return height;
			}
		}

		[ApexResource(322)]
		public int ColourComponents
		{
			get
			{
				return colourComponents;
			}
		}

		[ApexResource(323)]
		public string[] Pixel
		{
			get
			{
				return pixel;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Indices 4 to 7 are read here.
			this.width = GetInt(this, 4);
			this.height = GetInt(this, 5);
			this.colourComponents = GetInt(this, 6);
			this.pixel = GetStringList(this, 7);
            // Compression waits until all four values have been read.
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Width, height, component count and pixels must keep this order, because reading an
			// archive replays the same sequence.
			ar.Serialize(ref this.width );
			ar.Serialize(ref this.height );
			ar.Serialize(ref this.colourComponents );
			ar.Serialize(ref this.pixel );
        }
    }
}

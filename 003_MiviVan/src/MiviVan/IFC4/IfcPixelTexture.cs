using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>Applies a pixel based image to a surface, the pixels corresponding to a grid of the same size. An optional surface texture transformation may be used to scale up, scale down, or rotate the image.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: Created for IFC release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcPixelTexture4)]
    public class IfcPixelTexture : IfcSurfaceTexture
    {

        /// <summary>
        /// Always reads "IFCPIXELTEXTURE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCPIXELTEXTURE";
        
        private int width;
        
        private int height;
        
        private int colourComponents;
        
        /// <summary>
        /// Holds one packed value per pixel entry in the file.
        /// </summary>
        private IfcPixelTexture.PixelValue[] pixel;
        
        /// <summary>
        /// <para>Number of pixels along the first direction of the texture.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(320)]
        public int Width
        {
            get
            {
                return this.width;
            }
        }

        /// <summary>
        /// <para>Number of pixels along the second direction of the texture.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(321)]
        public int Height
        {
            get
            {
                return this.height;
            }
        }

        /// <summary>
        /// <para>The number of colour components given in the list Pixel. A value of 1 indicates a monochrome bitmap texture, 3 indicates RGB.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(322)]
        public int ColourComponents
        {
            get
            {
                return this.colourComponents;
            }
        }

        /// <summary>
        /// <para>The pixel values of the texture.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(323)]
        public IfcPixelTexture.PixelValue[] Pixel
        {
            get
            {
                return this.pixel;
            }
        }
        
        /// <summary>
        /// Width, height and component count are at 5 to 7 after the five texture attributes.
        /// Missing values read as 0, and no check ties the pixel count to width times height.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.width = IfcNode.GetInt(this, 5, 0);
            this.height = IfcNode.GetInt(this, 6, 0);
            this.colourComponents = IfcNode.GetInt(this, 7, 0);
            // Each binary entry in list 8 is converted to a packed value.
            this.pixel = IfcNode.GetList<IfcBinary>(this, 8, false).Select(bin => bin.PixelValue).ToArray();
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.width);
            ar.Serialize(ref this.height);
            ar.Serialize(ref this.colourComponents);
            // From archive version 35 pixels are written as structs. Older archives hold hex
            // strings, which are converted on load.
            if (ar.Version >= ApexVersion.V35)
            {
                ar.Serialize(ref pixel);
                return;
            }
            // Starts empty so that a stored empty list still yields an empty array.
            string[] old = new string[0];
            ar.Serialize(ref old);
            pixel = old.Select(hexString => new IfcBinary(hexString).PixelValue).ToArray();
        }
        
        /// <summary>
        /// A single 32-bit value per pixel. Its layout in the archive depends on this struct
        /// keeping exactly this one field.
        /// </summary>
        public struct PixelValue
        {
            
            public uint Value;
        }
    }
}

using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>Applies an image from a non-predefined source, that is linked to from a http URL (or local folder by means of a file:// URL) to the surface. The image must be accessible for the time of use.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: New entity in IFC Release 2x2.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcImageTexture4)]
    public class IfcImageTexture : IfcSurfaceTexture
    {

        /// <summary>
        /// Always reads "IFCIMAGETEXTURE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCIMAGETEXTURE";
        
        /// <summary>
        /// Stored exactly as read. The reference is not resolved or validated here.
        /// </summary>
        private string uRLReference;
        
        /// <summary>
        /// <para>The reference to an image via an URL from a non predefined source.</para>
        /// <para>The format is identified by its file extension .jpg, .gif or alike, "file://" can be used as URL scheme for a local folder</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(320)]
        public string URLReference
        {
            get
            {
                return this.uRLReference;
            }
        }
        
        /// <summary>
        /// Texture attributes take indices 0 to 4, so the URL is at 5. It is read as a required
        /// value with an empty default.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.uRLReference = IfcNode.GetValue(this, 5, "");
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.uRLReference);
        }
    }
}

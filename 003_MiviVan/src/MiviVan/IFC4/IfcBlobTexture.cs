using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// A surface texture whose image data is held directly in the model.
    /// </summary>
    [ApexResource(ClassID.IfcBlobTexture4)]
    public class IfcBlobTexture : IfcSurfaceTexture
    {

        /// <summary>
        /// Always reads "IFCBLOBTEXTURE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCBLOBTEXTURE";
        
        /// <summary>
        /// RasterCode holds raw bytes in the current archive layout.
        /// </summary>
        private string rasterFormat;
        
        private byte[] rasterCode;
        
        /// <summary>
        /// <para>The format of the image data held in RasterCode.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Added to list of attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(320)]
        public string RasterFormat
        {
            get
            {
                return this.rasterFormat;
            }
        }

        /// <summary>
        /// <para>The RasterCode contains the image data for the IfcSurfaceTexture.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Added to list of attributes in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(321)]
        public byte[] RasterCode
        {
            get
            {
                return this.rasterCode;
            }
        }
        
        /// <summary>
        /// Texture attributes occupy indices 0 to 4, so RasterFormat is at 5. The raster data comes
        /// from the binary child node.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.rasterFormat = IfcNode.GetValue(this, 5, "");
            this.rasterCode = IfcNode.GetChild<IfcBinary>(this).Value;
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// From archive version 35 the raster is stored as bytes. Older archives stored it as a
        /// string, which is converted through IfcBinary on load.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.rasterFormat);
            if (ar.Version >= ApexVersion.V35)
            {
                ar.Serialize(ref this.rasterCode);
                return;
            }
            // The string must still be read from older archives to consume its place in the
            // stream, even though only the decoded bytes are kept.
            string old = "";
            ar.Serialize(ref old);
            rasterCode = new IfcBinary(old).Value;
        }
    }
}

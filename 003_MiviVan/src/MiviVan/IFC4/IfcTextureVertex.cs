using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>Coordinates of the vertex in the texture space. Required by IfcVertexBasedTextureMap.TexCoords to indicate positions in the texture space.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: IAI implementer agreement 28-Feb-2001, new entity to IFC2x/PC.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcTextureVertex4)]
    public class IfcTextureVertex : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCTEXTUREVERTEX". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCTEXTUREVERTEX";
        
        /// <summary>
        /// Coordinates keep the length given in the file. No fixed dimension is enforced.
        /// </summary>
        private double[] coordinates;
        
        /// <summary>
        /// <para>List of coordinate values in the texture space.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute to IFC2x/PC.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public double[] Coordinates
        {
            get
            {
                return this.coordinates;
            }
        }
        
        /// <summary>
        /// A single list attribute at index 0.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Contains no sub-entities. No need for compression.
            this.coordinates = IfcNode.GetDoubleList(this, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The upgrade variant also reads float arrays written by older archives.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeUpgradedFloatArray(ref this.coordinates);
        }
    }
}

using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>Coordinates of vertices in the texture space.</para>
    /// </summary>
    [ApexResource(ClassID.IfcTextureVertexList4)]
    public class IfcTextureVertexList : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCTEXTUREVERTEXLIST". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCTEXTUREVERTEXLIST";
        
        /// <summary>
        /// Holds the whole list as one flat array of doubles.
        /// </summary>
        private double[] texCoordsList;
        
        /// <summary>
        /// <para>List of positions in the texture space.</para>
        /// </summary>
        [ApexResource(310)]
        public double[] TexCoordsList
        {
            get
            {
                return this.texCoordsList;
            }
        }
        
        /// <summary>
        /// Reads the list at index 0. No grouping into vertices is done here.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Contains no sub-entities. No need for compression.
            this.texCoordsList = IfcNode.GetDoubleList(this, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeUpgradedFloatArray(ref this.texCoordsList);
        }
    }
}

using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// Abstract base for textures. It occupies file attributes 0 to 4, so subclasses read their own
    /// from index 5 onward.
    /// </summary>
    public abstract class IfcSurfaceTexture : IfcPresentationItem
    {
        
        private string mode;
        
        /// <summary>
        /// Parameter may be null or empty when the file gives no parameter list.
        /// </summary>
        private string[] parameter;
        
        private bool repeatS;
        
        private bool repeatT;
        
        /// <summary>
        /// <para>Whether the texture is repeated along the S direction of the texture coordinates.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public bool RepeatS
        {
            get
            {
                return this.repeatS;
            }
        }

        /// <summary>
        /// <para>Whether the texture is repeated along the T direction of the texture coordinates.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public bool RepeatT
        {
            get
            {
                return this.repeatT;
            }
        }

        /// <summary>
        /// <para>The mode how the texture is applied.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public string Mode
        {
            get
            {
                return this.mode;
            }
        }

        /// <summary>
        /// <para>Assigns a two-dimensional texture transformation operator to the surface texture. The texture transformation operator allows to scale, translate, and rotate the surface texture to achieve e.g. the desired repetition of the texture. If not given, no transformation takes place.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(313)]
        public IfcCartesianTransformationOperator2D TextureTransform
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcCartesianTransformationOperator2D>(this);
            }
        }

        /// <summary>
        /// <para>Textual representation of the mode, must follow the definitions as given in the corresponding subsection. The list of attributes is exhaustive for a specific mode, unless it is declared to be extendable.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>NOTE: Attribute values are defined in the subtypes of IfcSurfaceTexture.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(314)]
        public string[] Parameter
        {
            get
            {
                return this.parameter;
            }
        }
        
        /// <summary>
        /// RepeatS and RepeatT are required booleans and read as false if missing. Mode is
        /// optional, and Parameter is read from index 4.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.repeatS = IfcNode.GetValue(this, 0, false);
            this.repeatT = IfcNode.GetValue(this, 1, false);
            this.mode = IfcNode.GetOptionalValue(this, 2, "");
            this.parameter = IfcNode.GetOptionalStringList(this, 4);
        }
        
        /// <summary>
        /// Subclass fields follow these four values in the archive, so their order here fixes the
        /// layout for every texture type.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.repeatS);
            ar.Serialize(ref this.repeatT);
            ar.Serialize(ref this.mode);
            ar.Serialize(ref this.parameter);
        }
    }
}

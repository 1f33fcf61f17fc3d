using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcColourRbg is a colour specification based on the RGB colour system. Attribute setting values are in the range of 0.0 ... 1.0.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: New entity in IAI release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcColourRgb4)]
    public class IfcColourRgb : IfcColourSpecification
    {

        /// <summary>
        /// Always reads "IFCCOLOURRGB". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCCOLOURRGB";
        
        /// <summary>
        /// Components are read as given. Nothing here checks the 0.0 to 1.0 range.
        /// </summary>
        private double red;
        
        private double green;
        
        private double blue;
        
        /// <summary>
        /// <para>Level of specified red from 0.0 ... 1.0.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public double Red
        {
            get
            {
                return this.red;
            }
        }

        /// <summary>
        /// <para>Level of specified green from 0.0 ... 1.0.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public double Green
        {
            get
            {
                return this.green;
            }
        }

        /// <summary>
        /// <para>Level of specified blue in the range 0.0 ... 1.0.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public double Blue
        {
            get
            {
                return this.blue;
            }
        }
        
        /// <summary>
        /// Index 0 is Name, read by IfcColourSpecification, so red, green and blue are at 1, 2 and
        /// 3. A missing component becomes 0.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.red = IfcNode.GetDouble(this, 1, 0);
            this.green = IfcNode.GetDouble(this, 2, 0);
            this.blue = IfcNode.GetDouble(this, 3, 0);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Order is red, green, blue. A different order would permute colours when an archive is
        /// read back.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.red);
            ar.SerializeExFloat(ref this.green);
            ar.SerializeExFloat(ref this.blue);
        }
    }
}

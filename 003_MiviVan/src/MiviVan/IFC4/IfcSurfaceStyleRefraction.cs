using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcSurfaceStyleRefraction collects a number of presentation properties attributed to a geometric element describing the refraction index and the dispersion factor.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY New entity in IFC Release 2x.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcSurfaceStyleRefraction4)]
    public class IfcSurfaceStyleRefraction : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCSURFACESTYLEREFRACTION". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCSURFACESTYLEREFRACTION";
        
        /// <summary>
        /// Nullable keeps "not given" apart from an explicit 0.0. This matters for a refraction
        /// index, where 0 is not a meaningful value.
        /// </summary>
        private System.Nullable<double> refractionIndex;
        
        private System.Nullable<double> dispersionFactor;
        
        /// <summary>
        /// <para>The refractive index, i.e., the relation of the speed of light passing vacuum to the speed of light through a transparent object.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public System.Nullable<double> RefractionIndex
        {
            get
            {
                return this.refractionIndex;
            }
        }

        /// <summary>
        /// <para>The dispersion factor, indicates the spreading of light with regard to its wavelength.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public System.Nullable<double> DispersionFactor
        {
            get
            {
                return this.dispersionFactor;
            }
        }
        
        /// <summary>
        /// Both attributes are optional. A missing value stays null rather than defaulting to 0.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Contains no sub-entities. No need for compression.
            this.refractionIndex = IfcNode.GetOptionalDouble(this, 0);
            this.dispersionFactor = IfcNode.GetOptionalDouble(this, 1);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The nullable overload is used, so the archive also records whether each value is
        /// present.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.refractionIndex);
            ar.SerializeExFloat(ref this.dispersionFactor);
        }
    }
}

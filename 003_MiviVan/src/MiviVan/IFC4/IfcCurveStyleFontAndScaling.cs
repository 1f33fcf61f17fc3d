using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcCurveStyleFontAndScaling groups a font style definition with a scaling factor.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY New entity in IFC Release 2x.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcCurveStyleFontAndScaling4)]
    public class IfcCurveStyleFontAndScaling : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCCURVESTYLEFONTANDSCALING". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCCURVESTYLEFONTANDSCALING";
        
        private double curveFontScaling;
        
        /// <summary>
        /// <para>A word, phrase, or sentence that is used to identify the object.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: IAI implementer agreement 30-Nov-2000, new entity.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public override string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// <para>The reference to the font to be used. Font may either be referenced from an IfcTextStyleFontModel, or the pre-defined fonts referenced with IfcPredefinedItem.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public IfcCurveStyleFontSelect CurveFont
        {
            get
            {
                return IfcNode.GetChild<IfcCurveStyleFontSelect>(this);
            }
        }

        /// <summary>
        /// <para>The scaling factor to be used to scale the segments, (visible and invisible) and the gaps within the pattern. If defined as positive value, then the size of the font pattern is scaled accordingly. If negative, then the font pattern is mirrored. Scaling factor 0.0 must not be used.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public double CurveFontScaling
        {
            get
            {
                return this.curveFontScaling;
            }
        }
        
        /// <summary>
        /// Attribute order in the file is Name (0), CurveFont (1), CurveFontScaling (2). The
        /// indices must follow that order.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.Name = IfcNode.GetOptionalValue(this, 0, "");
            // The font is kept as a child node rather than a field, so CurveFont reads it back
            // from the children and Serialize never writes it.
            IfcSelect.AssignAttributes<IfcCurveStyleFontSelect>(this, 1, context, compress);
            // A missing scaling factor reads as 0. Callers that scale segment lengths by it would
            // then collapse the pattern to zero length.
            this.curveFontScaling = IfcNode.GetDouble(this, 2, 0);
            // Compression runs only after every child node is attached. Running it earlier would
            // act on a partial set of sub-nodes.
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Base data is written first and the scaling factor after it. Reading older archives
        /// depends on this fixed order.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref this.curveFontScaling);
        }
    }
}

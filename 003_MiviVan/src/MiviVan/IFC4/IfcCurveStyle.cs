using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcCurveStyle collects a number of properties attributed to curves, e.g.the font, its thickness or its color.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY IAI implementer agreement 27-Jan-2001. Entity definition introduced in IAI Implementers Meeting within Extension 1.1.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcCurveStyle4)]
    public class IfcCurveStyle : IfcPresentationStyle
    {

        /// <summary>
        /// Always reads "IFCCURVESTYLE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCCURVESTYLE";
        
        /// <summary>
        /// Nullable bool models the file's three states: true, false and unknown (null).
        /// </summary>
        private System.Nullable<bool> modelOrDraughting;
        
        /// <summary>
        /// <para>The font to be applied to all elements within a geometric representation context or to those elements that are assigned to presentation layers.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Extended in IFC Release 2x to support user-defined font patterns.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public IfcCurveFontOrScaledCurveFontSelect CurveFont
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcCurveFontOrScaledCurveFontSelect>(this);
            }
        }

        /// <summary>
        /// <para>The width to be applied to all curve type elements within a geometric representation context or to those elements that are assigned to presentation layers.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public IfcSizeSelect CurveWidth
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcSizeSelect>(this);
            }
        }

        /// <summary>
        /// <para>The color to be applied to curvea within a geometric representation context or to those curves that are assigned to presentation layers.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public IfcColour CurveColour
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcColour>(this);
            }
        }

        /// <summary>
        /// <para>ModelOrDraughting = TRUE indicates, that this attribute (e.g. the Curve Style) is primarily intended for model rendering (e.g. in OpenGL). ModelOrDraughting = FALSE means that this style is intended for draughting packages (e.g. AutoCAD). This attribute is added as the global styling should only apply to draughting styles but not to model (rendering) styles. UNKNOWN indicates that this attribute is not set, that is that no information is available whether this attribute (e.g. the Curve Style) is primarily intended for model rendering, or not. If this is not explicity set, the rendering engine may decides whether to use this style, as defined by its local defaults. The ModelOrDraughting attribute value is inherited to all presentation attributes being a subtype of IfcPresentationRepresentationSelect to which the presentation style is assigned.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(313)]
        public System.Nullable<bool> ModelOrDraughting
        {
            get
            {
                return this.modelOrDraughting;
            }
        }
        
        /// <summary>
        /// Index 0 (Name) is read by the base. CurveFont, CurveWidth and CurveColour at indices 1
        /// to 3 become child nodes, and only ModelOrDraughting is kept as a field.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            IfcSelect.AssignAttributes<IfcCurveFontOrScaledCurveFontSelect>(this, 1, context, compress);
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 2, context, compress);
            IfcSelect.AssignAttributes<IfcColour>(this, 3, context, compress);
            // A missing value stays null, so "unknown" is not collapsed to false.
            this.modelOrDraughting = IfcNode.GetOptionalBool(this, 4);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Only ModelOrDraughting is archived. The three style references are held as children.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.modelOrDraughting);
        }
    }
}

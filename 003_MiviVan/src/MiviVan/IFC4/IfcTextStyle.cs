using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>The IfcTextStyle collects a number of presentation properties attributed to a text element.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: IAI impelmentors agreement 27-Jan-2001, entity definition introduced.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcTextStyle4)]
    public class IfcTextStyle : IfcPresentationStyle
    {

        /// <summary>
        /// Always reads "IFCTEXTSTYLE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCTEXTSTYLE";
        
        /// <summary>
        /// Nullable so that an unknown value survives archiving.
        /// </summary>
        private System.Nullable<bool> modelOrDraughting;
        
        [ApexResource(310)]
        public IfcTextStyleForDefinedFont TextCharacterAppearance
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcTextStyleForDefinedFont>(this);
            }
        }
        
        [ApexResource(311)]
        public IfcTextStyleTextModel TextStyle
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcTextStyleTextModel>(this);
            }
        }

        /// <summary>
        /// <para>Select indicating the available options to define the IfcTextStyle. Attention shall be paid to the dependency regarding the selected type of character style settings and the Height setting for the text style (IfcTextStyleFontModel).</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public IfcTextFontSelect TextFontStyle
        {
            get
            {
                return IfcNode.GetChild<IfcTextFontSelect>(this);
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
        /// TextFontStyle at index 3 becomes a child node. ModelOrDraughting is read from index 4.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            IfcSelect.AssignAttributes<IfcTextFontSelect>(this, 3, context, compress);
            this.modelOrDraughting = IfcNode.GetOptionalBool(this, 4);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Only the flag is written. The style references are children and are not archived here.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.modelOrDraughting);
        }
    }
}

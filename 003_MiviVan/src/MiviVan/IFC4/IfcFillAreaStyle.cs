using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// <para>The IfcFillAreaStyle collects a number of properties (color, pattern) to be applied to surface (planes, etc), e.g. hatching lines.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: IAI implementer agreement 27-Jan-2001, entity definition introduced.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    [ApexResource(ClassID.IfcFillAreaStyle4)]
    public class IfcFillAreaStyle : IfcPresentationStyle
    {

        /// <summary>
        /// Always reads "IFCFILLAREASTYLE". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCFILLAREASTYLE";
        
        /// <summary>
        /// Kept as nullable so an unset flag is preserved through loading and archiving.
        /// </summary>
        private System.Nullable<bool> modelOrDraughting;
        
        /// <summary>
        /// <para>The set of fill styles to be used to fill the area.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>https://standards.buildingsmart.org/IFC/DEV/IFC4/ADD1/HTML/schema/ifcpresentationdefinitionresource/tables/ifcfillstyleselect.htm</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: Entity definition introduces in IAI Release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>ATTRIBUTE NAME: FillStyles</para>
        /// </summary>
        [ApexResource(310)]
        public IfcFillStyleSelect[] FillStyles
        {
            get
            {
                return IfcNode.GetChilds<IfcFillStyleSelect>(this);
            }
        }

        /// <summary>
        /// <para>ModelOrDraughting = TRUE indicates, that this attribute (e.g. the Curve Style) is primarily intended for model rendering (e.g. in OpenGL). ModelOrDraughting = FALSE means that this style is intended for draughting packages (e.g. AutoCAD). This attribute is added as the global styling should only apply to draughting styles but not to model (rendering) styles. UNKNOWN indicates that this attribute is not set, that is that no information is available whether this attribute (e.g. the Curve Style) is primarily intended for model rendering, or not. If this is not explicity set, the rendering engine may decides whether to use this style, as defined by its local defaults. The ModelOrDraughting attribute value is inherited to all presentation attributes being a subtype of IfcPresentationRepresentationSelect to which the presentation style is assigned.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IFC Release 2x2.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public System.Nullable<bool> ModelOrDraughting
        {
            get
            {
                return this.modelOrDraughting;
            }
        }
        
        /// <summary>
        /// FillStyles at index 1 becomes child nodes read back by the FillStyles getter. Index 0
        /// (Name) is handled by the base.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            IfcSelect.AssignAttributes<IfcFillStyleSelect>(this, 1, context, compress);
            this.modelOrDraughting = IfcNode.GetOptionalBool(this, 2);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// The archive holds only the flag after the base data.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.modelOrDraughting);
        }
    }
}

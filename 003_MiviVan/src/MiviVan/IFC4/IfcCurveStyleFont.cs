using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcCurveStyleFont defines a user-defined font and assigns to a font style name. A curve style font must have at least one font pattern defining a visible and invisible segment length. Additional pairs of visible and invisible segment lengths may be provided to form more complex font patterns.</para>
    /// </summary>
    /// <remarks>
    /// <para>This styling information might be overridden by providing an IfcCurveStyleFontAndScaling instead of just the font. This will allow defining a font besides defining the scaling of the font to be applied to an item.</para>
    /// </remarks>
    [ApexResource(ClassID.IfcCurveStyleFont4)]
    public class IfcCurveStyleFont : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCCURVESTYLEFONT". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCCURVESTYLEFONT";
        
        /// <summary>
        /// <para>A word, phrase, or sentence that is used to identify the object.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: IAI implementer agreement 30-Nov-2000, new attribute.</para>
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
        /// <para>The visible and invisible segment length of the font pattern.</para>
        /// </summary>
        [ApexResource(311)]
        public IfcCurveStyleFontPattern[] PatternList
        {
            get
            {
                return IfcNode.GetChilds<IfcCurveStyleFontPattern>(this);
            }
        }
        
        /// <summary>
        /// Only Name is read. PatternList comes from child nodes and is not archived.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.Name = IfcNode.GetOptionalValue(this, 0, "");
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Writes no data beyond the base.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

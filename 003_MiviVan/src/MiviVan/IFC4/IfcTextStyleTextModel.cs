using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcTextStyleTextModel collects a number of presentation properties attributed to a text element.</para>
    /// </summary>
    [ApexResource(ClassID.IfcTextStyleTextModel4)]
    public class IfcTextStyleTextModel : IfcPresentationItem
    {

        /// <summary>
        /// Always reads "IFCTEXTSTYLETEXTMODEL". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCTEXTSTYLETEXTMODEL";
        
        /// <summary>
        /// The three string attributes are stored as fields. The four size attributes are kept as
        /// child nodes and are not archived here.
        /// </summary>
        private string textAlign;
        
        private string textDecoration;
        
        private string textTransform;
        
        /// <summary>
        /// TextIndent, LetterSpacing, WordSpacing and LineHeight are the IfcSizeSelect children 0 to
        /// 3, in attribute order; each slot keeps a select, empty when the size is unset.
        /// </summary>
        [ApexResource(310)]
        public IfcSizeSelect TextIndent
        {
            get
            {
                return IfcNode.GetOptionalChild<IfcSizeSelect>(this);
            }
        }
        
        [ApexResource(311)]
        public string TextAlign
        {
            get
            {
                return this.textAlign;
            }
        }
        
        [ApexResource(312)]
        public string TextDecoration
        {
            get
            {
                return this.textDecoration;
            }
        }
        
        [ApexResource(313)]
        public IfcSizeSelect LetterSpacing
        {
            get
            {
                return IfcNode.GetChild<IfcSizeSelect>(this, 1);
            }
        }
        
        [ApexResource(314)]
        public IfcSizeSelect WordSpacing
        {
            get
            {
                return IfcNode.GetChild<IfcSizeSelect>(this, 2);
            }
        }
        
        [ApexResource(315)]
        public string TextTransform
        {
            get
            {
                return this.textTransform;
            }
        }
        
        [ApexResource(316)]
        public IfcSizeSelect LineHeight
        {
            get
            {
                return IfcNode.GetChild<IfcSizeSelect>(this, 3);
            }
        }
        
        /// <summary>
        /// File order is TextIndent (0), TextAlign (1), TextDecoration (2), LetterSpacing (3),
        /// WordSpacing (4), TextTransform (5), LineHeight (6).
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 0, context, compress);
            this.textAlign = IfcNode.GetOptionalValue(this, 1, "");
            this.textDecoration = IfcNode.GetOptionalValue(this, 2, "");
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 3, context, compress);
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 4, context, compress);
            this.textTransform = IfcNode.GetOptionalValue(this, 5, "");
            IfcSelect.AssignAttributes<IfcSizeSelect>(this, 6, context, compress);
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Only the three strings are archived, in the order align, decoration, transform.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.textAlign);
            ar.Serialize(ref this.textDecoration);
            ar.Serialize(ref this.textTransform);
        }
    }
}

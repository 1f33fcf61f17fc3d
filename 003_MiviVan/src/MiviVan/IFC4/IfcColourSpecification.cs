using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// Abstract base for colour entities. Name is file attribute 0, so subclasses such as
    /// IfcColourRgb read their own attributes from index 1 onward.
    /// </summary>
    public abstract class IfcColourSpecification : IfcPresentationItem
    {
        
        /// <summary>
        /// <para>A word, phrase, or sentence that is used to identify the object.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: IAI implementer agreement 30-Nov-2000, new entity.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(309)]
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
        /// Reads Name from file attribute 0. An absent value becomes an empty string, not null.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.Name = IfcNode.GetOptionalValue(this, 0, "");
        }
        
        /// <summary>
        /// Writes nothing beyond the base data, so the archive layout of every subclass begins
        /// right after the base fields.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

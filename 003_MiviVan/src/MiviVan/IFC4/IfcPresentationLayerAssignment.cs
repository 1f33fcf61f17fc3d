using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
    
    
    /// <summary>
    /// <para>The IfcPresentationLayerAssignment assigns a particular subset of the representation model to a named presentation layer.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// <para>HISTORY: New entity in IAI release 1.5.</para>
    /// <para>-------------------------------------------------------------------------------</para>
    /// </summary>
    /// <remarks>
    /// <para>Presentation layers may be used, e.g. to control the visibility of layers within a viewer.</para>
    /// </remarks>
    [ApexResource(ClassID.IfcPresentationLayerAssignment4)]
    public class IfcPresentationLayerAssignment : IfcEntity
    {

        /// <summary>
        /// Always reads "IFCPRESENTATIONLAYERASSIGNMENT". Useful for type identification in scripts.
        /// </summary>
        public const string TypeName = "IFCPRESENTATIONLAYERASSIGNMENT";
        
        /// <summary>
        /// Name is kept by the base class. Only Description and Identifier are fields here, so only
        /// those two are archived by this class.
        /// </summary>
        private string description;
        
        private string identifier;
        
        /// <summary>
        /// <para>A unique designation for the presentation layer. The naming convention for presentation layer is described in the document "Extensions to the standard layer naming convention for use in design, construction and maintenance of buildings". If product information already exists within the model, then the name may be derived from the specified product information of the assigned product.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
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
        /// <para>A word, phrase, or sentence that is used to identify the object or to get additional information.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: IAI implementer agreement 30-Nov-2000, new attribute.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(310)]
        public string Description
        {
            get
            {
                return this.description;
            }
        }

        /// <summary>
        /// <para>The assignment of a set of items to this layer.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(311)]
        public IfcLayeredItem[] AssignedItems
        {
            get
            {
                return IfcNode.GetChilds<IfcLayeredItem>(this);
            }
        }

        /// <summary>
        /// <para>A short textual identifier for the presentation layer.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// <para>HISTORY: New attribute in IAI release 1.5.</para>
        /// <para>-------------------------------------------------------------------------------</para>
        /// </summary>
        [ApexResource(312)]
        public string Identifier
        {
            get
            {
                return this.identifier;
            }
        }
        
        /// <summary>
        /// Unlike the optional Description and Identifier, Name at index 0 is read with the
        /// non-optional getter. AssignedItems at index 2 becomes child nodes instead of a field.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false); // Not compressing because of this.CompressSubNodes() call at the bottom of the overridden method.
            this.Name = IfcNode.GetValue(this, 0, "");
            this.description = IfcNode.GetOptionalValue(this, 1, "");
            // Items are attached as children before compression runs, so AssignedItems returns
            // them from the child list.
            IfcSelect.AssignAttributes<IfcLayeredItem>(this, 2, context, compress);
            this.identifier = IfcNode.GetOptionalValue(this, 3, "");
            if (compress)
            {
                IfcNode.CompressSubNodes(this);
            }
        }
        
        /// <summary>
        /// Description is written before Identifier. IfcPresentationLayerWithStyle appends its own
        /// flags after these two, so inserting a field here shifts that subclass's layout.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.description);
            ar.Serialize(ref this.identifier);
        }
    }
}

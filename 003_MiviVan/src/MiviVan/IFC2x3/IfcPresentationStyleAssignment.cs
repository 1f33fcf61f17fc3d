using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Assignment of presentation styles to items.
    /// </summary>
    /// <remarks>It may either assigned to the independent styled item that is linked to the item it styles, or to the style elements which assigns the style.
    /// 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    [ApexResourceAttribute(ClassID.IfcPresentationStyleAssignment)]
    public class IfcPresentationStyleAssignment : IfcEntity
    {
        /// <summary>
        /// The IFC type name for this class: IfcPresentationStyleAssignment.
        /// </summary>
        new public const string TypeName = "IFCPRESENTATIONSTYLEASSIGNMENT";
        
        /// <summary>
        /// A set of styles that further describes the styled item.
        /// </summary>
        /// <remarks>HISTORY: Pulled styles into IfcPresentation Model. Changed attribute name from 'Styles' to 'Style'.</remarks>
        [ApexResourceAttribute(301)]
        public IfcPresentationStyle[] Styles
        {   
            get
            {
                // Styles are kept as references, not as owned children.
                return GetReferenceChilds<IfcPresentationStyle>();
            }
        }


        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // A style assignment is legal only under a styled item.
                return new Type[] { typeof(IfcStyledItem) };
            }
        }

        
        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <remarks>>This method is called on a given instance and its parent, and should assign  all values needed to recreate the details of a step clause.
        /// 
        /// </remarks>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The assigncontext that is holding all assigned instances during this stepclause is read by the Deserializer.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base AssignAttributes is not called here; only the reference children are
            // compressed.
            CompressSubNodes(GetChilds<IfcReference>());
        }
      
    }
}

using System;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Defines a collection of 2D and 3D elements that may be presented in layers.
    /// </summary>
    /// <remarks>The elements may be assigned to an annotation set, included in a mapped item, and modelled as a point, curve, surface or solid.</remarks>
    [ApexResourceAttribute(ClassID.IfcLayeredItem)]
    public class IfcLayeredItem : IfcSelect
    {
        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // Layered items are legal only as children of a presentation layer assignment.
                return new Type[] { typeof(IfcPresentationLayerAssignment) };
            }
        }
        
    }
}

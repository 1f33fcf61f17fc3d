using System;
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A basic surface shading style as it might be assigned to a list of items of an elementary surface, e.g. to those belonging to a set which is created from an object selection list.
    /// </summary>
    /// <remarks>A basic surface style has only one attribute , the colour. That colour might be used as almost all kinds of render and shading model.
    ///  The direct assignment to an elementary surface overrides the assignment to a face set, to a shell or colour to a colour specification etc. The surface style is only overridden for the item(s) it is assigned to, not for the whole face set or shell.
    /// 
    /// HISTORY New entity in IFC Release 2.0.
    /// 
    /// <para>Implementation Level: Level 2 - Setting styles easier.</para></remarks>
    [ApexResourceAttribute(ClassID.IfcSurfaceStyleShading)]
    public class IfcSurfaceStyleShading : IfcEntity
    {
        /// <summary>
        /// The IFC type name for this class: IfcSurfaceStyleShading.
        /// </summary>
        new public const string TypeName = "IFCSURFACESTYLESHADING";

        /// <summary>
        /// Gets the ParentTypes.
        /// </summary>
        /// <remarks>>The optional ParentTypes for an entity provides an indicator of the legal uses of the entity in the context of other entities in the IFC specification. This includes the parent type for an entity, the type of entities to which an entity may aggregate, and the value type for a type definition.</remarks>
        public override Type[] ParentTypes
        {
            get
            {
                // Shading styles are legal only within a surface style.
                return new Type[] { typeof(IfcSurfaceStyle) };
            }
        }

    
        /// <summary>
        /// Colour as provided as attribute of the style that might be used as almost inner  model.
        /// </summary>
        [ApexResourceAttribute(301)]
        public IfcColourRgb SurfaceColour
        {
            get
            {
                // The surface colour is the first RGB child; subclasses that add more colour
                // children must not come before it.
                return GetChild<IfcColourRgb>(0);
            }
        }


    }
}

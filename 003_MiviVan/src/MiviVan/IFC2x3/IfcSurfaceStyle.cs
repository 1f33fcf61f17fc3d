using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// A style assigned to either a collection of surfaces or to a list of items of an elementary surface. Composition of surface styles of a shading and rendering style.
    /// </summary>
    /// <remarks>A surface style is given by either the basic surface shading style or a surface style for rendering, which allows both ways of assigning surface properties to items of the product definition.
    /// HISTORY: New entity in IFC Release 2.0. Removed indirect way to BaseSurfaceStyleDefinitions and specialized list into SELECT.</remarks>
    [ApexResourceAttribute(ClassID.IfcSurfaceStyle)]
    public class IfcSurfaceStyle : IfcPresentationStyle
    {
        /// <summary>
        /// The IFC type name for this class: IfcSurfaceStyle.
        /// </summary>
        new public const string TypeName = "IFCSURFACESTYLE";

        sbyte side;


        [ApexResourceAttribute(301)]
        public IfcSurfaceSide Side
        {
            get
            {
                return (IfcSurfaceSide)side;
            }
        }


        /// <summary>
        /// Optional attributes of the style (e.g. shading, render or lighting attributes). At least on attribute shall be given.
        /// </summary>
        [ApexResourceAttribute(311)]
        public IfcSurfaceStyleElementSelect[] Styles
        {
            get
            {
                return GetChilds<IfcSurfaceStyleElementSelect>();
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
            base.AssignAttributes(parent, context, compress);
        
            // Side is read from attribute 1 as an enum and stored as an sbyte.
            side = GetEnum<IfcSurfaceSide>(1);

            // Attribute 2 holds the style elements, which Styles returns as child nodes.
            AssignAttributes<IfcSurfaceStyleElementSelect>(2, context, compress);
        
            if (compress) CompressSubNodes();
        }


        /// <summary>
        /// Exchanges the persistent data.
        /// </summary>
        /// <remarks>>For sharing the details of an instance with another archive. Base should be called first.
        /// 
        /// </remarks>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Only the side follows the base data; the styles live as child nodes and are not
            // written here.
            ar.Serialize(ref side);
        }
    }
}

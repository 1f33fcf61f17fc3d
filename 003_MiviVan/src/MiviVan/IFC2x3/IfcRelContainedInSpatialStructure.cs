using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// The relationship within a spatial structure element, e.g. a building storey, and the products that are assigned to that element.
    /// </summary>
    [ApexResourceAttribute(ClassID.IfcRelContainedInSpatialStructure)]
    public class IfcRelContainedInSpatialStructure : IfcRelConnects
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelContainedInSpatialStructure.
        /// </summary>
        new public const string TypeName = "IFCRELCONTAINEDINSPATIALSTRUCTURE";

        /// <summary>
        /// Set of products contained in the spatial structure element.
        /// </summary>
        [ApexResourceAttribute(310)]
        public IfcProduct[] RelatedElements
        {
            get
            {
                IfcProduct[] products = GetChilds<IfcProduct>();

                // The last product child is left out, since it is taken as the relating structure.
                // For example, 5 children give 4 products, and a single child gives an empty
                // array.
                return products.Take(products.Length-1).ToArray();
            }
        }


        /// <summary>
        /// Spatial structure element which contains the product.
        /// </summary>
        [ApexResourceAttribute(311)]
        public IfcSpatialStructureElement RelatingStructure
        {
            get
            {   
                // Last throws when there is no spatial structure child.
                return GetChilds<IfcSpatialStructureElement>().Last();
            }
        }


        /// <summary>
        /// Assigns attributes from an instance.
        /// </summary>
        /// <param name="parent">The intance that is calling for this method.</param>
        /// <param name="context">The context.</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            CompressSubNodes(true, true);
        }


        /// <summary>
        /// Serves as string representation.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + " for " + RelatingStructure?.ToString();
        }
    }
}

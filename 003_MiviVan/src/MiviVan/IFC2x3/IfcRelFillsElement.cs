/*
 * Maps the relation between an opening and the element that fills it. Base attributes load with
 * the caller's compress flag, then the child nodes are compressed. The two getters return the
 * opening child and the last element child.
 */
using System.Linq;
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResourceAttribute(ClassID.IfcRelFillsElement)]
    public class IfcRelFillsElement : IfcRelConnects
    {
        /// <summary>
        /// The IFC type name for this class: IfcRelFillsElement.
        /// </summary>
        new public const string TypeName = "IFCRELFILLSELEMENT";

        [ApexResourceAttribute(310)]
        public IfcOpeningElement RelatingOpeningElement
        {
            get
            {
                return GetChild<IfcOpeningElement>();
            }
        }


        [ApexResourceAttribute(311)]
        public IfcElement RelatedBuildingElement
        {
            get
            {
                // Enumerable.Last throws InvalidOperationException when there is no IfcElement
                // child.
                return GetChilds<IfcElement>().Last();
            }
        }
        

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);
            CompressSubNodes(true, true);
        }

        public override string ToString()
        {
            // If there is no opening child, the text ends after " for ".
            return base.ToString() + " for " + RelatingOpeningElement?.ToString();
        }
    }
}

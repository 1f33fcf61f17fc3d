/*
 * Represents a classification notation made up of facets, grouped in the Classification bucket. It
 * keeps no fields of its own: the facets are read from the child nodes, and AssignAttributes only
 * runs the base step and then compresses the sub-nodes.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcClassificationNotation)]
    public class IfcClassificationNotation : IfcEntity
    {
        public const string TypeName = "IFCCLASSIFICATIONNOTATION";

        internal override Bucket Bucket { get { return Bucket.Classification; } }


        [ApexResource(301)]
        public IfcClassificationNotationFacet[] NotationFacets
        {
            get
            {
                // The facets come from the child nodes on each access and are not kept in a field.
                return GetChilds<IfcClassificationNotationFacet>();
            }
        }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, compress);

            CompressSubNodes();
        }
    }
}

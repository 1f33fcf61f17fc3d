/*
 * Models an IFC path, a node whose IfcOrientedEdge children form its EdgeList. The base class
 * reads the attributes, and sub-nodes are compressed afterwards only when compress is set.
 */
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Connected sequence of oriented edges.
    /// </summary>    
    [ApexResource(ClassID.IfcPath4)]
    public class IfcPath : IfcTopologicalRepresentationItem {
        public new const string TypeName = "IFCPATH";

        [ApexResource(310)]
        public IfcOrientedEdge [] EdgeList => GetChilds<IfcOrientedEdge>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
}

/*
 * Models the IFC4 outer boundary curve. The base class reads the attributes, and sub-nodes are
 * compressed afterwards only when compress is set.
 */
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Outer boundary curve.
    /// </summary>    
    [ApexResource(ClassID.IfcOuterBoundaryCurve4)]
    public class IfcOuterBoundaryCurve : IfcBoundaryCurve {
        public new const string TypeName = "IFCOUTERBOUNDARYCURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

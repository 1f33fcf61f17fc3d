/*
 * Models the IFC4 advanced B-rep solid. The base class reads the attributes with compression off,
 * and sub-nodes are compressed afterwards only when compress is set.
 */
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Advanced B-rep solid.
    /// </summary>    
    [ApexResource(ClassID.IfcAdvancedBrep4)]
    public class IfcAdvancedBrep : IfcManifoldSolidBrep {
        public new const string TypeName = "IFCADVANCEDBREP";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

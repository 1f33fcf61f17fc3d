/*
 * Models the IFC4 closed shell. The base class reads the attributes uncompressed, and sub-nodes
 * are compressed afterwards only when compress is set.
 */
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Closed shell topological item. 
    /// </summary>    
    [ApexResource(ClassID.IfcClosedShell4)]
    public class IfcClosedShell : IfcConnectedFaceSet {
        public new const string TypeName = "IFCCLOSEDSHELL";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

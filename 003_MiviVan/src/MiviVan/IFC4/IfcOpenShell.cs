/*
 * Models the IFC4 open shell. Attributes are read by the base class, and sub-nodes are compressed
 * afterwards only when compress is set.
 */
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// An open shell.
    /// </summary>    
    [ApexResource(ClassID.IfcOpenShell4)]
    public class IfcOpenShell : IfcConnectedFaceSet {
        public new const string TypeName = "IFCOPENSHELL";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

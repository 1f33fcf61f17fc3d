using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Advanced B-rep solid with void. At least one of the outer shells has to define a face that is located at the maximum X and Z axis extents of the bounding box (amongst faces of the outer shell.)
    /// </summary>    
    [ApexResource(ClassID.IfcAdvancedBrepWithVoids4)]
    public class IfcAdvancedBrepWithVoids : IfcAdvancedBrep {
        /// <summary>
        /// Advanced B-rep whose inner shells cut voids out of the solid.
        /// </summary>
        public new const string TypeName = "IFCADVANCEDBREPWITHVOIDS";

        [ApexResource(320)]
        public IfcClosedShell [] Voids => GetChilds<IfcClosedShell>().Where(e => e != Outer).ToArray();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Faceted B-rep with void(s); At least one of the outer shells has to define a face that is located at the maximum X and Z axis extents of the bounding box(amongst faces of the outer shell.))
    /// </summary>    
    [ApexResource(ClassID.IfcFacetedBrepWithVoids4)]
    public class IfcFacetedBrepWithVoids : IfcFacetedBrep {
        /// <summary>
        /// Faceted B-rep whose inner shells cut voids out of the solid.
        /// </summary>
        public new const string TypeName = "IFCFACETEDBREPWITHVOIDS";

        [ApexResource(320)]
        public IfcClosedShell [] Voids => GetChilds<IfcClosedShell>().Where(e => e != Outer).ToArray();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }

        /// <summary>
        /// Voids come before the outer shell in the face sets drawn.
        /// </summary>
        public override IEnumerable<IfcConnectedFaceSet> FaceSets => Voids.Concat(base.FaceSets);
    }
}

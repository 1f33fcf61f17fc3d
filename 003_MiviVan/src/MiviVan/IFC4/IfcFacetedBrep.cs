using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Faceted B-rep (which inherits from manifold_solid_brep) shall only contain planar faces and does not have its own definition of outer boundary.
    /// </summary>    
    [ApexResource(ClassID.IfcFacetedBrep4)]
    public class IfcFacetedBrep : IfcManifoldSolidBrep {
        /// <summary>
        /// B-rep with planar faces only; no attributes of its own.
        /// </summary>
        public new const string TypeName = "IFCFACETEDBREP";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

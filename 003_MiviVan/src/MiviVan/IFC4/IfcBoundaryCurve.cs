using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// A boundary curve which is the default; It must be the only boundary.
    /// </summary>    
    [ApexResource(ClassID.IfcBoundaryCurve4)]
    public class IfcBoundaryCurve : IfcCompositeCurveOnSurface {
        /// <summary>
        /// Boundary curve of a curve-bounded surface; adds no attributes.
        /// </summary>
        public new const string TypeName = "IFCBOUNDARYCURVE";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// "This entity provides means to describe a closed shell or an open shell model as a number of connected faces.
    /// The faces are connected with each other via edges of a loop which lie in the surface of two faces.
    /// A shell consists of at least 4 faces (3 faces define an apex of a tetrahedron, so that at least one volume can be defined)."
    /// </summary>    
    [ApexResource(ClassID.IfcFaceBasedSurfaceModel4)]
    public class IfcFaceBasedSurfaceModel : IfcGeometricRepresentationItem {
        /// <summary>
        /// Surface model made of connected face sets; draws their faces without any volume check.
        /// </summary>
        public new const string TypeName = "IFCFACEBASEDSURFACEMODEL";

        [ApexResource(310)]
        public IfcConnectedFaceSet [] FbsmFaces => GetChilds<IfcConnectedFaceSet>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }

        public override object  OnMouse(PickInfo pick, MouseChord chord) {
            return ReactToPick(pick, chord);
        }

        /// <summary>
        /// Colour falls back from face to face set to the given colour.
        /// </summary>
        internal static Geometry BuildFaceList(double scaleGuideline, IEnumerable<IfcConnectedFaceSet> sets, RenderContext context, uint colour) {
            bool debug = false;

            Geometry newFaces = new Geometry();
            foreach (var cfs in sets) {
                var dcCfsBrush = cfs.DiffuseOr(colour);
                foreach (var face in cfs.CfsFaces) {
                    // The debug filter is off because debug is always false here.
                    if (BoolExtensions.AvoidingCompileError(debug)) {
                        if (IfcAdvancedFace.debugFace.Any())
                            if (!IfcAdvancedFace.debugFace.Contains(face.IDNumber))
                                continue;
                    }

                    var dcFaceBrush = face.DiffuseOr(dcCfsBrush);

                    face.AppendPointsTo(scaleGuideline, context, newFaces, dcFaceBrush);
                }
            }

            return newFaces;
        }

        /// <summary>
        /// The model's own colour overrides the representation colour.
        /// </summary>
        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
            return BuildFaceList(scaleGuideline, FbsmFaces, context, DiffuseOr(representationDiffuse));
        }
    }
}

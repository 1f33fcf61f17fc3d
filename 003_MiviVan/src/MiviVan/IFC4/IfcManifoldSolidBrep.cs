/*
 * Base for solids bounded by closed shells. The outer shell is the first IfcClosedShell child,
 * FaceSets lists the shells to draw, and BuildFaceList turns them into one oriented face list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// IFC topological entity.
    /// </summary>    
    public abstract class IfcManifoldSolidBrep : IfcSolidModel {
        [ApexResource(310)]
        public IfcClosedShell Outer => GetChild<IfcClosedShell>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
            var faces = IfcFaceBasedSurfaceModel.BuildFaceList(scaleGuideline, FaceSets, context, DiffuseOr(representationDiffuse));
            // A negative total volume means the faces point inward, so each soup is reversed
            // before the common reversal below.
            var volume = faces.CalculateVolume();
            if (volume < 0.0)
            {
                foreach (var soup in faces)
                {
                    soup.Reverse();
                }
            }

            faces.ReverseFacesAndSmoothingGroups();
            faces.EndSmoothingGroup();

            return faces;
        }

        /// <summary>
        /// By default only the outer shell; IfcFacetedBrepWithVoids overrides this to add its
        /// voids.
        /// </summary>
        public virtual IEnumerable<IfcConnectedFaceSet> FaceSets => new[] { Outer };
    }
}

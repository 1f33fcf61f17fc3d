/*
 * Adds a surface and a sense flag to a plain face, and resolves the colour that the inherited face
 * triangulation uses.
 */
using System.Collections.Generic;
using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// face defined by a surface.
    /// SameSense if true then OuterLoop is CCW viewed from the +ve side of the surface.
    /// </summary>    
    [ApexResource(ClassID.IfcFaceSurface4)]
    public class IfcFaceSurface : IfcFace {
        public new const string TypeName = "IFCFACESURFACE";

        [ApexResource(320)]
        public IfcSurface FaceSurface => GetChild<IfcSurface>();

        [ApexResource(321)]
        public bool SameSense => sameSense;

        bool sameSense;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // SameSense is attribute 2 and defaults to false; Serialize writes it after the base
            // data.
            sameSense = GetValue(2, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref sameSense);
        }

        internal override void AppendPointsTo(double scaleGuideline, RenderContext context, List<FlatGeometry> faceList, uint colour)
        {
            var surface = FaceSurface;

            // The incoming colour passes through the face's DiffuseOr and then the surface's, so
            // the surface's diffuse, where present, wins over the face's.
            colour = surface.DiffuseOr(DiffuseOr(colour));

            base.AppendPointsTo(scaleGuideline, context, faceList, colour);
        }
    }
}

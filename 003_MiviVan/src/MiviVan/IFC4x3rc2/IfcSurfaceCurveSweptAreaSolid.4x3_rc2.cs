/*
 * Sweeps a profile along a directrix with a reference surface. The surface is read after the base
 * attributes and serialized after the base's fields. To build faces, the swept area's
 * cross-section is rotated −90° about Y. It is then swept through the directrix's sampled
 * positions and tangents by SweptDirectrix.BuildSweptSoup, together with the surface and a colour.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSurfaceCurveSweptAreaSolid_4x3rc2)]
    public class IfcSurfaceCurveSweptAreaSolid : IfcDirectrixCurveSweptAreaSolid
    {
        public const string TypeName = "IFCSURFACECURVESWEPTAREASOLID";

        private IfcSurface referenceSurface;
        [ApexResource(323)]
        public IfcSurface ReferenceSurface => referenceSurface;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            referenceSurface = GetChild<IfcSurface>(this);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref referenceSurface);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var crossSection = SweptArea.DefineCrossSection(context);
            // The rotation is applied to the cross-section before any directrix position is used,
            // so every placement in the sweep starts from the rotated profile.
            crossSection.Transform(WideMatrix43.RotatedY(-AngleExtensions.DegreesToRadians(90)));
            this.GetDirectrixPositionsAndTangents(context, out var positions, out var tangents);

            return SweptDirectrix.BuildSweptSoup(context, positions, tangents, crossSection, referenceSurface, DiffuseOr(representationDiffuse));
        }
    }
}

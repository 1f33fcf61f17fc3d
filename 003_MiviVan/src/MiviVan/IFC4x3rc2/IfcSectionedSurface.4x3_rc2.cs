/*
 * Describes a surface by open profiles placed along a directrix. Build from
 * IfcSectionedSolidHorizontal does the stepping, profile and position interpolation, and framing.
 * The callback here transforms each profile's open points into its frame and joins each row to the
 * previous one with quads. Attributes 0–3 are the directrix, the positions, the profiles and the
 * fixed-axis flag.
 */
using Apex;
using MiviVan.IFC4;
using System.Linq;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSectionedSurface_4x3rc2)]
    public class IfcSectionedSurface : IfcSurface
    {
        public const string TypeName = "IFCSECTIONEDSURFACE";

        private IfcCurve directrix;
        [ApexResource(320)]
        public IfcCurve Directrix => directrix;
                   
        private IfcPointByDistanceExpression[] crossSectionPositions;
        [ApexResource(322)]
        public IfcPointByDistanceExpression[] CrossSectionPositions => crossSectionPositions;

        private IfcProfileDef[] crossSections;
        [ApexResource(324)]
        public IfcProfileDef[] CrossSections => crossSections;

        private bool fixedAxisVertical;
        [ApexResource(326)]
        public bool FixedAxisVertical => fixedAxisVertical;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            directrix = GetChild<IfcCurve>(this, 0);
            crossSectionPositions = GetList<IfcPointByDistanceExpression>(this, 1);
            crossSections = GetList<IfcProfileDef>(this, 2);
            fixedAxisVertical = GetValue(this, 3, true);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref directrix);
            ar.Serialize(ref crossSectionPositions);
            ar.Serialize(ref crossSections);
            ar.Serialize(ref fixedAxisVertical);
        }

        public override int Dim => 3;

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            WideVector3[] prevPoints = null;
            var faces = new Geometry();
            IfcSectionedSolidHorizontal.Build(context, Directrix, CrossSections, CrossSectionPositions, FixedAxisVertical,
                (IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions) =>
            {
                // Each profile is treated as an open cross profile, and its points are placed in
                // the section's frame.
                var points = (profile as IfcOpenCrossProfileDef).GetOpenPoints().ToArray().TransformedBy(transform);
                // The first call has no earlier row to join, so it only stores its points.
                if(!(i == 1 && j == 0))
                {
                    bool smooth = profile.IsSmooth;
                    // Quad k joins points k−1 and k of both rows, so consecutive rows need equal
                    // point counts.
                    for (int k = 1; k < prevPoints.Length; k++)
                    {
                        var face = new Geometry.LoopyFace(points[k], prevPoints[k], prevPoints[k-1], points[k-1]);
                        // For a profile that is not smooth, each quad ends its own smoothing
                        // group.
                        if(!smooth) face.EndSmoothingGroup();
                        faces.Add(face);
                    }
                    // Ends the group after each strip, so smoothing does not cross from one step
                    // to the next.
                    faces.EndSmoothingGroup();
                }
                prevPoints = points;
            });
            faces.SetColour(representationDiffuse);
            return faces;
        }
    }
}

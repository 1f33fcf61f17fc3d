/*
 * Describes a surface swept along a directrix curve through cross sections placed at distance
 * expressions; these are read from attributes 0 to 3 and archived in that order. BuildFaceList
 * hands the placement work to IfcSectionedSolidHorizontal.Build. In its callback it turns each
 * placed open profile into transformed points and stitches it to the previously placed row with
 * four-cornered faces, giving one strip per consecutive pair of rows.
 */
using Apex;
using Newtonsoft.Json.Linq;
using System.Linq;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcSectionedSurface defines a surface through the definition of a geometric curve that runs along the surface in one or more directions and the cross sections at positions along the directrix.
    /// </summary>
    [ApexResource(ClassID.IfcSectionedSurface)]
    public class IfcSectionedSurface : IfcSurface
    {
        public const string TypeName = "IFCSECTIONEDSURFACE";

        private IfcCurve directrix;
        private IfcDistanceExpression[] crossSectionPositions;
        private IfcProfileDef[] crossSections;
        private bool fixedAxisVertical;

        // convenience
        [ApexResource(320)]
        public IfcCurve Directrix { get => directrix; }

        [ApexResource(322)]
        public IfcDistanceExpression[] CrossSectionPositions { get => crossSectionPositions; }

        [ApexResource(324)]
        public IfcProfileDef[] CrossSections { get => crossSections; }

        [ApexResource(326)]
        public bool FixedAxisVertical { get => fixedAxisVertical; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.directrix = GetChild<IfcCurve>(0);
            this.crossSectionPositions = GetList<IfcDistanceExpression>(1, false);
            this.crossSections = GetList<IfcProfileDef>(2, false);
            this.fixedAxisVertical = GetValue(3, true);

            if (compress) CompressSubNodes();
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

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
        {
            // Null until the first callback stores a row. The first callback must be the i == 1, j
            // == 0 case, or prevPoints.Length below would fail.
            var prevPoints = (WideVector3[])null;
            var faces = new Geometry();
            IfcSectionedSolidHorizontal.Build(context, Directrix, CrossSections, CrossSectionPositions, FixedAxisVertical, (IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions) =>
            {
                // Every cross section must be an IfcOpenCrossProfileDef. ToArray hands
                // TransformedBy a copy rather than the profile's cached polyline.
                var points = ((IfcOpenCrossProfileDef)profile).GetOpenPoints().ToArray().TransformedBy(transform);

                if (i == 1 && j == 0)
                {
                    // skip construction of faces for initial case
                }
                else
                {
                    bool bIsSmooth = profile.IsSmooth;
                    // create triangles between previous 2d and current sweep path point       
                    for (int k = 1; k < prevPoints.Length; k++)
                    {
                        // Each face joins segment k-1 to k of the previous row with the same
                        // segment of this row, so 4 points per section give 3 faces per strip. The
                        // loop is bounded by the previous row, so the current row needs at least
                        // as many points.
                        var face = new Geometry.LoopyFace(points[k], prevPoints[k], prevPoints[k - 1], points[k - 1]);
                        // For a non-smooth profile every face closes its own smoothing group, so
                        // its faces are never grouped with each other.
                        if(!bIsSmooth)
                            face.EndSmoothingGroup();
                        faces.Add(face);
                    }
                    // Each strip closes its smoothing group, so consecutive strips are never
                    // grouped together.
                    faces.EndSmoothingGroup();
                }

                // store 2d for next triangle strip
                prevPoints = points;
            });

            // One colour is applied to all faces once the sweep has finished.
            faces.SetColour(representationDiffuse);
            return faces;
        }
    }
}

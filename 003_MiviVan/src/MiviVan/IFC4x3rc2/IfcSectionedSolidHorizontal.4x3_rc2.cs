/*
 * Sweeps cross-section profiles along a directrix. Build walks each consecutive pair of sections,
 * splits the span between their distances into steps, interpolates both the profile and the
 * position for each step, and builds a frame from the directrix tangent. A callback then receives
 * each profile and frame in order. BuildFaceList uses that callback to keep the first transformed
 * section as a start face and to extrude each later section from the one before it.
 * IfcSectionedSurface reuses Build with its own callback.
 */
using Apex;
using MiviVan.IFC4;
using System.Collections.Generic;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSectionedSolidHorizontal_4x3rc2)]
    public class IfcSectionedSolidHorizontal : IfcSectionedSolid
    {
        public const string TypeName = "IFCSECTIONEDSOLIDHORIZONTAL";

        [ApexResource(320)]
        public IfcPointByDistanceExpression[] CrossSectionPositions => GetList<IfcPointByDistanceExpression>(this, 2);

        [ApexResource(321)]
        public bool FixedAxisVertical => GetValue(this, 3, true);

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // This class has no fields of its own, so compress goes straight to the base.
            base.AssignAttributes(parent, context, compress);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var faces = new Geometry();
            // Carries the previous step's soup between callbacks. This relies on Build making its
            // calls in order, starting at i == 1, j == 0.
            FlatTriangleSoup prevSoup = null;
            Build(context, Directrix, CrossSections, CrossSectionPositions, FixedAxisVertical, 
                (IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions) =>
            {
                var soup = profile.DefineCrossSection(context);
                soup.EndSmoothingGroup();
                soup.Transform(transform);
                // The very first call of the sweep adds its section as a face; every later call
                // bridges from prevSoup.
                if(i == 1 && j == 0)
                {
                    faces.Add(soup);
                }
                else
                {
                    // True only on the last step of the last span.
                    bool end = i == sections - 1 && j == divisions - 1;
                    faces.AddRange(prevSoup.Extrude(0, default(WideVector3), end, profile.IsSmooth, soup).Faces);
                }
                prevSoup = soup;
            });
            faces.SetColour(representationDiffuse);
            return faces;
        }

        internal delegate void BridgeFn(IfcProfileDef profile, in WideMatrix43 transform, int i, int j, int sections, int divisions);
        internal static void Build(RenderContext context, IfcCurve directrix, IfcProfileDef[] crossSections, 
            IfcPointByDistanceExpression[] crossSectionPositions, bool fixedAxisVertical, BridgeFn bridge)
        {
            // crossSectionPositions and crossSections are indexed in parallel, so they need at
            // least as many positions as sections.
            double prevDistance = crossSectionPositions[0].EvalDistanceAlong(context);
            for (int i = 1; i < crossSections.Length; i++)
            {
                double currDistance = crossSectionPositions[i].EvalDistanceAlong(context);
                // About one step per 20 distance units, plus one. For example, a span of 100 gives
                // 100·0.05+1 = 6 divisions with divstep 1/6, and a span under 20 gives 1.
                int divisions = (int)((currDistance - prevDistance) * 0.05 + 1);
                double divstep = 1.0 / divisions;
                // divstep is fixed before this increment, so the last span takes one extra step
                // and reaches t = 1 exactly. Earlier spans stop short of t = 1 because the next
                // span starts there at j = 0.
                if (i == crossSections.Length - 1) divisions++;//need the complete last part
                for (int j = 0; j < divisions; j++)
                {
                    var t = j * divstep;
                    var profile = crossSections[i - 1].LerpWithSimilar(context, crossSections[i], t);
                    // When the two profiles cannot be blended, the final step takes the end
                    // section and every other step keeps the span's starting section.
                    if(profile == null)
                    {
                        if (i == crossSections.Length-1 && j == divisions - 1)
                        {
                            profile = crossSections[i];
                        }
                        else
                        {
                            profile = crossSections[i-1];
                        }
                    }
                    var interpPosition = crossSectionPositions[i - 1].Lerp(context, crossSectionPositions[i], t);
                    var position = interpPosition.Evaluate(context, directrix, out var tangentf, true);

                    WideVector3 x, y, z;
                    {
                        // x is horizontal and perpendicular to the tangent's plan direction. y is
                        // straight up when the axis is fixed vertical, otherwise tangent × x. z
                        // completes the frame as x × y.
                        x = tangentf.XY.Normalized.Perp.XY0;
                        y = fixedAxisVertical ? new WideVector3(0,0,1) : WideVector3.Cross(tangentf.Normalized, x);
                        z = WideVector3.Cross(x, y);
                    }

                    var transform = new WideMatrix43
                    {
                        XDirection = x,
                        YDirection = y,
                        ZDirection = z,
                        Translation = position
                    };

                    // divisions is passed after the increment, so on the last span j == divisions
                    // − 1 marks the closing step.
                    bridge.Invoke(profile, transform, i, j, crossSections.Length, divisions);
                }

                prevDistance = currDistance;
            }
        }
    }
}

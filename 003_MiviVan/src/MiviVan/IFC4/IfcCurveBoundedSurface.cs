/*
 * Tessellates a surface trimmed by boundary curves. The trim contours go to the render context's
 * tessellator in UV space, and the flat triangles it returns are mapped onto the basis surface.
 * ImplicitOuter is read from attribute 2 during AssignAttributes and written after the base data
 * in Serialize.
 */
using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4 {    /// <summary>
    /// Surface trimmed by boundary curves.
    /// </summary>    
    [ApexResource(ClassID.IfcCurveBoundedSurface4)]
    public class IfcCurveBoundedSurface : IfcBoundedSurface {
        public new const string TypeName = "IFCCURVEBOUNDEDSURFACE";

        public override int Dim => BasisSurface.Dim;

        [ApexResource(310)]
        public IfcSurface BasisSurface => GetChild<IfcSurface>();

        [ApexResource(311)]
        public IfcBoundaryCurve[] Boundaries => GetChilds<IfcBoundaryCurve>();

        [ApexResource(312)]
        public bool ImplicitOuter => implicitOuter;

        bool implicitOuter;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
            base.AssignAttributes(parent, context, false);

            // Attribute 2 defaults to false.
            implicitOuter = GetValue(2, false);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar) {
            base.Serialize(ar);
            ar.Serialize(ref implicitOuter);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context) {
            var dc = context.DDC;

            var surface = BasisSurface;
            var sampleContext = BasisSurface.GetSampleContext(context);

            uint surfaceNo = 100;
            int futureFlags = 0;

            // Clip XYs vs UV bounds on the tessellator.
            dc.dc.StartTess(surfaceNo, futureFlags, false);

            // With an implicit outer bound, the basis must be an IfcRectangularTrimmedSurface. Its
            // U1..U2 × V1..V2 rectangle becomes a closed five-point contour that repeats the first
            // corner. Any other basis type throws NotImplementedException.
            if (ImplicitOuter) {
                WideVector2[] bounds = null;

                if (surface is IfcRectangularTrimmedSurface bas) {
                    bounds = new[]{
                        new WideVector2(bas.U1, bas.V1),
                        new WideVector2(bas.U2, bas.V1),
                        new WideVector2(bas.U2, bas.V2),
                        new WideVector2(bas.U1, bas.V2),
                        new WideVector2(bas.U1, bas.V1),
                    };

                    dc.dc.AddTessContour2(bounds, (uint)bounds.Length);
                } else
                    throw new NotImplementedException("Curve bounded surface, implicit outer " + surface.TypeName);
            }

            foreach (var bound in Boundaries)
            {
                // Each boundary curve is sampled over parameters 0 to 1, and only its X and Y are
                // kept; the tessellator treats these as UV.
                var points = bound.CurvePoints3D(context, false, 0.0, 1.0, out var _);

                dc.dc.AddTessContour2(points.Select(p=>p.XY).ToArray() ,(uint)points.Length);
            }

            var flatSoup = new FlatTriangleSoup();

            dc.dc.EndTess(flatSoup);

            var brush = DiffuseOr(representationDiffuse);

            int vertexIndex = 0;
            // After EndTess the vertices are in UV. Each one is replaced, in order, by its point
            // on the basis surface.
            foreach (var xy in flatSoup.GetVertexXYList())
            {
                flatSoup.SetVertexPos(vertexIndex++, surface.UVToPoint(in xy, sampleContext));
            }

            flatSoup.FillWithColour(brush);

            return new Geometry { flatSoup };
        }
    }
}

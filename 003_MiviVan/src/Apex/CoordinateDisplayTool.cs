/*
 * Builds bounding rectangles and boxes around one product's mesh for display. The constructor asks
 * the stub to compute bounding-box and net stats if they are missing. Init keeps the pick's portal
 * and finds the four world corners of the smallest plan rectangle. GetForwardsOBBObjectSpace
 * builds an eight-corner box from a rotating-calipers rectangle over the vertices' XZ and their Y
 * range. Each mouse event requests a repaint.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MiviVan;

namespace Apex
{
    /// <summary>
    /// Displays a horizontal frame around an object
    /// </summary>
    public partial class CoordinateDisplayTool : Tool
    {
        private IfcStub stub;
        ViewPort3D portal;

        WideVector3[] objForwardsCorners;
        WideVector3[] worldTopDownCorners;

        float angle;
        WideMatrix43 oe2o;

        SilhouetteContours sil;

        /// <summary>
        /// The product's smallest rectangle seen from above, its sides along the plan direction
        /// of one of its mesh's edges, at the product's lowest height: four world corners.
        /// </summary>
        WideVector3[] GetHorizontalOBBWorldSpace()
        {
            // Vertices move into world space first, so the rectangle and minY are in world units.
            stub.GetMeshData(out uint[] indices, out Vector3[] vertices);
            var o2w = stub.ObjectToWorldTransform.Wide;
            var world = vertices.Select(v => o2w.TransformCoord(v.Wide)).ToArray();
            var corners = new WideVector3[0];
            // An empty mesh gives an empty corner array.
            if (world.Length == 0)
                return corners;
            var minY = world.Min(p => p.Y);
            var bestArea = double.MaxValue;
            // Every consecutive index pair is tried as an edge direction, including pairs that
            // span two triangles.
            for (int i = 0; i + 1 < indices.Length; i++)
            {
                var d = world[indices[i + 1]] - world[indices[i]];
                // Only the plan (X,Z) part of the edge counts, so vertical edges have zero length
                // and are skipped.
                var length = Math.Sqrt(d.X * d.X + d.Z * d.Z);
                if (length == 0)
                    continue;
                double ux = d.X / length, uz = d.Z / length;
                // Points are projected onto the unit edge direction and its perpendicular; for an
                // edge along +X, ux=1 and uz=0, so along is X and across is Z.
                var along = world.Select(p => p.X * ux + p.Z * uz).ToArray();
                var across = world.Select(p => p.Z * ux - p.X * uz).ToArray();
                double aMin = along.Min(), aMax = along.Max(), bMin = across.Min(), bMax = across.Max();
                var area = (aMax - aMin) * (bMax - bMin);
                // Only a strictly smaller area replaces the best, so ties keep the first rectangle
                // found.
                if (area >= bestArea)
                    continue;
                bestArea = area;
                // Rotating back with the same unit vector gives x = a·ux − b·uz and z = a·uz +
                // b·ux, all at minY, with the corners in order around the rectangle.
                corners = new[] { (aMin, bMin), (aMax, bMin), (aMax, bMax), (aMin, bMax) }
                    .Select(ab => new WideVector3(ab.Item1 * ux - ab.Item2 * uz, minY, ab.Item1 * uz + ab.Item2 * ux)).ToArray();
            }
            return corners;
        }

        public CoordinateDisplayTool(IfcStub stub)
        {
            this.stub = stub;

            // get geometry stats
            var os_post = StatsOptions.For(stub.StatsID);
            os_post.GenerateBoundingBoxStats = true;
            os_post.GenerateNetStats = true;
            stub.RecalcPostStats(new RenderContext(stub.PlanView.DDC, stub.PlanView), os_post, IfcStub.Calculate.IfMissing);
        }

        public override bool Init(PickInfo pick)
        {
            portal = pick.PortalSafe;

            worldTopDownCorners = GetHorizontalOBBWorldSpace();

            return portal != null;
        }

        internal override void OnMouse(PickInfo pick)
        {
            PlanView.RequestRepaint();
            base.OnMouse(pick);
        }

        WideVector3[] GetForwardsOBBObjectSpace(RenderContext context)
        {
            var l2w = this.stub.ObjectToWorldTransform.Wide;
            var dc = portal.Dc;

            this.stub.GetMeshData(out uint[] indices, out Vector3[] vertices);

            // With the identity transform, vertices stay in object space and oe2o is also
            // identity, so the later TransformedBy leaves the corners unchanged.
            var relative2Projected = WideMatrix43.Identity;
            oe2o = relative2Projected.Inverted;

            var vPos = relative2Projected.TransformNarrowCoords(vertices);
            // yMinMax starts empty and grows to cover every vertex Y, which gives the box's bottom
            // and top heights.
            var yMinMax = WideRange1.Empty;
            foreach (var vP in vPos)
            {
                yMinMax.Include(vP.Y);
            }
            var bb = IfcPreAndPostStats.RotatingCalipers.BestRectangleFor(vPos.Select(v => v.XZ).ToList());

            // The first four corners form the bottom face and the last four form the top, in the
            // order bb[0], bb[1], bb[3], bb[2].
            var corners = new[]
            {
                new WideVector3(bb[0].X,yMinMax.Min,bb[0].Y),
                new WideVector3(bb[1].X,yMinMax.Min,bb[1].Y),
                new WideVector3(bb[3].X,yMinMax.Min,bb[3].Y),
                new WideVector3(bb[2].X,yMinMax.Min,bb[2].Y),
                new WideVector3(bb[0].X,yMinMax.Max,bb[0].Y),
                new WideVector3(bb[1].X,yMinMax.Max,bb[1].Y),
                new WideVector3(bb[3].X,yMinMax.Max,bb[3].Y),
                new WideVector3(bb[2].X,yMinMax.Max,bb[2].Y),
            }.TransformedBy(oe2o);

            var context1 = new RenderContext(stub.PlanView.DDC, stub.PlanView);

            IfcPreAndPostStats.CalculatePerimeterShort(context1.DDC.dc, out var maxDF, out var maxLR, out var midDF, out var midLR, out var overallPerimeter,  sil);

            return corners;
        }
    }
}

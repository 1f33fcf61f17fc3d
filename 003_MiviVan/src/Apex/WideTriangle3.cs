/*
 * Static triangle geometry on double-precision 3D vectors: area and normal tests, edges, bounding
 * boxes, octree building, and separation queries between two triangle meshes. Mesh-to-mesh
 * distance is brute force: every pair of triangles is reduced to corner-to-triangle,
 * edge-through-triangle and edge-to-edge candidates, and a ShortestSegmentTracker keeps the best
 * one. The 1DOF query compares only the meshes' extents along an axis. The 2DOF query first finds
 * a midpoint with HelpfulMidpointCalculation, flattens both meshes onto a plane through it, and
 * then runs the pairwise search on the flattened triangles.
 */
using MiviVan;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Web;

namespace Apex
{
    public partial class WideTriangle3
    {

        /// <summary>
        /// Triangle iTri uses the three consecutive indices starting at 3 * iTri. For example, iTri
        /// = 2 reads inds[6], inds[7] and inds[8] and looks each one up in worldVerts.
        /// </summary>
        public static WideVector3[] DeindexTriangle(List<uint> inds, List<WideVector3> worldVerts, int iTri)
        {
            var v = iTri * 3;
            return new[] { worldVerts[(int)inds[v]], worldVerts[(int)inds[v + 1]], worldVerts[(int)inds[v + 2]] };

        }
        /// <summary>
        /// Returns the edge with the greatest squared length. On ties the earlier edge in GetEdges
        /// order (0→1, 1→2, 2→0) wins, because the comparisons are strict.
        /// </summary>
        public static WideLine3 LongestEdge(IGroup<WideVector3> triangle)
        {
            var edges = GetEdges(triangle);
            var longest = edges[0].LengthSquared;
            var second = edges[1].LengthSquared;
            var third = edges[2].LengthSquared;
            var shortest = edges[0];
            if (second > longest)
            {
                shortest = edges[1];
                longest = second;
            }
            if (third > longest)
            {
                shortest = edges[2];
            }
            return shortest;
        }

        /// <summary>
        /// Largest of the three squared corner distances; squaring avoids the square roots and
        /// keeps the lengths in the same order.
        /// </summary>
        public static double LongestEdgeLengthSquared(IGroup<WideVector3> triangle)
        {
            var longest = triangle.pos(0).DistanceSquared(triangle.pos(1));
            var second = triangle.pos(1).DistanceSquared(triangle.pos(2));
            var third = triangle.pos(2).DistanceSquared(triangle.pos(0));
            var shortest = longest;
            if (second > shortest)
            {
                shortest = second;
            }
            if (third > shortest)
            {
                shortest = third;
            }
            return shortest;
        }

        /// <summary>
        /// Twice the triangle's area, as the length of the cross product of the two edges leaving
        /// a.
        /// </summary>
        public static double UnsignedAreaX2(in WideVector3 a, in WideVector3 b, in WideVector3 c) => UnsignedAreaX2(b - a, c - a);

        /// <summary>
        /// Four times the squared area: the squared length of the cross product of two edges.
        /// </summary>
        public static double UnsignedAreaSqX4(in WideVector3 a, in WideVector3 b, in WideVector3 c) => WideVector3.Cross(b - a, c - a).LengthSquared;

        /// <summary>
        /// A threshold of 1e-24 on four times the squared area means an area of at least 5e-13.
        /// HasTinyOrZeroArea with its default threshold is exactly the opposite test.
        /// </summary>
        public static bool HasArea(in WideVector3 a, in WideVector3 b, in WideVector3 c) => UnsignedAreaSqX4(a, b, c) >= 1e-24;

        /// <summary>
        /// The unit normal of the counter-clockwise triangle a, b, c (zero for a degenerate one).
        /// </summary>
        public static WideVector3 UnitNormal(in WideVector3 a, in WideVector3 b, in WideVector3 c) => WideVector3.Cross(b - a, c - a).Normalized;

        public static bool HasArea(IGroup<WideVector3> tri)
        {
            return HasArea(tri.pos(0), tri.pos(1), tri.pos(2));
        }

        public static bool HasTinyOrZeroArea(IGroup<WideVector3> tri, double tinySqX4 = 1e-24)
        {
            return (UnsignedAreaSqX4(tri.pos(0), tri.pos(1), tri.pos(2)) < tinySqX4);
        }

        public static double UnsignedAreaX2(in WideVector3 b, in WideVector3 c)
        {
            return WideVector3.Cross(b, c).Length;
        }

        /// <summary>
        /// Twice the area, signed by winding relative to unitNormal. Projecting onto the coordinate
        /// plane where the normal's component is largest in magnitude keeps the projected area well
        /// away from zero. Dividing by that component scales the area back to the true one and
        /// gives it the normal's sign. Example: a = (0,0,0), b = (1,0,0), c = (0,1,0) with normal
        /// (0,0,1) takes the XY branch and returns 1.
        /// </summary>
        public static double SignedAreaX2(in WideVector3 a, in WideVector3 b, in WideVector3 c, in WideVector3 unitNormal)
        {
            var unitAbs = new WideVector3(Math.Abs(unitNormal.X), Math.Abs(unitNormal.Y), Math.Abs(unitNormal.Z));
            if (unitAbs.X > unitAbs.Y && unitAbs.X > unitAbs.Z)
            {
                // project to YZ plane...
                return (c.Y * (a.Z - b.Z) + a.Y * (b.Z - c.Z) + b.Y * (c.Z - a.Z)) / unitNormal.X;
            }
            else if (unitAbs.Y > unitAbs.Z)
            {
                // project to XZ plane...
                return (c.Z * (a.X - b.X) + a.Z * (b.X - c.X) + b.Z * (c.X - a.X)) / unitNormal.Y;
            }
            else
            {
                // project to XY plane...
                return (c.X * (a.Y - b.Y) + a.X * (b.Y - c.Y) + b.X * (c.Y - a.Y)) / unitNormal.Z;
            }
        }

        /// <summary>
        /// Edge i starts at corner i and ends at corner (i + 1) mod 3; LongestEdge's tie order
        /// follows this.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static WideLine3[] GetEdges(IGroup<WideVector3> triangle)
        {
            return new WideLine3[]
            {
                new WideLine3(triangle.pos(0), triangle.pos(1)),
                new WideLine3(triangle.pos(1), triangle.pos(2)),
                new WideLine3(triangle.pos(2), triangle.pos(0)),
            };
        }

        /// <summary>
        /// Starts from the empty range, so an empty sequence yields WideRange3.Empty; each corner
        /// then widens the box.
        /// </summary>
        public static WideRange3 GetBBox(IEnumerable<IGroup<WideVector3>> tris)
        {
            WideRange3 bbox = WideRange3.Empty;
            foreach (var tri in tris)
            {
                bbox.Include(tri.pos(0));
                bbox.Include(tri.pos(1));
                bbox.Include(tri.pos(2));
            }
            return bbox;
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static WideRange3 GetBBox(IGroup<WideVector3> tri)
        {
            return WideRange3.FromTriangle(tri.pos(0), tri.pos(1), tri.pos(2));
        }
        /// <summary>
        /// The corners are transformed before boxing, so the box is axis-aligned in the transformed
        /// frame rather than in world space.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static WideRange3 GetBBox(IGroup<WideVector3> tri, in WideMatrix43 transform)
        {
            var p0trans = transform.TransformCoord(tri.pos(0));
            var p1trans = transform.TransformCoord(tri.pos(1));
            var p2trans = transform.TransformCoord(tri.pos(2));
            return WideRange3.FromTriangle(p0trans, p1trans, p2trans);
        }

        /// <summary>
        /// Buckets each positive-area triangle of both meshes into one octree and finds the deepest
        /// node holding boxes from both meshes. It returns the edge length of a cube at that depth.
        /// Example: a root cube 8 wide and deepest = 3 give 8 · 2^-3 = 1.
        /// </summary>
        private static double OverestimateMinimumSeparationOfTwoTriangleMeshes(List<IGroup<WideVector3>> meshA, List<IGroup<WideVector3>> meshB)
        {
            var tree = new RootOctree();
            var bboxesA = new WideRange3[meshA.Count];
            var bboxesB = new WideRange3[meshB.Count];
            // Both meshes are planned into the same tree before EndPlan, so its cube covers both.
            // Triangles without area get an empty box, and the later loops skip them.
            void doesItAndPlans(List<IGroup<WideVector3>> mesh, WideRange3[] bboxes)
            {
                for (int i = 0; i < mesh.Count; i++)
                {
                    if (HasArea(mesh[i]))
                    {
                        bboxes[i] = GetBBox(mesh[i]);
                        tree.PlanExtent(in bboxes[i]);
                    }
                    else
                    {
                        bboxes[i] = WideRange3.Empty;
                    }
                }
            }
            doesItAndPlans(meshA, bboxesA);
            doesItAndPlans(meshB, bboxesB);
            tree.EndPlan();
            for (int i = 0; i < meshA.Count; i++)
            {
                if (!bboxesA[i].IsEmpty)
                {
                    // Mesh A is placed first into a fresh tree, so after this loop each node
                    // holding an A box carries exactly one true.
                    var node = tree.FindOrCreateNodeFor(bboxesA[i]);
                    // Add "true" if not already there
                    if (!node.GetFruitHere().Any())
                    {
                        node.AddFruitHere(true);
                    }
                }
            }
            for (int i = 0; i < meshB.Count; i++)
            {
                if (!bboxesB[i].IsEmpty)
                {
                    // Together with the check below, a node ends with at most one true and one
                    // false, so a fruit count of 2 marks a node shared by both meshes.
                    var node = tree.FindOrCreateNodeFor(bboxesB[i]);
                    // A node receives false only if no false fruit is already present there.
                    if (!node.GetFruitHere().Any(fruit => !(bool)fruit))
                    {
                        node.AddFruitHere(false);
                    }
                }
            }
            // Enumerate all nodes with both "true" and "false" fruit

            var deepest = 0;
            void daq(List<object> fruit, int depth)
            {
                // The null-conditional makes a null fruit list fail the test. Because deepest
                // starts at 0 and must be exceeded, a tree where no deeper node is shared returns
                // the full root cube size.
                if (depth > deepest && fruit?.Count == 2)
                {
                    deepest = depth;
                }
            }
            tree.DepthFirstCallbacks(daq);
            var rootCubeSize = tree.BoundingCube.X.Size;
            return rootCubeSize * FloatingExtensions.Pow(2, -deepest);
        }

        /// <summary>
        /// Tests every triangle of meshA against every triangle of meshB, so the cost grows with
        /// the product of the two counts. It returns early once an accepted segment has zero
        /// length, since nothing can be shorter.
        /// </summary>
        public static WideLine3 ShortestSegmentConnectingTwoTriangleMeshesNaive(List<IGroup<WideVector3>> meshA, List<IGroup<WideVector3>> meshB,
            WideLine3? idealSegment)
        {
            ShortestSegmentTracker tracker = new ShortestSegmentTracker(idealSegment);
            foreach (var A in meshA)
            {
                foreach (var B in meshB)
                {
                    var segment = ShortestSegmentConnectingTwoTriangles(A, B, idealSegment);
                    if (tracker.Consider(segment))
                    {
                        if (tracker.ZeroLength)
                        {
                            return tracker.Shortest;
                        }
                    }
                }
            }
            return tracker.Shortest;
        }
        /// <summary>
        /// The shortest segment from triangle a to triangle b: corner to triangle, edge to edge,
        /// or a zero-length one where an edge of one passes through the other.
        /// </summary>
        public static WideLine3 ShortestSegmentConnectingTwoTriangles(IGroup<WideVector3> a, IGroup<WideVector3> b, WideLine3? idealSegment)
        {
            // Every candidate is oriented from a to b; the corner-to-triangle line for b's corner
            // therefore starts at that corner's nearest point on a.
            var tracker = new ShortestSegmentTracker(idealSegment);
            var edgesA = GetEdges(a);
            var edgesB = GetEdges(b);
            for (int i = 0; i < 3; i++)
            {
                tracker.Consider(new WideLine3(a.pos(i), a.pos(i).NearestPointOnTriangle(b)));
                tracker.Consider(new WideLine3(b.pos(i).NearestPointOnTriangle(a), b.pos(i)));
                // An edge of a passing through b means the triangles touch, so the point at
                // parameter ta along that edge becomes a zero-length candidate.
                if (WideVector3.IntersectTriangle(edgesA[i].Start, edgesA[i].Delta, b.pos(0), b.pos(1), b.pos(2), out double ta, false, true))
                {
                    var hit = edgesA[i].Lerp(ta);
                    tracker.Consider(new WideLine3(hit, hit));
                }
                if (WideVector3.IntersectTriangle(edgesB[i].Start, edgesB[i].Delta, a.pos(0), a.pos(1), a.pos(2), out double tb, false, true))
                {
                    var hit = edgesB[i].Lerp(tb);
                    tracker.Consider(new WideLine3(hit, hit));
                }
                // With the outer loop, this pairs all nine edge combinations.
                for (int j = 0; j < 3; j++)
                    tracker.Consider(WideLine3.ShortestSegmentConnectingTwoSegments(edgesA[i], edgesB[j], idealSegment));
            }
            return tracker.Shortest;
        }

        /// <summary>
        /// The shortest segment between two triangle meshes (already flattened onto a plane when
        /// one is given).
        /// </summary>
        public static WideLine3 ShortestSegmentConnectingTwoTriangleMeshes(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b,
            WideLine3? idealSegment, Plane? flattenedOnto = null)
        {
            // Delegates to the all-pairs search, so the cost is one triangle-pair test per
            // combination of a and b.
            return ShortestSegmentConnectingTwoTriangleMeshesNaive(a, b, idealSegment);
        }

        /// <summary>
        /// The gap between the meshes measured along the axis only, as a segment parallel to it
        /// midway between them; null when their extents along the axis overlap.
        /// </summary>
        public static WideLine3? SeparationOfTwoTriangleMeshes1DOF(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b,
            in WideVector3 axis, WideLine3? idealSegment)
        {
            // Only corner projections onto the unit axis decide the two ranges; all gathers the
            // combined box used to place the result.
            var unit = axis.Normalized;
            WideRange1 rangeA = WideRange1.Empty, rangeB = WideRange1.Empty;
            var all = WideRange3.Empty;
            foreach (var tri in a)
                for (int i = 0; i < tri.Length; i++) { rangeA.Include(tri.pos(i).Dot(unit)); all.Include(tri.pos(i)); }
            foreach (var tri in b)
                for (int i = 0; i < tri.Length; i++) { rangeB.Include(tri.pos(i).Dot(unit)); all.Include(tri.pos(i)); }
            // A mesh with no corners has no range to compare.
            if (rangeA.IsEmpty || rangeB.IsEmpty) return null;
            var gap = WideRange1.Separation(rangeA, rangeB);
            if (!gap.HasValue) return null;
            // The combined box's centre with its component along the axis removed; the returned
            // segment lies on the axis-parallel line through this point.
            var across = all.Mid - unit * all.Mid.Dot(unit);
            // Chooses which end of the gap starts the segment, so it always runs from A toward B.
            // Example: with axis Y, A spanning y 0..2 and B spanning 5..7, aFirst is true, and
            // with a gap of 2..5 the segment goes from y = 2 to y = 5.
            bool aFirst = rangeA.Max <= rangeB.Min;
            var from = across + unit * (aFirst ? gap.Value.Min : gap.Value.Max);
            var to = across + unit * (aFirst ? gap.Value.Max : gap.Value.Min);
            return new WideLine3(from, to);
        }

        /// <summary>
        /// Where the ray from start along direction (either way) meets the triangle's plane inside
        /// the triangle: the point and its barycentric weights. False when the ray runs parallel
        /// to the plane or meets it outside the triangle.
        /// </summary>
        public static bool IntersectNonCoplanarTriangle(in WideVector3 start, in WideVector3 direction, IGroup<WideVector3> corners, out TriangleIntersectStruct hit)
        {
            // hit is reset first so every return leaves it defined. When the plane is hit outside
            // the triangle, Position and Bary are still filled in.
            hit = default;
            var plane = new Plane(corners, true);
            double along = plane.normal.Dot(direction);
            // Zero means the direction lies in the plane; NaN rejects an undefined normal or
            // direction.
            if (along == 0 || double.IsNaN(along))
                return false;
            // Solves for the t that brings the signed distance of start + direction * t to zero. t
            // may be negative, so hits behind start also count.
            double t = -plane.SignedDistanceToPoint(in start) / along;
            hit.Position = start + direction * t;
            hit.Bary = new BarycentricTriangle3D(corners).UV(hit.Position);
            // Zero weights pass, so points on edges and corners count as inside.
            return hit.Bary.U >= 0 && hit.Bary.V >= 0 && hit.Bary.W >= 0;
        }

        public static WideLine3? HorizontalSeparationOfTwoTriangleMeshes(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b,
            WideLine3? idealSegment)
        {
            // Horizontal here means within the plane perpendicular to the Y axis, which is passed
            // as the plane normal.
            return SeparationOfTwoTriangleMeshes2DOF(a, b, new WideVector3(0, 1, 0), idealSegment);
        }


        public static WideLine3? SeparationOfTwoTriangleMeshes2DOF(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b,
            in WideVector3 planeNormal, WideLine3? idealSegment)
        {
            // Projection drops the component along the normal, so where the plane sits along it
            // does not change in-plane distances. The midpoint only places the flattened
            // triangles, and so the result, between the meshes.
            var calc = new HelpfulMidpointCalculation(a, b, planeNormal);
            var planePoint = calc.GetMidpoint();
            var plane = new Plane(planeNormal, planePoint);
            // Projected triangles whose longest edge is under 1e-4 (1e-8 squared) are near-points
            // and are dropped. Triangles seen edge-on flatten to thin slivers but keep their long
            // edge, so they stay.
            var aRelevant = a
                .Select(tri => (ArrayGroup<WideVector3>)new ArrayGroup<WideVector3>(plane.ProjectTriangleOntoPlane(tri)))
                .Where(tri => LongestEdgeLengthSquared(tri) >= 1e-8).ToList<IGroup<WideVector3>>();
            var bRelevant = b
                .Select(tri => (ArrayGroup<WideVector3>)new ArrayGroup<WideVector3>(plane.ProjectTriangleOntoPlane(tri)))
                .Where(tri => LongestEdgeLengthSquared(tri) >= 1e-8).ToList<IGroup<WideVector3>>();
            var result = ShortestSegmentConnectingTwoTriangleMeshes(aRelevant, bRelevant, idealSegment, plane);
            // A segment shorter than 1e-6 means the flattened meshes touch or overlap, and that is
            // reported as no separation.
            if (result.Length < 1e-6)
            { return null; }
            else
            { return result; }
        }

        public static WideLine3? VerticalSeparationOfTwoTriangleMeshes(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b,
            WideLine3? idealSegment)
        {
            // Vertical separation is measured along Y alone, from the meshes' extents in Y.
            return SeparationOfTwoTriangleMeshes1DOF(a, b, new WideVector3(0, 1, 0), idealSegment);
        }
        /// <summary>
        /// Tests the barycentric weights of outer at each corner of inner: U and V must lie in
        /// 0..1 and W = 1 - U - V must not be negative. Inner is assumed to lie in the plane of
        /// outer.
        /// </summary>
        public static bool CoplanarTriangleCompletelyInsideTriangle(IGroup<WideVector3> inner, IGroup<WideVector3> outer)
        {
            // If all three corners of inner lie inside outer, all of inner does, since a triangle
            // is the convex hull of its corners. U and V are checked through the box of the three
            // weight pairs. W is checked per corner, because the box cannot give it.
            var outerBary = new BarycentricTriangle3D(outer);
            var outerExtentsOfInner = new WideRange2(outerBary.UV(inner.pos(0)));
            outerExtentsOfInner.Include(outerBary.UV(inner.pos(1)));
            outerExtentsOfInner.Include(outerBary.UV(inner.pos(2)));
            return outerExtentsOfInner.X.Min >= 0
                   && outerExtentsOfInner.X.Max <= 1
                   && outerExtentsOfInner.Y.Min >= 0
                   && outerExtentsOfInner.Y.Max <= 1
                   && Enumerable.Range(0, 3).All(i => outerBary.UV(inner.pos(i)).W >= 0);
        }

        /// <summary>
        /// Every box must be planned before EndPlan fixes the tree, so boxes are computed in a
        /// first pass and items added in a second. Items are triangle indices. Triangles whose
        /// longest edge is under 1e-4 get an empty box and stay out of the tree, while the returned
        /// array keeps one box per mesh index.
        /// </summary>
        internal static (RootOctree, WideRange3[]) BuildTriangleOctree(List<IGroup<WideVector3>> mesh)
        {
            var tree = new RootOctree();
            var bboxes = new WideRange3[mesh.Count];
            for (int i = 0; i < mesh.Count; i++)
            {
                if (LongestEdgeLengthSquared(mesh[i]) >= 1e-8)
                {
                    bboxes[i] = GetBBox(mesh[i]);
                    tree.PlanExtent(in bboxes[i]);
                }
                else
                {
                    bboxes[i] = WideRange3.Empty;
                }
            }
            tree.EndPlan();
            for (int i = 0; i < mesh.Count; i++)
            {
                if (!bboxes[i].IsEmpty)
                {
                    tree.AddItem(i, bboxes[i]);
                }
            }
            return (tree, bboxes);
        }

        private struct TwoTris
        {

            public IGroup<WideVector3> a;
            public IGroup<WideVector3> b;
            public TwoTris(IGroup<WideVector3> a, IGroup<WideVector3> b)
            {
                this.a = a;
                this.b = b;
            }
        }

        public partial struct HelpfulMidpointCalculation
        {
            private WideVector3 axisDirection;
            /// <summary>
            /// Frame built from the normalized axis. Boxes are measured in the frame of its
            /// inverse, and GetMidpoint maps back to world space with it.
            /// </summary>
            private WideMatrix43 rotate;
            private WideRange3 obbA;
            private WideRange3 obbB;
            /// <summary>
            /// Per frame axis, the result of WideRange1.Separation on the two boxes;
            /// WiresToHorizontalLine treats a missing Z value as failure.
            /// </summary>
            private WideRange1? separationX;
            private WideRange1? separationY;
            private WideRange1? separationZ;

            /// <summary>
            /// The point midway between the two meshes' boxes, back in world space.
            /// </summary>
            public WideVector3 GetMidpoint() => rotate.TransformCoord(obbA.Mid.Lerp(obbB.Mid, 0.5));

            /// <summary>
            /// Fails, leaving the MinValue/MaxValue sentinels, when separationZ has no value.
            /// Otherwise it returns each box's point at fraction 0.5, in the rotated frame and not
            /// mapped back through rotate.
            /// </summary>
            public bool WiresToHorizontalLine(in WideLine3 line, out WideVector3 preStart, out WideVector3 postEnd)
            {
                preStart = WideVector3.MinValue;
                postEnd = WideVector3.MaxValue;
                if (!separationZ.HasValue) { return false; }

                preStart = obbA.Lerp(0.5);
                postEnd = obbB.Lerp(0.5);
                return true;
            }

            public HelpfulMidpointCalculation(List<IGroup<WideVector3>> a, List<IGroup<WideVector3>> b, in WideVector3 axisDirection)
            {
                this.axisDirection = axisDirection;
                rotate = axisDirection.Normalized.GetExampleTransformMatrixGood();
                var invRotate = rotate.Inverted;
                // Lambdas in a struct constructor cannot capture this, so each box is built in a
                // captured local and then copied to its field.
                var obbA = WideRange3.Empty;
                a.ForEach(tri => obbA.Include(WideTriangle3.GetBBox(tri, invRotate)));
                this.obbA = obbA;
                var obbB = WideRange3.Empty;
                b.ForEach(tri => obbB.Include(WideTriangle3.GetBBox(tri, invRotate)));
                this.obbB = obbB;

                separationX = WideRange1.Separation(obbA.X, obbB.X);
                separationY = WideRange1.Separation(obbA.Y, obbB.Y);
                separationZ = WideRange1.Separation(obbA.Z, obbB.Z);
            }
        }

        public struct TriangleIntersectStruct
        {
            public WideVector3 Position;
            public WideVector2 Bary;
            /// <summary>
            /// Checks only U and V, each strictly between 0 and 1.
            /// </summary>
            public bool InInterior => Bary.X > 0 && Bary.Y > 0 && Bary.X < 1 && Bary.Y < 1;

        }
    }
}

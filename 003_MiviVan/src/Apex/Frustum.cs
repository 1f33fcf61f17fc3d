/*
 * Models a view frustum in world space and uses it to cull spheres and line segments, to outline
 * the visible area in pick space, and to draw the frustum with a camera figure. Every
 * initialisation takes four view-space XY corners through a view-to-world matrix at z = 0 and z =
 * 1 to get eight world corners, then builds six clip planes from those corners. The planes are
 * read from the corner array, so they must be rebuilt after it. The culling tests treat a positive
 * signed distance to a plane as outside. Mask bits follow the ClipPlane enum values, from Left =
 * bit 0 to Far = bit 5.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Apex
{
    public class Frustum
    {
        public const bool ReverseZ = false;
        public const float defaultObjectSize = 1f;

        public bool PortalClippedOut { get; private set; }

        /// <summary>
        /// Yields the eight world corners: bit 0 of the counter picks the X side, bit 1 the Y side
        /// and bit 2 the z = 0 or z = 1 slab, so i = 5 gives [1, 0, 1].
        /// </summary>
        public IEnumerable<WideVector3> WorldCornersClient()
        {
            for (int i = 0; i < 8; i++)
            {
                yield return clientFrustumWorldPos[(i & 1), (i & 2) >> 1, (i & 4) >> 2];
            }
        }

        /// <summary>
        /// Indexed by (int)ClipPlane and filled by CalculateClipPlanesFromFrustaCorners.
        /// </summary>
        protected Plane[] worldClipPlanes = new Plane[6];

        /// <summary>
        /// Builds directly from the given matrices, covering the full -1..1 view rectangle with no
        /// pixel range.
        /// </summary>
        internal Frustum(in WideMatrix43 viewToPick, in WideMatrix44 viewToWorld)
        {
            CalculateClientRectFrustumCorners(viewToPick, viewToWorld);
            CalculateClipPlanesFromFrustaCorners();
            usefulPlanesMask = 63;
        }

        /// <summary>
        /// Keeps the viewport in Portal and, when pixelRange is given, narrows the side planes to
        /// that pixel sub-rectangle.
        /// </summary>
        internal Frustum(ViewPort3D portal, WideRange2? pixelRange = default)
        {
            Portal = portal;
            var plan = portal.Plan;
            var w2v = new WideMatrix44(portal.viewToWorld);

            InitFromV2W(plan, w2v, pixelRange);
        }

        /// <summary>
        /// Builds a world-to-camera matrix from the camera pose and asks ViewPort3D for the matrix
        /// produced from the plan's dc, the projection kind, orthoZoom and zClip. Its inverse then
        /// takes view coordinates back to world space for InitFromV2W.
        /// </summary>
        public Frustum(Plan plan, in WideVector3 cameraPosWorld, in WideVector3 cameraAnglesRadians,
            bool perspective,
            float orthoZoom,
            in Range1 zClip)
        {
            var ddc = plan.PlanView.DDC;
            var cw2vW = WideMatrix43.WorldToCameraFor(cameraPosWorld, cameraAnglesRadians);
            var viewClientToModelClient = ViewPort3D.CalculateWorldToView(ddc.dc, plan, cw2vW.Narrow,
                perspective, orthoZoom, zClip);

            var clientToWorldD = viewClientToModelClient.Inverted;
            var clientToWorld = new WideMatrix44(clientToWorldD);
            InitFromV2W(plan, clientToWorld);
        }

        public Frustum(Plan plan, in WideMatrix44 viewToWorld)
        {
            InitFromV2W(plan, viewToWorld);
        }

        /// <summary>
        /// Recomputes this frustum in place. The corners must be computed before the planes,
        /// because the planes are built from the corner array.
        /// </summary>
        public void InitFromV2W(Plan plan, in WideMatrix44 viewToWorld, WideRange2? pixelRange = default)
        {
            var viewToPick = plan.PlanView.DDC.GetViewToPick().Wide;
            CalculateClientRectFrustumCorners(viewToPick, viewToWorld, pixelRange);
            CalculateClipPlanesFromFrustaCorners();
            usefulPlanesMask = 63; // All clip planes are relevant
        }


        public enum ClipState
        {
            Offstage,
            Borderline,
            FullyVisible
        };

        public enum ClipPlane
        {
            Left,
            Right,
            Top,
            Bottom,
            Near,
            Far
        } ;


        private static List<ClipPlane> ClientPlanes = new List<ClipPlane>()
        {
            ClipPlane.Left,
            ClipPlane.Top,
            ClipPlane.Right,
            ClipPlane.Bottom,
            ClipPlane.Near,
            ClipPlane.Far
        } ;

        /// <summary>
        /// Bit n set means plane n, numbered as in ClipPlane, takes part in the tests. Every
        /// initialisation sets it to 63, which is bits 0 to 5, so all six planes count.
        /// </summary>
        private int usefulPlanesMask;

        /// <summary>
        /// Shift binds tighter than &amp;, so this tests bit (int)plane; for example, Near (4)
        /// checks the value 16.
        /// </summary>
        private bool ClipPlaneRelevant(ClipPlane plane)
        {
            return (usefulPlanesMask & 1 << (int)plane) > 0;
        }

        internal ViewPort3D Portal { get; private set; }

        public Polygon2 NearClipPoly()
        {
            return new Polygon2(FrontPlanePickCorners().Select(c => c.Narrow).ToArray());
        }

        /// <summary>
        /// Truncates the min corner and the size to int; for example, X from 10.7 to 50.2 gives x =
        /// 10 and width = 39.
        /// </summary>
        public Rectangle CalculatePixelsBBox()
        {
            var range = WideRange2.Empty;
            foreach (var corner in FrontPlanePickCorners())
            {
                range.Include(corner);
            }

            return new Rectangle((int)range.X.Min, (int)range.Y.Min, (int)range.X.Size, (int)range.Y.Size);
        }

        /// <summary>
        /// Chains the pick-space rectangle edges into a cycle. Sorting by direction angle places
        /// each edge next to the one it turns into, so intersecting each edge with the previous
        /// one, wrapping from the last, yields the corners in order. A null intersection is
        /// skipped.
        /// </summary>
        public IEnumerable<WideVector2> FrontPlanePickCorners()
        {
            var clientRectEdges = GeneratePickSpaceFrontEdges();
            var sortedEdges = new List<WideLine2>();
            foreach (var plane in new[] { ClipPlane.Bottom, ClipPlane.Right, ClipPlane.Top, ClipPlane.Left })
            {
                if (ClipPlaneRelevant(plane))
                    sortedEdges.Add(clientRectEdges[(int)plane]);
            }

            sortedEdges.Sort((l1, l2) =>
            {
                var a1 = Math.Atan2(l1.End.Y - l1.Start.Y, l1.End.X - l1.Start.X);
                var a2 = Math.Atan2(l2.End.Y - l2.Start.Y, l2.End.X - l2.Start.X);
                return Math.Sign(a1 - a2);
            });

            var lastIndex = sortedEdges.Count - 1;
            for (var i = 0; i < sortedEdges.Count; i++)
            {
                var intersection = WideLine2.Intersection(sortedEdges[i], sortedEdges[lastIndex], false);
                if (intersection != null) yield return intersection.Value;
                lastIndex = i;
            }
        }

        /// <summary>
        /// Each edge runs from a corner at view z = 0 to the matching corner at z = 1, in the order
        /// 00, 10, 11, 01 around the rectangle.
        /// </summary>
        public WideLine3[] GenerateWorldSpaceSideEdges()
        {
            var edge00 = new WideLine3(clientFrustumWorldPos[0, 0, 0], clientFrustumWorldPos[0, 0, 1]);
            var edge10 = new WideLine3(clientFrustumWorldPos[1, 0, 0], clientFrustumWorldPos[1, 0, 1]);
            var edge11 = new WideLine3(clientFrustumWorldPos[1, 1, 0], clientFrustumWorldPos[1, 1, 1]);
            var edge01 = new WideLine3(clientFrustumWorldPos[0, 1, 0], clientFrustumWorldPos[0, 1, 1]);
            return new[] { edge00, edge10, edge11, edge01 };
        }

        /// <summary>
        /// Nearly opposed left and right normals mean parallel side planes, as an orthographic
        /// projection gives. Perspective side planes converge, so their normals are further from
        /// opposite.
        /// </summary>
        public bool IsOrtho => worldClipPlanes[0].Normal.Dot(worldClipPlanes[1].Normal) < -0.999;

        /// <summary>
        /// Left, Right, Top and Bottom only: the planes that bound the view sideways.
        /// </summary>
        public IEnumerable<Plane> XYWorldPlanes
        {
            get
            {
                yield return worldClipPlanes[0];
                yield return worldClipPlanes[1];
                yield return worldClipPlanes[2];
                yield return worldClipPlanes[3];
            }
        }

        public IEnumerable<Plane> WorldPlanes
        {
            get
            {
                yield return worldClipPlanes[0];
                yield return worldClipPlanes[1];
                yield return worldClipPlanes[2];
                yield return worldClipPlanes[3];
                yield return worldClipPlanes[4];
                yield return worldClipPlanes[5];
            }
        }

        /// <summary>
        /// Indexed [x side, y side, z slab], with slab 0 taken from view z = 0 and slab 1 from view
        /// z = 1.
        /// </summary>
        private WideVector3[,,] clientFrustumWorldPos = new WideVector3[2, 2, 2];
        /// <summary>
        /// Pick-space positions of the corners, indexed [x side, y side]. They are computed from
        /// view XY alone, so they do not depend on z.
        /// </summary>
        private WideVector2[,] cornerPickPos = new WideVector2[2, 2];

        /// <summary>
        /// Only the four side slots are filled; Near and Far stay default. Each edge starts where
        /// the previous one ends (Bottom, Right, Top, Left), so the loop is closed and its
        /// directions turn steadily, which the angle sort in FrontPlanePickCorners relies on.
        /// </summary>
        private WideLine2[] GeneratePickSpaceFrontEdges()
        {
            var result = new WideLine2[worldClipPlanes.Length];
            result[(int) ClipPlane.Bottom] = new WideLine2(cornerPickPos[0, 1], cornerPickPos[1, 1]);
            result[(int) ClipPlane.Right] = new WideLine2(cornerPickPos[1, 1], cornerPickPos[1, 0]);
            result[(int) ClipPlane.Top] = new WideLine2(cornerPickPos[1, 0], cornerPickPos[0, 0]);
            result[(int) ClipPlane.Left] = new WideLine2(cornerPickPos[0, 0], cornerPickPos[0, 1]);
            return result;
        }


        /// <summary>
        /// Without a pixel range, the corners span the view square from (-1, 1) to (1, -1). With
        /// one, the pixel corners are taken back to view space through the inverse of viewToPick.
        /// </summary>
        private void CalculateClientRectFrustumCorners(in WideMatrix43 viewToPick,
            in WideMatrix44 viewToWorld, WideRange2? pixelRange = default)
        {
            WideVector2 pickMin, pickMax;
            if (pixelRange != null)
            {
                var pickToView = viewToPick.Inverted;
                pickMin = pickToView.TransformCoord(pixelRange.Value.Min).XY;
                pickMax = pickToView.TransformCoord(pixelRange.Value.Max).XY;
            }
            else
            {
                pickMin = new WideVector2(-1, 1);
                pickMax = new WideVector2(1, -1);
            }

            for (var j = 0; j < 2; j++)
            {
                for (var i = 0; i < 2; i++)
                {
                    // i chooses the min or max X and j the min or max Y. The same view XY is then
                    // lifted to z = 0 and to z = 1.
                    var v = new WideVector2(i == 0 ? pickMin.X : pickMax.X, j == 0 ? pickMin.Y : pickMax.Y);
                    cornerPickPos[i, j] = viewToPick.TransformCoord(v).XY;
                    clientFrustumWorldPos[i, j, 0] = viewToWorld.TransformCoord(v.XY0);
                    clientFrustumWorldPos[i, j, 1] = viewToWorld.TransformCoord(v.XY1);
                }
            }
        }

        /// <summary>
        /// Scales the viewToPick diagonal so the larger of |M00| and |M11| becomes 1. For example,
        /// M00 = 2 and M11 = -1 give scale 0.5, radiusY = 0.5 and radiusX = 1, so the points are
        /// (-0.5,-1), (0.5,-1), (0.5,1), (-0.5,1).
        /// </summary>
        public static Vector2[] CenterSquareViewSpace(in WideMatrix44 viewToPick)
        {
            // Cf. WideRange2 GetVisibleRange
            var v2pSquareSideScale = 1d / Math.Max(Math.Abs(viewToPick.M00), Math.Abs(viewToPick.M11));
            var radiusY = (float) (-viewToPick.M11 * v2pSquareSideScale);
            var radiusX = (float) (viewToPick.M00 * v2pSquareSideScale);
            return new[] {new Vector2(-radiusY, -radiusX), new Vector2(radiusY, -radiusX),
                new Vector2(radiusY, radiusX), new Vector2(-radiusY, radiusX)};
        }

        private void TestOpposition(ClipPlane a, ClipPlane b)
        {
            worldClipPlanes[(int)a].normal.Dot(worldClipPlanes[(int)b].normal);
        }

        private void TestOpposition()
        {
            // Sanity check that the calc has happened
            if (!double.IsNaN(worldClipPlanes[3].normal.X))
            {
                TestOpposition(ClipPlane.Bottom, ClipPlane.Top);
                TestOpposition(ClipPlane.Left, ClipPlane.Right);
                TestOpposition(ClipPlane.Near, ClipPlane.Far);
            }
        }

        /// <summary>
        /// The order of the three points in each Plane sets which way its normal faces. The tests
        /// treat a positive distance as outside, so reordering points here would invert which side
        /// gets culled. Near uses z = 0 corners and Far uses z = 1 corners.
        /// </summary>
        private void CalculateClipPlanesFromFrustaCorners()
        {
            worldClipPlanes[(int)ClipPlane.Left] = new Plane(clientFrustumWorldPos[0, 0, 0],
                clientFrustumWorldPos[0, 1, 0],
                clientFrustumWorldPos[0, 0, 1]);
            
            worldClipPlanes[(int)ClipPlane.Right] = new Plane(clientFrustumWorldPos[1, 1, 0],
                clientFrustumWorldPos[1, 0, 0],
                clientFrustumWorldPos[1, 1, 1]);

            worldClipPlanes[(int)ClipPlane.Top] = new Plane(clientFrustumWorldPos[1, 0, 0],
                clientFrustumWorldPos[0, 0, 0],
                clientFrustumWorldPos[1, 0, 1]);

            worldClipPlanes[(int)ClipPlane.Bottom] = new Plane(clientFrustumWorldPos[0, 1, 0],
                clientFrustumWorldPos[1, 1, 0],
                clientFrustumWorldPos[0, 1, 1]);

            worldClipPlanes[(int)ClipPlane.Near] = new Plane(clientFrustumWorldPos[0, 0, 0],
                clientFrustumWorldPos[1, 0, 0],
                clientFrustumWorldPos[0, 1, 0]);

            worldClipPlanes[(int)ClipPlane.Far] = new Plane(clientFrustumWorldPos[1, 0, 1],
                clientFrustumWorldPos[0, 0, 1],
                clientFrustumWorldPos[1, 1, 1]);
        }

        /// <summary>
        /// The squared world radius is the squared length of the transform's first column times the
        /// squared object radius; for example, a uniform scale of 2 and radius 3 give 4 * 9 = 36.
        /// The value stays squared to match FrustumTestSphere.
        /// </summary>
        public void BoundingSphereObjectToWorld(IDC dc, in Sphere objectSphere, out WideVector3 centerWorldSpace, out double worldRadiusSquared)
        {
            var objectToWorldNarrow = dc.Transform.Values;
            worldRadiusSquared = new Vector3(objectToWorldNarrow.M00, objectToWorldNarrow.M10,
                objectToWorldNarrow.M20).LengthSquared; // As our largest scale factor
            worldRadiusSquared *= (objectSphere.Radius * objectSphere.Radius);
            centerWorldSpace = dc.Transform.TransformCoord(objectSphere.Centre).Wide;
        }

        /// <summary>
        /// Reads the mesh's object-space sphere from the dc, moves it to world space and runs the
        /// masked sphere test, passing the parent mask and parent state through.
        /// </summary>
        public ClipState FrustumTestMeshBoundingSphere(IDC dc, MeshWrapper mesh,
            out int interestingChildPlanesMask,
            int interestingParentPlanesMask = ~0,
            ClipState parentState = ClipState.Borderline)
        {
            Sphere meshSphere = new Sphere();
            dc.GetMeshSphere(mesh.ptr, ref meshSphere.Centre, ref meshSphere.Radius);
            BoundingSphereObjectToWorld(dc, meshSphere, out var centerWorld, out var radiusWorld);
            return FrustumTestSphere(centerWorld, radiusWorld, out interestingChildPlanesMask, interestingParentPlanesMask, parentState);
        }

        /// <summary>
        /// Shows this frustum from outside: its four side edges, cut to the scene's bounding
        /// sphere where they pass through it, and the cameraman at the camera.
        /// </summary>
        public void Render(Plan plan, RenderContext context, in WideSphere sceneWorld, in WideMatrix43 worldToCamera)
        {
            DDC ddc = context.DDC;
            DisplayList dList = ddc.DisplayList;
            ddc.Colour(Color.Orange);
            foreach (var edge in GenerateWorldSpaceSideEdges())
            {
                var shown = edge;
                // When an edge crosses the scene sphere twice, only the part between the crossings
                // is drawn. The start is clamped to t = 0, so the drawn part never extends behind
                // the edge's first corner. Otherwise the whole edge is drawn.
                if (edge.IntersectSphere(in sceneWorld, out double t0, out double t1) == 2)
                    shown = new WideLine3(edge.Lerp(Math.Max(0, Math.Min(t0, t1))), edge.Lerp(Math.Max(t0, t1)));
                dList.PlaceLineSegment(shown.Narrow);
            }
            DrawCameraman(plan, ddc, dList, worldToCamera.Inverted);
        }

        /// <summary>
        /// Draws a small figure: a body sphere, a cone, two white eye spheres and slightly smaller
        /// black pupils. Each part's matrix is composed with pMat, so the figure follows the camera
        /// pose. The world transform is pushed first and popped at the end, so the caller's
        /// transform is restored.
        /// </summary>
        public static void DrawCameraman(Plan plan, DDC ddc,
            DisplayList dList,
            in WideMatrix43 cam2w,
            uint colour = 0xFFFFFF00)
        {
            var pMat = (Matrix)cam2w.Narrow;

            ddc.dc.PushTransform(RenderStates.Transform.World);
            ddc.Colour(colour);
            ddc.dc.Transform = Matrix.IdTranslate(0, 0, -1.5f) * pMat;

            dList.PlaceMesh(plan.PlanView.SphereMesh);
            ddc.Colour(Color.Cornsilk);
            ddc.dc.Transform = Matrix.IdRotateX(90f.DegreesToRadians()).
                Translate(0, 0, -1) * pMat;
            dList.PlaceMesh(plan.PlanView.ConeMesh);

            var eyeOffX = 0.4f;
            var eyeOffY = 0.4f;
            var eyeOffZ = 0.8f;
            var eyeRad = 0.35f;
            ddc.Colour(Color.White);
            ddc.dc.Transform = Matrix.IdScale(eyeRad).Translate(-eyeOffX, -eyeOffY, -eyeOffZ) * pMat;
            dList.PlaceMesh(plan.PlanView.SphereMesh);
            ddc.dc.Transform = Matrix.IdScale(eyeRad).Translate(eyeOffX, -eyeOffY, -eyeOffZ) * pMat;
            dList.PlaceMesh(plan.PlanView.SphereMesh);

            ddc.Colour(Color.Black);
            // Pupils are 0.9 of the eye size and sit eyeRad / 7 = 0.05 along z from the eye
            // centres.
            ddc.dc.Transform = Matrix.IdScale(eyeRad * 0.9f).
                Translate(-eyeOffX, -eyeOffY, eyeRad / 7 - eyeOffZ) * pMat;
            dList.PlaceMesh(plan.PlanView.SphereMesh);
            ddc.dc.Transform = Matrix.IdScale(eyeRad * 0.9f)
                .Translate(eyeOffX, -eyeOffY, eyeRad / 7 - eyeOffZ) * pMat;
            dList.PlaceMesh(plan.PlanView.SphereMesh);
            ddc.dc.PopTransform(RenderStates.Transform.World);
        }

        /// <summary>
        /// Hierarchical test: a parent that is already Offstage or FullyVisible decides for its
        /// children without any plane tests. Otherwise each plane still set in the mask is tested,
        /// and planes the sphere lies wholly inside are cleared from interestingChildPlanesMask, so
        /// children can skip them.
        /// </summary>
        public ClipState FrustumTestSphere(in WideVector3 centerWorldSpace, double worldRadiusSquared, out int interestingChildPlanesMask,
            int interestingParentPlanesMask = ~0, ClipState parentState = ClipState.Borderline)
        {
            if (parentState != ClipState.Borderline)
            {
                interestingChildPlanesMask = 0;
                return parentState;
            }

            // Specify a useful super-Set to test
            interestingParentPlanesMask &= usefulPlanesMask;
            interestingChildPlanesMask = interestingParentPlanesMask;

            var result = ClipState.FullyVisible;
            // A mask of zero means earlier levels already proved the sphere inside every plane.
            if (interestingParentPlanesMask == 0)
            {
                return result;
            }

            var index = worldClipPlanes.Length;
            while (index-- > 0)
            {
                if ((interestingParentPlanesMask & (1 << index)) != 0)
                {
                    var plane = worldClipPlanes[index];

                    var signedDistance = plane.SignedDistanceToPoint(centerWorldSpace);

                    // Compares squares to avoid a square root. With r² = 4: d = 1 straddles
                    // (Borderline), d = 3 is wholly outside (Offstage), and d = -5 is wholly
                    // inside, so this plane's bit is cleared for children. A tangent sphere, where
                    // d² equals r², does not count as straddling.
                    if (signedDistance * signedDistance < worldRadiusSquared)
                    {
                        result = ClipState.Borderline;
                    }
                    else if (signedDistance > 0)
                    {
                        interestingChildPlanesMask = 0;
                        return ClipState.Offstage; // Clipped out
                    }
                    else
                    {
                        interestingChildPlanesMask &= ~(1 << index);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Unmasked variant that tests all six planes with linear distances. A sphere touching a
        /// plane from outside (distance equal to radius) counts as Offstage here, and one touching
        /// from inside counts as Borderline.
        /// </summary>
        public ClipState VisibilityOf(in WideSphere world)
        {
            var result = ClipState.FullyVisible;
            var index = worldClipPlanes.Length;
            while (index-- > 0)
            {
                var signedDistance = worldClipPlanes[index].SignedDistanceToPoint(world.Centre);
                if (signedDistance >= world.Radius) return ClipState.Offstage;
                if (signedDistance >= -world.Radius) result = ClipState.Borderline;
            }

            return result;
        }

        /// <summary>
        /// Squares the radius to match the masked test, then starts with every bit set and a
        /// Borderline parent, so all useful planes are tested.
        /// </summary>
        public ClipState FrustumTestSphere(in WideSphere world)
        {
            return FrustumTestSphere(world.Centre, world.Radius * world.Radius, out _);
        }

        /// <summary>
        /// Clips the segment to the frustum and returns the kept parameter range within 0..1, or
        /// Empty when nothing remains. For each plane it tests the ends of the range kept so far,
        /// not the original ends; a positive distance means that end lies outside.
        /// </summary>
        public WideRange1 FrustumTestLineSegment(in WideLine3 worldLine)
        {
            // t = 0, t = 1
            var result = WideRange1.Unit;
            var index = worldClipPlanes.Length;
            while (index-- > 0)
            {
                if (!ClipPlaneRelevant((ClipPlane) index)) continue;
                bool startIn = worldClipPlanes[index].SignedDistanceToPoint(worldLine.Lerp(result.Min)) > 0;
                bool endIn = worldClipPlanes[index].SignedDistanceToPoint(worldLine.Lerp(result.Max)) > 0;
                // When both ends are on the same side, either both are outside and the test ends,
                // or both are inside and the range stays as it is.
                if (startIn == endIn)
                {
                    if (startIn) return WideRange1.Empty; // Entirely offstage
                }
                else
                {
                    // The crossing parameter is for the whole line. An outside start raises Min to
                    // it and an outside end lowers Max; for example, a crossing at t = 0.3 with
                    // the start outside leaves 0.3..1. A null crossing leaves the range unchanged.
                    var t = worldClipPlanes[index].ParametricLineIntersect(worldLine);
                    if (t != null)
                    {
                        if (startIn) result.Min = Math.Max(result.Min, t.Value);
                        if (endIn) result.Max = Math.Min(result.Max, t.Value);
                        if (result.IsEmpty) return WideRange1.Empty; // Entirely offstage
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Hands all six planes to the dc as (normal xyz, d) in single precision, in ClipPlane
        /// order.
        /// </summary>
        public void ApplyPlanes(IDC dc)
        {
            var v4Planes = worldClipPlanes.Select(plane =>
            {
                var v3 = plane.normal.Narrow;
                return new Vector4(v3, (float) plane.d);
            }).ToArray();

            dc.SetWorldFrustumCullPlanes(v4Planes, v4Planes.Length);
        }

        /// <summary>
        /// Passes an empty array with a count of 0 to the dc.
        /// </summary>
        public static void ApplyNoPlanes(IDC dc)
        {
            dc.SetWorldFrustumCullPlanes(new Vector4[0], 0);
        }
    }
}

/*
 * Drives the 3D view: it derives the camera, view and pick matrices for each frame, draws the
 * current cluster's display lists into G-buffers, and answers picks by reading IDs and depth back
 * from those buffers. Camera helpers fit the current camera to a sphere, a picked face, a
 * selection or a polyline. User clip planes live in two places: every definition, active or not,
 * sits in planeStorage, and a UserClipPlaneCollection is rebuilt from the active ones whenever
 * planes are added, activated, hidden or removed. CalculateRenderMatrices must run before anything
 * reads WorldToPick, PickToWorld or the ray helpers, and RenderInner sets the pick size before it.
 * ID pixels decode through depthRenderedLists: the top byte minus one indexes that list and the
 * low 24 bits give the mesh, so a list must be registered through IncludeInDepthRenderedLists in
 * the same frame it is drawn.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MiviVan;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Vector3 = Apex.Vector3;
using Vector2 = Apex.Vector2;
using Vector4 = Apex.Vector4;
using Plane = Apex.Plane;

namespace Apex
{
    [ApexResource(ClassID.ViewPort3D)]
    internal partial class ViewPort3D : Node
    {
        /// <summary>
        /// When true, Render passes ZoomOnCursorTest's result to RenderInner, so holding W
        /// magnifies around the cursor; otherwise RenderInner gets null.
        /// </summary>
        private bool zoomOnCursor;
        /// <summary>
        /// Backing field of WorldToView; CalculateRenderMatrices replaces it each frame and stores
        /// its inverse in v2w.
        /// </summary>
        private Matrix44 w2v;
        private Matrix44 v2w;
        /// <summary>
        /// Backing field of PickToWorld, composed in CalculateRenderMatrices as pickToView then
        /// viewToWorld.
        /// </summary>
        private Matrix44 pickToWorld;
        /// <summary>
        /// The live collection built from the active plane definitions. It is null until the first
        /// build, and RemoveAllClipPlanes and HideAllClipPlanes set it back to null; the collection
        /// in use has Compacter pointing back at this portal.
        /// </summary>
        private UserClipPlaneCollection userClips;

        public const uint BackgroundPrimitive = 0;

        /// <summary>
        /// Depth target for the sun's view, created on the first RenderShadowMap at the resolution
        /// requested then and kept for later passes.
        /// </summary>
        private DepthAndStencilWrapper shadowBuffer;
        /// <summary>
        /// Default side length in texels of the square shadow map.
        /// </summary>
        private const int ShadowMapResolution = 16384;
        /// <summary>
        /// A copy of the sun's transforms from the latest shadow pass; ApplyShadowMatrices reads
        /// its WorldToView, so a shadow pass must set it first.
        /// </summary>
        private Transforms shadowMatrices;
        public double sunAngle;
        public double sunTilt;
        /// <summary>
        /// Set by RenderTransparencyDepthAndIDValues once it has written the transparent lists into
        /// the G-buffers; while it is true, later calls to that method return at once.
        /// </summary>
        private bool transparenciesSolidifiedYet;

        /// <summary>
        /// Mode numbers passed as the eMode argument of BlitRenderTarget to choose the full-screen
        /// pass: blur, SSAO, upscale, edge detection, depth and ID resolve, transparency
        /// compositing and back-face hatching.
        /// </summary>
        private const int mrt_None = 0;
        private const int mrt_Horiz = 1;
        private const int mrt_Vert = 2;
        private const int mrt_SSAO = 3;
        private const int mrt_Upscale = 4;
        private const int mrt_ShapeDiscontinuity = 5;
        private const int mrt_IdDiscontinuity = 6;
        private const int mrt_ShapeAndOrIdDiscontinuity = 7;
        private const int mrt_ResolveDepth = 8;
        private const int mrt_Denoise = 9;
        private const int mrt_Transparency = 10;
        private const int mrt_UpscaleSketch = 11;
        private const int mrt_ResolveID = 12;
        private const int mrt_HatchBackFaces = 13;
        private const float zoomUsageFraction = 1f;

        /// <summary>
        /// One of orthoCamera or perspectiveCamera, chosen by InitCameras and PerspectiveChanged;
        /// null before InitCameras and after ForgetCameras.
        /// </summary>
        [DontSerializeTest]
        private ICamera currentCamera;
        [DontSerializeTest]
        private ICamera orthoCamera;
        [DontSerializeTest]
        private ICamera perspectiveCamera;

        public static bool TromboneDefined => false;

        public void TromboneInit()
        {
        }

        /// <summary>
        /// Calculate the world to view matrix.
        /// </summary>
        public static Matrix44 CalculateWorldToView(IDC dc, Plan plan, in Matrix44 worldToCamera, bool perspective, float orthoZoom, in Range1 zClip, Vector2 magnifyAround = default, float magnificationBoost = 1)
        {
            // With forShadowMap false, the projection's scale is divided by the render height and
            // uses the render's aspect ratio.
            Matrix44 v2p = CalculateCameraToView(dc, plan, perspective, orthoZoom, zClip, magnifyAround, magnificationBoost, false);
            // Products compose left to right here, as the names of the derived matrices show: the
            // left matrix applies first, so a point goes world to camera, then camera to view.
            Matrix44 w2v = worldToCamera * v2p;
            // A NaN here would spread into every matrix derived from this one, including the
            // inverses, so the method throws rather than return it.
            if (w2v.HasNaN)
                throw new Exception("broken w2v");
            return w2v;
        }
        /// <summary>
        /// Set only by ChooseWorldToCamera, from the current camera or from PlanView's pending
        /// state when there is no camera yet.
        /// </summary>
        public Matrix44 worldToCamera { get; private set; }

        public Matrix44 WorldToView { get => w2v; set => w2v = value; }

        /// <summary>
        /// World points to pick space, which RenderInner makes the frame's pixels; it is
        /// WorldToView followed by viewToPick.
        /// </summary>
        public Matrix44 WorldToPick { get; private set; }

        /// <summary>
        /// The inverse of WorldToView.
        /// </summary>
        public Matrix44 viewToWorld { get => v2w; private set => v2w = value; }

        /// <summary>
        /// Taken from the drawing context in CalculateRenderMatrices after RenderInner has set the
        /// pick size.
        /// </summary>
        public Matrix44 viewToPick { get; private set; }

        public Matrix44 PickToWorld { get => pickToWorld; private set => pickToWorld = value; }

        public Matrix44 pickToView { get; private set; }

        /// <summary>
        /// Pick space to world, then world to camera.
        /// </summary>
        public Matrix44 PickToCamera => PickToWorld * worldToCamera;

        public WideMatrix44 CameraToPick
        {
            get
            {
                // The narrow product is widened and then inverted in double precision, which keeps
                // more digits than inverting a float matrix that mixes pixel scales with large
                // translations.
                var p2c = PickToCamera;
                WideMatrix44 pick2Cam = new WideMatrix44(in p2c);
                return pick2Cam.Inverted;
            }
        }

        /// <summary>
        /// Calculate the camera to view matrix.
        /// </summary>
        public static Matrix44 CalculateCameraToView(IDC dc, Plan plan, bool perspective, float orthoZoom, in Range1 zClip, Vector2 magnifyAround = default, float magnificationBoost = 1, bool forShadowMap = false)
        {
            // Sets the context's z clip as a side effect, so callers such as
            // GetPerspectivePullbackForSphere and CreateDirectionalLightTransforms leave that
            // range on the context.
            dc.SetZClip(zClip.Min, zClip.Max);
            Size pixelSize = plan.RenderSize;
            // For perspective the plan returns a scaling based on perspectiveScaling; for
            // orthographic views it is based on orthoZoom. The paper magnification multiplies
            // either.
            double sS = plan.GetScaling(perspective, orthoZoom) * plan.GetPaperMagnification(perspective);
            if (!forShadowMap)
            {
                // Dividing by the height makes the scale per pixel of height: a combined scaling
                // of 2 at 1000 pixels high gives 0.002. The shadow map skips this because its
                // orthoZoom already carries the scene radius.
                sS /= pixelSize.Height;
            }

            if (perspective)
            {
                // Perspective then multiplies by fovFudge: scaling 1 at 1000 pixels high gives
                // 1/1000 × 500 = 0.5.
                sS *= fovFudge;
            }

            double ar;
            if (forShadowMap)
            {
                // The shadow map is square, so its aspect ratio is 1; the view uses width over
                // height, for example 1920/1080 ≈ 1.78.
                ar = 1;
            }
            else
            {
                ar = pixelSize.Width / (double)pixelSize.Height;
            }

            Matrix44 v2p = Matrix44.Identity;
            Matrix44 c2vB = Matrix44.Identity;
            Matrix f = Matrix.Identity;

            // ProjectionMatrix fills v2p, which is what this method returns; the same scale goes
            // to both axes, and the aspect ratio is passed separately.
            dc.ProjectionMatrix(ar, (float)sS, (float)sS, f, perspective, ref c2vB, ref v2p,
                magnifyAround, magnificationBoost);

            // Static, so it holds the scale from the latest call of any caller, including shadow
            // and pullback calculations; DXFrustumTest reads it.
            lastScaleX = sS;

            if (v2p.HasNaN)
                throw new Exception("broken w2v");

            return v2p;
        }

        /// <summary>
        /// Static and mutable: a change affects every portal's perspective projection.
        /// </summary>
        private static double fovFudge = 500d;

        /// <summary>
        /// Builds the frame's matrices in dependency order: pick and view from the context, the
        /// camera, a z clip fitted to the scene, world to view and its inverse, then world to pick
        /// and back. Returns with nothing changed when there is no plan.
        /// </summary>
        public void CalculateRenderMatrices(DDC ddc, ZoomDetails zoom)
        {
            Plan plan = this.Plan;
            if (plan == null) return;
            // Read first because WorldToPick and PickToWorld below are built from them.
            pickToView = ddc.GetPickToView();
            viewToPick = ddc.GetViewToPick();
            // Perspective uses 1. Orthographic uses the scaling times shadowScaler, so a scaling
            // of 400 gives 400 × 0.0025 = 1.
            ddc.dc.ShadowScale = this.perspective ? 1 : (float)this.Scaling * shadowScaler;

            if (!perspective)
            {
                // The reciprocal of the combined orthographic scaling: 0.5 gives an OrthoScale of
                // 2.
                ddc.dc.OrthoScale = (float)(1d / (PlanView.orthoState.CombinedOrthoScaling));
            }

            // This must come before SetManagedZClip, which measures the scene's depth in the
            // camera space chosen here. Choosing it can also change the plan's current cluster.
            ChooseWorldToCamera(plan);

            Vector2 pickDetailPosition = default;
            float magnificationBoost = 1;
            // Fits clip to the scene before the projection below reads it.
            SetManagedZClip();
            // A default pick position and a boost of 1 mean no magnification in these matrices.
            WorldToView = CalculateWorldToView(ddc.dc, plan,
                worldToCamera, perspective, (float)GetScaling(perspective),
                clip, pickDetailPosition, magnificationBoost);

            // Inverting WorldToView gives viewToWorld, which PickToWorld and the G-buffer texel
            // transform below need.
            viewToWorld = WorldToView.Inverted;
            // World to pick is world to view followed by view to pick.
            WorldToPick = WorldToView * viewToPick;
            PickToWorld = pickToView * viewToWorld;

            Matrix44 transform;
            // Single-sampled G-buffers are sampled in 0..1 texture coordinates: shifting by -0.5
            // and scaling by (2, -2) maps texel (0,0) to view (-1, 1) and (1,1) to (1, -1), with y
            // flipped. The result then goes on into world and camera space.
            if (ddc.dc.Samples == 1)
            {
                transform = Matrix.IdTranslate(-0.5f, -0.5f, 0)
                    .Scale(2f, -2f, 1f)
                    * viewToWorld * worldToCamera;
            }
            else
            {
                // Multisampled buffers are addressed in pixels, so the diagonal of viewToPick
                // divides the pixels back into view units before the shift by (-1, 1).
                transform = Matrix.IdScale(1f / viewToPick.M00, 1f / viewToPick.M11, 1f)
                    .Translate(-1f, 1f, 0)
                    * viewToWorld * worldToCamera;
            }

            // Hands the context the mapping from G-buffer texel coordinates to camera space for
            // this frame.
            ddc.dc.RememberGTexelToCamera(transform);
        }

        /// <summary>
        /// Picks the camera matrix and, from the camera's position, the project cluster. It throws
        /// on a matrix that fails IsSane4x3, so a degenerate camera stops the frame before any
        /// projection is built.
        /// </summary>
        void ChooseWorldToCamera(Plan plan)
        {
            worldToCamera = currentCamera?.WorldToCamera ?? PlanView.GetPendingWorldToCamera(perspective);
            if (!worldToCamera.IsSane4x3)
                throw new Exception("insane camera");
            // The translation of the inverse of world-to-camera is the eye's position in world
            // space.
            var origin = worldToCamera.Wide.Inverted.Translation;
            var camWorldPosSolar = PlanView.WorldToSolar(origin);
            ChooseWorldToCameraForSolar(plan, camWorldPosSolar);
        }

        /// <summary>
        /// Always asks for a unit direction.
        /// </summary>
        internal void PickToWorldSpaceRay(ref PickInfo pick, out Vector3 rayOrigin, out Vector3 rayDirection)
        {
            PickToWorldSpaceRay(pick.PickPos, out rayOrigin, out rayDirection, true);
        }

        /// <summary>
        /// The world ray under a pick position: from the near plane (depth 0) towards the far one
        /// (depth 1), its direction unit length when asked.
        /// </summary>
        internal void PickToWorldSpaceRay(in WideVector2 pickPos, out WideVector3 rayOrigin, out WideVector3 rayDirection, bool normalize)
        {
            // Pick depth 0 maps to the near plane and depth 1 to the far plane, so the
            // unnormalised direction spans the whole clip range.
            var pickToWorld = new WideMatrix44(PickToWorld);
            rayOrigin = pickToWorld.TransformCoord(new WideVector3(pickPos.X, pickPos.Y, 0));
            // In an orthographic view every pick position gives the same direction; in perspective
            // the directions spread out from the eye.
            rayDirection = pickToWorld.TransformCoord(new WideVector3(pickPos.X, pickPos.Y, 1)) - rayOrigin;
            if (normalize)
                rayDirection = rayDirection.Normalized;
        }

        /// <summary>
        /// Computes in double precision through the wide overload and narrows only the results.
        /// </summary>
        internal void PickToWorldSpaceRay(in Vector2 pickPos, out Vector3 rayOrigin, out Vector3 rayDirection, bool normalize)
        {
            PickToWorldSpaceRay(pickPos.Wide, out WideVector3 origin, out WideVector3 direction, normalize);
            rayOrigin = origin.Narrow;
            rayDirection = direction.Narrow;
        }

        /// <summary>
        /// Where the ray under the pick position meets the XY plane of the object (z = 0 in the
        /// object space of the object-to-world matrix), in object coordinates; false when the
        /// ray runs along that plane.
        /// </summary>
        internal bool PickToObjectSpaceXY(Vector2 pick, Matrix44 matrix, out Vector2 xy)
        {
            // Moving both ends of the ray into object space keeps it a straight line under the
            // affine object transform, so the crossing can be solved there.
            var worldToObject = new WideMatrix44(matrix).Inverted;
            PickToWorldSpaceRay(pick.Wide, out WideVector3 origin, out WideVector3 direction, false);
            var start = worldToObject.TransformCoord(origin);
            var end = worldToObject.TransformCoord(origin + direction);
            xy = default;
            // The test is for exact equality only; a ray nearly parallel to the plane gives a very
            // large t and a far-off point.
            if (end.Z == start.Z)
                return false;
            // t solves start.Z + t(end.Z − start.Z) = 0. With start.Z 4 and end.Z 2 it is 2, twice
            // the ray segment. Negative t, behind the near point, is accepted too.
            var t = -start.Z / (end.Z - start.Z);
            xy = new Vector2((float)(start.X + t * (end.X - start.X)), (float)(start.Y + t * (end.Y - start.Y)));
            return true;
        }

        /// <summary>
        /// How many world units a pixel of mouse travel is worth at the trackball pivot (or the
        /// scene's centre when there is none), and the pick position the cursor is at. False
        /// when there is nothing to measure against.
        /// </summary>
        internal bool GetCompensation(out double slowDown, out WideVector2 nearbyPick)
        {
            // The cursor's client pixels are used directly as a pick position.
            var cursor = PlanView.PointToClient(Cursor.Position);
            nearbyPick = new WideVector2(cursor.X, cursor.Y);
            var pivot = PlanView.TrackballPivotWorld;
            // PickFromGBuffer sets the pivot to (9e9, 9e9, 9e9) or (9e9, 9e9, 9.1e9) when it finds
            // no surface. Either has a squared length near 2.4e20, above this limit, so the
            // scene's centre is measured instead.
            if (pivot.LengthSquared >= 9e18f)
                pivot = GetSceneBoundsWorld(PlanView.DDC.dc).Centre;
            // False when the measure is zero, infinite or NaN, so callers do not scale mouse
            // motion by a useless factor.
            slowDown = PixelSizeAt(pivot);
            return slowDown > 0 && !double.IsInfinity(slowDown) && !double.IsNaN(slowDown);
        }

        /// <summary>
        /// The point under the pick position at the depth of the scene's centre, for when the
        /// cursor is over no object.
        /// </summary>
        internal WideVector3 GetWorldPosNearPick(Point pick, out WideVector2 nearbyPick)
        {
            // The nearby pick is the given pixel itself, returned to the caller.
            nearbyPick = new WideVector2(pick.X, pick.Y);
            PickToWorldSpaceRay(nearbyPick, out WideVector3 origin, out WideVector3 direction, true);
            var centre = GetSceneBoundsWorld(PlanView.DDC.dc).Centre;
            // Projects the scene's centre onto the unit ray: the point at distance (centre −
            // origin)·direction along it is the point on the ray nearest the centre. With origin
            // (0,0,0), direction (0,0,1) and centre (3,0,10), the result is (0,0,10).
            return origin + direction * (centre - origin).Dot(direction);
        }

        /// <summary>
        /// Makes the project cluster nearest the camera's site position the current one.
        /// </summary>
        internal void ChooseWorldToCameraForSolar(Plan plan, in WideVector3 camPosSolar)
        {
            // When no cluster is found the current one stays.
            var best = plan.Clusters.BestClusterFor(camPosSolar);
            if (best != null)
                plan.CurrentCluster = best;
        }

        /// <summary>
        /// Given a point in 3d space, find where it is on the screen in view space.
        /// </summary>
        public Vector2 WorldSpaceToPick(in Vector3 worldPos)
        {
            // Pick depth is dropped; only the pixel position is returned, computed in float
            // precision.
            return WorldToPick.TransformCoord(worldPos).XY;
        }

        public float PixelSizeAt(in Vector3 worldPos)
        {
            // Widens and calls the double-precision overload, then narrows the answer.
            Vector3 p = worldPos;
            return (float)PixelSizeAt(p.Wide);
        }

        /// <summary>
        /// The world length that one pixel across the view covers at the point.
        /// </summary>
        public double PixelSizeAt(in WideVector3 worldPos)
        {
            // Steps one pixel along pick X at the point's own pick depth and maps back to world.
            // An orthographic view gives the same answer everywhere; in perspective it grows with
            // distance from the eye.
            var pick = new WideMatrix44(WorldToPick).TransformCoord(worldPos);
            return (new WideMatrix44(PickToWorld).TransformCoord(new WideVector3(pick.X + 1, pick.Y, pick.Z)) - worldPos).Length;
        }

        /// <summary>
        /// Flags our UserClipPlaneCollection.PlaneEdges as needing updating at next render.
        /// </summary>
        internal void RememberToUpdatePlaneEdges() => updatePlaneEdges = true;

        /// <summary>
        /// Clears the stored bounds, raises the flag and rebuilds at once, where
        /// RememberToUpdatePlaneEdges alone waits for the next render.
        /// </summary>
        public void UpdatePlaneEdgesAndLoopsNow()
        {
            // Nulling the bounds first means the rebuild below asks the collection for bounds
            // again.
            if (userClips != null) userClips.BoundingSphereSolar = null;
            RememberToUpdatePlaneEdges();
            MaybeUpdatePlaneEdgesAndLoops();
        }

        /// <summary>
        /// Runs when the flag is set, from the render of the clip tools and from
        /// UpdatePlaneEdgesAndLoopsNow. It regenerates hull edges and plane details from the active
        /// definitions and clears the flag only when the bounds are usable.
        /// </summary>
        void MaybeUpdatePlaneEdgesAndLoops()
        {
            if (updatePlaneEdges)
            {
                List<WideSphere> boundsSolar = null;
                // The first build takes one bounding sphere per cluster from the solids and
                // transparents of every cluster and starts the collection with them.
                if (userClips == null)
                {
                    var dc = Dc;
                    // The return value is ignored; the per-cluster list comes back through the
                    // callback.
                    GetSceneBoundsSolar(dc, false, ListConstraint.Solids | ListConstraint.Transparents, null, ss => boundsSolar = ss);

                    userClips = new UserClipPlaneCollection
                    {
                        BoundingSphereSolar = boundsSolar
                    };
                }
                else
                {
                    // Later builds reuse the bounds the collection gives for this view.
                    boundsSolar = userClips.GetBoundingSphereSolar(PlanView);
                }

                var defs = ActiveClipPlaneDefs;
                // The edges are cut from the planes within the bounds; the corner points found
                // there feed the plane details next.
                userClips.PlaneEdges = Hull.GenerateHullEdgesForClipPlanes(defs, boundsSolar, PlanView, out var bbCors);
                userClips.RecreatePlaneDetails(defs, null, bbCors, PlanView);

                // With no bounds, or any sphere of zero radius, the flag stays set and the next
                // render tries again.
                if (boundsSolar?.Count > 0 && boundsSolar.Min(s => s.Radius) > 0)
                {
                    updatePlaneEdges = false;
                    PlanView.RequestRepaint();
                }
            }
        }

        /// <summary>
        /// The first detail with a matching ID, or null when none matches.
        /// </summary>
        internal UserClipPlane GetUserClipPlane(Guid id) => userClips.PlaneDetails.FirstOrDefault(pd => pd.ID.Equals(id));

        /// <summary>
        /// Switch on 3D widgets for restricting visible geometry in 3D view.
        /// </summary>
        internal bool ShowUserClipTools
        {
            get => showUserClipTools;
            set
            {
                if (showUserClipTools != value)
                {
                    showUserClipTools = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        /// <summary>
        /// Switch on clipping by user-defined planes.
        /// </summary>
        internal bool ShowSceneAsClippedByUserPlanes
        {
            get => showSceneUserClipped;
            set
            {
                if (showSceneUserClipped != value)
                {
                    showSceneUserClipped = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        internal bool DyeClipEdges
        {
            get => dyeClipEdges;
            set
            {
                if (dyeClipEdges != value)
                {
                    dyeClipEdges = value;
                    // The dye thickness is set on the context inside RunAccessingDC: 0.2 when on,
                    // 0 when off.
                    Plan.View.RunAccessingDC(() => Dc.DyeThickness = value ? 0.2f : 0, true);
                    PlanView.RequestRepaint();
                }
            }
        }

        /// <summary>
        /// Fills exactly six slots: an enabled entry gets offset 0, and a disabled one, or any slot
        /// beyond the array, gets 1e18. For example {true, false} gives {0, 1e18, 1e18, 1e18, 1e18,
        /// 1e18}.
        /// </summary>
        internal void EnableClippingDye(bool[] enable)
        {
            for (int i = 0; i < 6; i++)
                dyeOffsets[i] = i < enable.Length ? enable[i] ? 0 : 1e18f : 1e18f;
            Dc.EnableClippingDye(dyeOffsets, 6);
        }

        internal List<PlaneDefOnly> ActiveClipPlaneDefs
        {
            get
            {
                // Each call builds a new list from the IDs planeStorage reports, so callers can
                // keep or change it freely.
                planeStorage.GetClippingPlanes(out var guids, true);
                return guids.Select(id => planeStorage.GetPlaneDef(id)).ToList();
            }
        }

        internal List<Guid> ActiveClipPlaneIDs
        {
            get
            {
                planeStorage.GetClippingPlanes(out var guids, true);
                return guids.ToList();
            }
        }

        /// <summary>
        /// Compared against 6 by AddActivePlaneDefEtc and TryActivate, the number of dye slots.
        /// </summary>
        internal int ActiveClipPlaneCount => planeStorage.ActivePlaneCount;

        internal void DeleteResources() => planeStorage.DeleteResourcesAndDefs();

        internal PlaneDefOnly AddActivePlaneDefEtc(in Plane worldPlane)
        {
            // The new definition starts inactive, with a fresh ID and colour 0xffffffff, so that
            // TryActivate, which refuses one already active, can switch it on.
            PlaneDefAndCap def = new PlaneDefAndCap(Guid.NewGuid(), 0xffffffff, PlanView)
            {
                Active = false,
                WorldPlane = worldPlane
            };

            // At six active planes nothing is stored and null is returned.
            if (ActiveClipPlaneCount >= 6) return null;

            var id = def.ID;
            // The added event goes out before storage and activation; if activation then fails,
            // the definition is removed again and null is returned.
            PlanView.OnClippingPlaneAdded(in id);

            var dc = PlanView.DDC.dc;

            planeStorage.AddPlaneDef(def);

            // Activation fails when the rebuilt collection does not contain this plane; see
            // TryActivate.
            if (!TryActivate(dc, def))
            {
                planeStorage.RemovePlaneDef(def, false, null);
                return null;
            }

            id = def.ID;
            PlanView.OnClippingPlaneShown(in id);
            PlanView.RequestRepaint();
            return def;
        }

        /// <summary>
        /// Stores and announces the definition without activating it, and returns the same object.
        /// </summary>
        internal PlaneDefOnly AddInactivePlaneDefEtc(PlaneDefOnly planeDef)
        {
            planeStorage.AddPlaneDef(planeDef);
            Plan.View pv = PlanView;
            var id = planeDef.ID;
            pv.OnClippingPlaneAdded(in id);

            return planeDef;
        }

        internal void ApplyUserClipPlanes(IDC dc, Plane? except = null, bool forShadowMap = false)
        {
            // With no planes, or clipping switched off, the context gets an empty set so nothing
            // from a previous call stays applied.
            if (!(userClips?.AnyPlanes ?? false) || !ShowSceneAsClippedByUserPlanes)
            {
                dc.SetWorldUserClipPlanes(null, 0);
                return;
            }

            // except drops every plane equal to it by exact equality, for a caller that draws one
            // plane's own geometry unclipped.
            var details = userClips.PlaneDetails.Where(ucp => !except.HasValue || !ucp.WorldPlane(PlanView).Equals(except.Value)).ToArray();

            var clipPlanes =
                details.Select(ucp => ucp.WorldPlane(PlanView).Narrow).ToArray();
            dc.SetWorldUserClipPlanes(clipPlanes, clipPlanes.Length);

            var defs = details
                .Select(ucp => planeStorage.GetPlaneDef(ucp.ID))
                .ToArray();

            // The arrays below follow details index by index. The colour falls back from the
            // plane's definition to PlanePushTool.OriginalDef, then to opaque white 0xffffffff.
            uint[] planeColours = defs.Select(def => def?.Colour ?? PlanePushTool.OriginalDef?.Colour ?? 0xffffffff).ToArray();
            dc.SetClippingPlaneColours(planeColours, planeColours.Length);

            // A plane without a definition or without caps is marked true and so gets dye offset 0
            // in EnableClippingDye; capped planes get 1e18.
            bool[] hatchedOnly = defs.Select(def => def == null || !def.HasCaps).ToArray();
            EnableClippingDye(hatchedOnly);
        }

        /// <summary>
        /// Move the clipping planes just a little bit.
        /// </summary>
        Plane[] InflatedUserClipPlanes(float inflation)
        {
            // Empty when clipping is not in use, so callers can use the result without a null
            // check.
            if (userClips == null || !userClips.AnyPlanes || !ShowSceneAsClippedByUserPlanes)
                return new Plane[0];

            // Each plane keeps its normal and has inflation added to d: d 3 with inflation 0.01
            // becomes 3.01.
            return userClips.WorldPlanes(PlanView).Select(p => new Plane(p.Normal, p.d + inflation, false)).ToArray();
        }

        /// <summary>
        /// A new list each time. Unlike ApplyUserClipPlanes it ignores
        /// ShowSceneAsClippedByUserPlanes, so callers such as PickFromGBuffer check that
        /// themselves.
        /// </summary>
        internal List<Plane> WorldUserClipPlanes => userClips == null || !userClips.AnyPlanes
                ? new List<Plane>()
                : new List<Plane>(userClips.WorldPlanes(PlanView));

        internal int UserClipPlaneCount => userClips?.PlaneCount ?? 0;

        /// <summary>
        /// User clip plane picking necessitates increasing the selection volume, originally just the scene's BB.
        /// </summary>
        internal WideSphere GetSceneAndClipsBoundsWorld(IDC dc, bool includeTools = false)
        {
            // Limited to the current cluster; includeTools adds the tool list to the scene bounds.
            var which = ListConstraint.Solids | ListConstraint.Transparents | ListConstraint.SingleCluster;
            if (includeTools) which |= ListConstraint.Tool3D;

            var sceneWorld = GetSceneBoundsWorld(dc, which);
            sceneWorld = InflateSphereToContainClippingHull(sceneWorld);
            return sceneWorld;
        }

        /// <summary>
        /// Grows the sphere to take in each end of the hull edges whose plane shows a manipulator.
        /// </summary>
        private WideSphere InflateSphereToContainClippingHull(WideSphere sceneWorld)
        {
            if (userClips?.PlaneEdges != null)
            {
                var worldCamPos = this.Camera.WorldPosWide;
                foreach (var planeEdge in userClips.PlaneEdges)
                {
                    if (planeEdge.Plane.ShowManipulator)
                    {
                        var edge = planeEdge.WorldEdge;
                        // Only ends within 5000 units of the eye, whose square is 2.5e7, count, so
                        // a far-off hull corner cannot blow up the bounds. Each end joins as a
                        // sphere of radius 1e-6.
                        if (worldCamPos.DistanceSquared(edge.Start) < 2.5e7)
                            sceneWorld = sceneWorld.Combine(new WideSphere { Centre = edge.Start, Radius = 1e-6 });
                        if (worldCamPos.DistanceSquared(edge.End) < 2.5e7)
                            sceneWorld = sceneWorld.Combine(new WideSphere { Centre = edge.End, Radius = 1e-6 });
                    }
                }
            }

            return sceneWorld;
        }

        /// <summary>
        /// Activates a definition only if the rebuilt collection keeps its plane. Otherwise Active
        /// is put back to false and the call returns false; the dc argument is not used, the view's
        /// own context is.
        /// </summary>
        internal bool TryActivate(IDC dc, PlaneDefOnly planeDef)
        {
            // not if already showing
            if (planeDef.Active) return false;

            if (ActiveClipPlaneCount >= 6) return false;

            // tentatively show
            planeDef.Active = true;

            // The collection is rebuilt from all active definitions, this one now among them.
            var clips = TryInitUserClipPlanes(PlanView.DDC.dc, ActiveClipPlaneDefs);

            if (clips != null)
            {
                var pdp = planeDef.SolarPlane;
                // The plane counts as kept when some plane in the new collection roughly equals
                // it; a plane the collection left out fails here.
                if (clips.SolarPlanes.Any(sp => sp.RoughlyEquals(pdp)))
                {
                    // SetCurrentUCPCollection returns true for any non-null collection, so on
                    // success the new one is always installed and offered compaction.
                    if (SetCurrentUCPCollection(clips))
                        clips.MaybeCompactPlanes();
                    return true;
                }
            }

            // Reached when the collection could not be built or left this plane out.
            planeDef.Active = false;
            return false;
        }

        UserClipPlaneCollection TryInitUserClipPlanes(IDC dc, List<PlaneDefOnly> activePlaneDefs,
            UserClipPlane currentPlane = null)
        {
            List<WideSphere> sceneSolar = null;
            // Bounds come from the solids and transparents of every cluster, one sphere per
            // cluster, passed to the collection's Create, which may return null.
            GetSceneBoundsSolar(dc, false, ListConstraint.Solids | ListConstraint.Transparents, null,
                bss => sceneSolar = bss);

            var clips = UserClipPlaneCollection.Create(activePlaneDefs, PlanView, sceneSolar, currentPlane);
            return clips;
        }

        /// <summary>
        /// Replaces userClips only with a non-null collection; null leaves the current one in place
        /// and returns false.
        /// </summary>
        internal bool SetCurrentUCPCollection(UserClipPlaneCollection newClips)
        {
            if (newClips != null)
            {
                // Detaches the outgoing collection so that only the current one calls back into
                // this portal.
                if (userClips != null) userClips.Compacter = null;

                userClips = newClips;
                newClips.Compacter = this;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rebuilds from the active definitions; false when no collection could be made, leaving
        /// the previous one in place.
        /// </summary>
        internal bool InitUserClipPlanes(IDC dc, bool compact = false, UserClipPlane currentPlane = null)
        {
            var newClips = TryInitUserClipPlanes(dc, ActiveClipPlaneDefs, currentPlane);
            if (!SetCurrentUCPCollection(newClips)) return false;

            if (compact)
            {
                newClips.MaybeCompactPlanes();
            }
            return true;
        }

        internal bool RemovePlaneDefByID(in Guid id, bool keepPlaneDef)
        {
            PlaneDefOnly def = planeStorage.GetPlaneDef(id);
            return RemoveByPlaneDef(def, keepPlaneDef);
        }

        /// <summary>
        /// Returns false only for a null definition; otherwise true, after rebuilding and asking
        /// for a repaint.
        /// </summary>
        internal bool RemoveByPlaneDef(PlaneDefOnly def, bool keepPlaneDef)
        {
            if (def == null) return false;

            // also remove the plane def
            if (!keepPlaneDef)
                planeStorage.RemovePlaneDef(def, true, PlanView);

            // The drawn detail is matched by rough equality of solar planes, not by ID.
            var doomed = userClips?.PlaneDetails.FirstOrDefault(pd => pd.SolarPlane.RoughlyEquals(def.SolarPlane));
            if (doomed != null)
                userClips.PlaneDetails.Remove(doomed);

            // When no collection can be built from the remaining planes, the old collection's
            // edges are dropped so its hull is no longer drawn.
            if (!InitUserClipPlanes(PlanView.DDC.dc))
            {
                if (userClips != null) userClips.PlaneEdges = null;
            }

            PlanView.RequestRepaint();
            return true;
        }

        internal bool ActivateClipPlaneByID(in Guid id, bool activate)
        {
            var planeDef = planeStorage.GetPlaneDef(id);
            return ActivateClipPlaneByDef(planeDef, activate);
        }

        /// <summary>
        /// Returns false for a null definition, or when the definition is already in the requested
        /// state.
        /// </summary>
        internal bool ActivateClipPlaneByDef(PlaneDefOnly planeDef, bool activate)
        {
            if (planeDef == null) return false;

            // Guards against activating twice, which TryActivate would refuse anyway, and against
            // rebuilding for a deactivation that changes nothing.
            if (planeDef.Active == activate)
                return false;

            if (activate)
            {
                if (!TryActivate(PlanView.DDC.dc, planeDef))
                    return false;

                PlanView.RequestRepaint();
                // Active after a successful TryActivate, so this returns true.
                return planeDef.Active;
            }
            else
            {
                // Deactivation keeps the definition in storage, with keepPlaneDef true, and
                // rebuilds without it.
                planeDef.Active = false;
                RemoveByPlaneDef(planeDef, true);
                return true;
            }
        }

        /// <summary>
        /// Deletes every active definition from storage and drops the collection. Inactive
        /// definitions stay in storage.
        /// </summary>
        internal void RemoveAllClipPlanes()
        {
            var pv = PlanView;
            // ActiveClipPlaneIDs builds a new list, so storage can change while the loop walks it.
            foreach (var id in ActiveClipPlaneIDs)
                planeStorage.RemovePlaneDef(id, true, pv);

            userClips = null;
            pv.RequestRepaint();
        }

        /// <summary>
        /// Definitions stay in storage, inactive; the collection is dropped afterwards.
        /// </summary>
        internal void HideAllClipPlanes()
        {
            foreach (var id in ActiveClipPlaneIDs)
            {
                var pd = planeStorage.GetPlaneDef(id);
                // Hidden is announced only for planes whose state actually changed.
                if (ActivateClipPlaneByDef(pd, false))
                    PlanView.OnClippingPlaneHidden(in id);
            }

            userClips = null;
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Brings the definitions into line with a collection. When the collection has planes,
        /// active definitions whose plane it no longer holds are deactivated and announced as
        /// hidden. Then every detail's ID is activated.
        /// </summary>
        internal static void UserClips_ConsolidateUserClipPlanes(ViewPort3D portal, UserClipPlaneCollection planes)
        {
            if (planes.AnyPlanes)
            {
                var solarPlanes = planes.SolarPlanes;

                foreach (PlaneDefOnly def in portal.ActiveClipPlaneDefs)
                {
                    // Rough equality again: the collection may have moved a plane slightly from
                    // its definition.
                    if (!solarPlanes.Any(solarPlane => solarPlane.RoughlyEquals(def.SolarPlane)))
                    {
                        def.Active = false;
                        var id = def.ID;
                        portal.PlanView.OnClippingPlaneHidden(in id);
                    }
                }
            }

            // ActivateClipPlaneByID returns false for an ID that is already active or unknown, so
            // repeated details do no harm.
            foreach (var def in planes.PlaneDetails)
            {
                var id = def.ID;
                portal.ActivateClipPlaneByID(in id, true);
            }

            portal.PlanView.RequestRepaint();
        }

        private void VisualiseUserClipPlaneExtentsAndHandles(RenderContext context, Frustum frustum)
        {
            MaybeUpdatePlaneEdgesAndLoops();
            userClips?.RenderUserClips(context, PlanView.Tool3DDisplayList, frustum);
        }

        private void VisualiseUserClipPlaneCaps(RenderContext context, RenderFlags renderFlags, Transforms forShadowMap = null)
        {
            userClips?.RenderPlaneCaps(context, renderFlags, planeStorage, forShadowMap);
        }

        /// <summary>
        /// Holds every plane definition, active or not; the active ones are those drawn and clipped
        /// by.
        /// </summary>
        internal PlaneStorage planeStorage = new PlaneStorage();
        private bool showUserClipTools = true;
        private bool showSceneUserClipped = true;
        private bool dyeClipEdges = true;
        /// <summary>
        /// One dye offset per active plane, written by EnableClippingDye.
        /// </summary>
        private float[] dyeOffsets = new float[6];
        /// <summary>
        /// Replaced on every CalculateRenderMatrices by SetManagedZClip.
        /// </summary>
        private Range1 clip = DefaultClip;
        /// <summary>
        /// Set by RememberToUpdatePlaneEdges; cleared only once a rebuild had usable bounds.
        /// </summary>
        private bool updatePlaneEdges;
        private bool debugBoundingSphere;

        public static Range1 DefaultClip => new Range1
        {
            Min = defaultNearClip,
            Max = defaultFarClip
        };

        [DontSerializeTest]
        public const float defaultNearClip = 0.05f;

        public const float defaultFarClip = 2000f;

        public Range1 ZClip => clip;

        public float NearClip { get => clip.Min; private set => clip.Min = value; }

        public float FarClip { get => clip.Max; private set => clip.Max = value; }

        private FakeFrustum fakeFrustum;

        public void DebugBoundingSphere(RenderContext context)
        {
        }

        /// <summary>
        /// Writes a snapshot of the current view's matrices and scene bounds to frustum.dat in the
        /// working directory, creating or overwriting it.
        /// </summary>
        public void SaveFakeFrustum()
        {
            using (FileStream fs = new FileStream("frustum.dat", FileMode.Create))
            {
                var sceneWorld = Plan.Portal.GetSceneAndClipsBoundsWorld(this.Plan.PlanView.DDC.dc);
                fakeFrustum = new FakeFrustum(Plan.Portal, sceneWorld);
                fakeFrustum.SaveToStream(fs, true);
            }
        }

        /// <summary>
        /// Reads the snapshot back; FileMode.Open throws when the file does not exist.
        /// </summary>
        public void LoadFakeFrustum()
        {
            using (FileStream fs = new FileStream("frustum.dat", FileMode.Open))
            {
                fakeFrustum = (FakeFrustum)Node.LoadFromStream(fs, (Type[])null, true, true);
            }
        }

        private void HitTestContents(IDC dc, Matrix44? worldToRay)
        {
            try
            {
                Plan plan = this.Plan;
                if (!worldToRay.HasValue)
                {
                    // Without a ray, the portal's whole rectangle is filled first. The push and
                    // pop tags (58) must match.
                    dc.PushTransform(58);
                    dc.Transform = GetPortalRectTransform();
                    dc.FillRectangle(0f, 0f, size.X, size.Y);
                    dc.PopTransform(58);
                }

                // Transparents are hit-tested before solids for every root, and roots whose
                // quick-load is hidden are skipped.
                IIfcProductRoot[] roots = plan.CurrentClusterRenderRoots;
                foreach (IIfcProductRoot root in roots)
                {
                    DisplayList dList = root.TransparentDisplayList;
                    if (dList != null)
                    {
                        var ql = root as IfcQuickLoad;
                        if (ql == null || ql.Show)
                        {
                            Set3DLens(root, dc, dList, false);
                            dList.HitTest(GrowthSimulationTime, worldToRay);
                        }
                    }
                }

                // The same walk over the solid lists.
                foreach (IIfcProductRoot root in roots)
                {
                    DisplayList dList = root.SolidDisplayList;
                    if (dList != null)
                    {
                        var ql = root as IfcQuickLoad;
                        if (ql == null || ql.Show)
                        {
                            Set3DLens(root, dc, dList, false);
                            dList.HitTest(GrowthSimulationTime, worldToRay);
                        }
                    }
                }

                // Only a hit test without a ray goes on to the 2D child portal.
                if (!worldToRay.HasValue)
                {
                    ViewPort2D portal2D = Nodes.OfType<ViewPort2D>().FirstOrDefault();
                    if (portal2D != null)
                        portal2D.HitTest();
                }
            }
            catch (Exception ee)
            {
                // Exceptions are shown to the user and not rethrown, so a failed hit test still
                // lets the frame end.
                Plan.View.ShowException(ee);
            }
        }

        /// <summary>
        /// Builds a box one pixel wide, or fatter, centred on the pixel under the pick, and turns
        /// it into world planes. The y fatness defaults to the x one.
        /// </summary>
        public Plane[] PickToWorldPlanes(in WideVector2 pickPos, double xPixelFatness = 1, double? yPixelFatness = null)
        {
            if (!yPixelFatness.HasValue)
                yPixelFatness = xPixelFatness;

            // floor + 0.5 is the pixel's centre: a pick at (10.7, 3.2) with fatness 1 gives (10,
            // 3)..(11, 4), and fatness 2 gives (9.5, 2.5)..(11.5, 4.5).
            WideVector2 min = new WideVector2(Math.Floor(pickPos.X) + 0.5 - xPixelFatness * 0.5,
                Math.Floor(pickPos.Y) + 0.5 - yPixelFatness.Value * 0.5);
            WideVector2 max = new WideVector2(min.X + xPixelFatness, min.Y + yPixelFatness.Value);
            return PickAABBToWorldPlanes(in min, in max);
        }

        /// <summary>
        /// Turns a drag rectangle in pick space into the side planes of the volume it sweeps.
        /// </summary>
        public Plane[] PickAABBToWorldPlanes(in WideVector2 pickDragStart, in WideVector2 pickDragEnd)
        {
            // A rectangle of zero width or zero height gives null, not planes.
            if (pickDragStart.X == pickDragEnd.X || pickDragStart.Y == pickDragEnd.Y)
                return null;

            WideRange2 range = new WideRange2(in pickDragStart);
            range.Include(in pickDragEnd);
            // The corners go round the rectangle in order, as PickPolyToWorldPlanes needs each
            // side between a corner and the next.
            WideVector2[] corners =
            {
                range.Min,
                new WideVector2(range.X.Min, range.Y.Max),
                range.Max,
                new WideVector2(range.X.Max, range.Y.Min)
            };
            return PickPolyToWorldPlanes(corners);
        }

        /// <summary>
        /// Finds a look direction square onto the picked face and an up for it. Only IfcStub picks
        /// with a normal qualify; otherwise +Z and +Y are returned with false.
        /// </summary>
        private bool PickToFacingWorld(PickInfo pick, out Vector3 worldLookDirection, out Vector3 worldUpDirection)
        {
            // A zero normal means the pick has no face to look at.
            if (!(pick.Node is IfcStub) || pick.WorldNormal.LengthSquared == 0)
            {
                worldLookDirection = new Vector3(0, 0, 1);
                worldUpDirection = new Vector3(0, 1, 0);
                return false;
            }

            // The camera looks into the face: against the normal of a front face, along it for a
            // back face.
            if (pick.BackFacing(Camera))
                worldLookDirection = pick.WorldNormal;
            else
                worldLookDirection = -pick.WorldNormal;

            worldUpDirection = new Vector3(0, 1, 0);
            // When the look is within about 8 degrees of world Y (|dot| above 0.99), Y cannot
            // serve as up. Up then becomes the camera's X crossed with Y, flipped if needed to
            // agree with the camera's own up.
            if (Math.Abs(worldLookDirection.Dot(worldUpDirection)) > 0.99)
            {
                Matrix44 cameraToWorld = Camera.WorldToCamera.Inverted;
                worldUpDirection = cameraToWorld.XDirection.Cross(worldUpDirection).Normalized;
                if (worldUpDirection.Dot(cameraToWorld.YDirection) < 0)
                    worldUpDirection = -worldUpDirection;
            }

            return true;
        }

        public DDC Ddc => PlanView.DDC;

        public IDC Dc => PlanView.DDC.dc;

        public override bool MeshyNode => false;

        /// <summary>
        /// Only the low 24 bits are kept, so alpha bits are dropped: 0x7F123456 becomes 0x123456.
        /// The context is updated and a repaint asked for only when the colour changes.
        /// </summary>
        public int HighlightColour
        {
            get => (int)highlightColour;
            set
            {
                value &= 0xFFFFFF;
                if ((int)highlightColour != value)
                {
                    highlightColour = (uint)value;
                    Dc.SetHighlightColour(highlightColour);
                    Plan.PlanView.RequestRepaint();
                }
            }
        }

        /// <summary>
        /// Stored as given, with no masking, and repaints only on change.
        /// </summary>
        public int BackgroundColour
        {
            get => (int)backgroundColour;
            set
            {
                if ((int)backgroundColour != value)
                {
                    backgroundColour = (uint)value;
                    Plan.PlanView.RequestRepaint();
                }
            }
        }

        public int GradientColour
        {
            get => (int)gradientColour;
            set
            {
                if ((int)gradientColour != value)
                {
                    gradientColour = (uint)value;
                    Plan.PlanView.RequestRepaint();
                }
            }
        }

        public eGradientType GradientType
        {
            get => gradientType;
            set
            {
                if (gradientType != value)
                {
                    gradientType = value;
                    Plan.PlanView.RequestRepaint();
                }
            }
        }

        public float LineWidth
        {
            get => lineWidth;
            set => lineWidth = value;
        }

        public Vector2 Size
        {
            get => size;
            set => size = value;
        }

        private DisplayList MeasurementDisplayList
        {
            get => measurementDisplayList;
            set => measurementDisplayList = value;
        }

        private DisplayList ClippedMeasurementDisplayList
        {
            get => clippedMeasurementDisplayList;
            set => clippedMeasurementDisplayList = value;
        }

        /// <summary>
        /// A frozen copy of a view: view to pick, view to world, world to camera and the scene's
        /// sphere, kept so the frustum can be drawn from elsewhere. Serialize handles both storing
        /// and loading in one field order.
        /// </summary>
        [ApexResource(ClassID.FakeFrustum)]
        public class FakeFrustum : Node, ISerialize
        {
            private WideMatrix43 v2p;
            private WideMatrix44 v2w;
            private WideMatrix43 w2c;
            private WideSphere sceneWorld;

            public override void Serialize(Archive ar)
            {
                base.Serialize(ar);
                v2p.Serialize(ar);
                v2w.Serialize(ar);
                w2c.Serialize(ar);
                sceneWorld.Serialize(ar);
            }

            /// <summary>
            /// Parameterless so that Node.LoadFromStream can create one before Serialize fills it.
            /// </summary>
            public FakeFrustum()
            {

            }

            public FakeFrustum(ViewPort3D portal, in WideSphere sceneWorld)
            {
                v2p = portal.viewToPick.Wide;
                v2w = new WideMatrix44(portal.viewToWorld);
                w2c = portal.Camera.WorldToCameraWide;
                this.sceneWorld = sceneWorld;
            }

            protected override void Render(RenderContext context)
            {
                Frustum fake = new Frustum(v2p, v2w);
                fake.Render(context.PlanView.Plan, context, in sceneWorld, w2c);
            }
        }


        /// <summary>
        /// The holder is created empty; the buffers themselves are made on the first RenderInner.
        /// </summary>
        public ViewPort3D()
        {
            renderTargets = new RenderTargets();
        }

        /// <summary>
        /// Moves the scaling and camera toward a fit of the current cluster, looking along the
        /// fixed starting direction. lerpSpeed 1 jumps there; 0.25 moves a quarter of the way each
        /// call.
        /// </summary>
        public void ZoomSceneToFit(IDC dc, float lerpSpeed = 1)
        {
            CalculateInitialUnzoomedCameraConfig(dc, perspective, out Matrix44 targetW2C, out double scaling,
                ListConstraint.Solids | ListConstraint.Transparents | ListConstraint.SingleCluster, true);

            // Scaling changes even when there is no camera yet.
            Scaling = VecExtensions.Lerp(Scaling, scaling, (double)lerpSpeed);
            if (currentCamera == null) return;

            // The camera is blended toward the target without touching its projection part.
            currentCamera.WorldToCamera = currentCamera.WorldToCamera.LerpTowardsNoProjection(targetW2C, lerpSpeed);
        }


        [DontSerializeTest]
        public int clipRejectedObjects;
        [DontSerializeTest]
        public int frustumCorners;
        /// <summary>
        /// Tests the scene's sphere, in camera space, against a clip matrix rebuilt from the latest
        /// view and lastScaleX, and writes the clip state to the debug lines.
        /// </summary>
        public void DXFrustumTest(IDC dc)
        {
            Matrix44 viewToClip = (worldToCamera.Inverted * WorldToView)
                * Matrix.IdScale(0.5f, -0.5f, 1)
                * Matrix.IdScale((float)lastScaleX, (float)lastScaleX, 1);

            Matrix44 transform = Matrix.Identity;
            var b = GetSceneBoundsWorld(dc);
            var b_ = b.Transformed(worldToCamera.Wide);
            var ss = b_.Narrow;
            var c = (Frustum.ClipState)dc.FrustumTestSphereExperiment(viewToClip, transform, ss.Centre, ss.Radius);
            Plan.AddDebugLine("DXFrustumTest result " + c);
        }

        /// <summary>
        /// Written by every CalculateCameraToView call; shared by all instances.
        /// </summary>
        static double lastScaleX;

        /// <summary>
        /// Return the pullaway in world units required so that a perspective camera
        /// can enclose the supplied world space radius.
        /// </summary>
        private static double GetPerspectivePullbackForSphere(IDC dc, double worldRadius, Plan plan,
            in Range1 zClip)
        {
            // With an identity camera, the world-to-view matrix is just the perspective
            // projection, so its diagonal gives the field of view. The call also leaves zClip on
            // the context.
            Matrix44 pv4 = CalculateWorldToView(dc, plan, Matrix44.Identity, true, 0f, zClip);

            // M00 is 1/tan(fov/2) on that axis, so 2·atan(1/M00) gives the angle back.
            double fovNorm = Math.Atan(1 / pv4.M00) * 2;
            // The factor −2 turns a negative M11 into a positive angle; the narrower of the two
            // angles is used so that the sphere fits both ways.
            double fovPerp = Math.Atan(1 / pv4.M11) * -2;
            double fov = Math.Min(fovNorm, fovPerp);
            // At distance r/sin(fov/2) the sphere just touches the view cone: a 60 degree view
            // backs off r/sin 30° = 2r.
            var pullaway = worldRadius / Math.Sin(fov * 0.5);
            dc.ConsoleWriteLine("perspective fov x " + fovNorm.RadiansToDegrees() + ", y " + fovPerp.RadiansToDegrees() + " degrees");
            return pullaway;
        }

        /// <summary>
        /// Builds a look-at matrix that fits the chosen lists' bounds, plus the matching scaling
        /// for the requested projection.
        /// </summary>
        private void CalculateInitialUnzoomedCameraConfig(IDC dc, bool perspective, out Matrix44 targetW2C,
            out double scaling, ListConstraint whichLists, bool resetAngle = true)
        {
            WideVector3 quartering;
            WideVector3 upDownish;
            // A reset looks along (0, 1, 1) normalised with world Y up; otherwise the current
            // camera's look and up axes are kept, which needs a current camera.
            if (resetAngle)
            {
                quartering = new WideVector3(0, 1, 1).Normalized;
                upDownish = new WideVector3(0, 1, 0);
            }
            else
            {
                // The inverse's Z and Y axes are the camera's look and up directions in world
                // space.
                var curW2C = currentCamera.WorldToCamera;
                var cam2World = curW2C.Wide.Inverted;
                quartering = cam2World.ZDirection;
                upDownish = cam2World.YDirection;
            }
            var sceneWorld = GetSceneBoundsWorld(dc, whichLists);

            // Eye and scaling come from CalculateInitialUnzoomedCameraPos.
            CalculateInitialUnzoomedCameraPos(dc, sceneWorld, perspective, quartering, out WideVector3 eye, out WideVector3 target,
                out scaling);

            targetW2C = Matrix.LookAtLH(eye.Narrow, target.Narrow, upDownish.Narrow);
        }

        /// <summary>
        /// Stands the product on the picked face of another: it turns about its centre so that
        /// its up follows the face's normal, then moves along the normal so that its lowest point
        /// touches the face's plane at the picked point. False when the pick has no face.
        /// </summary>
        internal bool AlignProductWithPickPlane(IfcStub product, PickInfo pick)
        {
            // Stands the selection on the picked face: the product is rotated about its bounding
            // centre so that its up follows the face's normal, then moved along that normal until
            // its lowest vertex touches the face's plane. False when the pick has no normal.
            var normal = pick.WorldNormal.Wide;
            if (normal.LengthSquared == 0)
                return false;
            normal = normal.Normalized;
            var up = new WideVector3(0, 1, 0);
            // Rotating about up × normal by the angle between them takes up onto the normal. The
            // dot is clamped to [−1, 1] so rounding cannot give acos a NaN.
            var axis = up.Cross(normal);
            var angle = Math.Acos(Math.Max(-1, Math.Min(1, up.Dot(normal))));
            // When up and normal are parallel the axis vanishes: the same direction needs no turn,
            // the opposite one a half turn about X, which takes (0,1,0) to (0,−1,0).
            var turn = axis.LengthSquared < 1e-12 ? (up.Dot(normal) > 0 ? WideMatrix43.Identity : WideMatrix43.RotatedX(Math.PI)) : WideMatrix43.Rotated(angle, axis, true);
            // The rotation's sign convention is checked, not assumed: if the turned up misses the
            // normal (dot below 0.999), the opposite angle is used.
            if (turn.TransformNorm(up).Dot(normal) < 0.999)
                turn = WideMatrix43.Rotated(-angle, axis, true);

            var stubs = product.GetSelectionLump().OfType<IfcStub>().ToList();
            var centre = GetWorldBoundingSphere(PlanView.DDC.dc, stubs).Wide.Centre;
            // Moving to the centre, turning, and moving back rotates the whole selection lump
            // about its common centre.
            var change = WideMatrix43.Translated(-centre).Then(turn).Translate(centre);
            var lowest = double.MaxValue;
            foreach (var stub in stubs)
            {
                stub.ObjectToWorldTransform = stub.ObjectToWorldTransform.Wide.Then(change).Narrow;
                // Stubs without a mesh turn with the rest but do not count toward the lowest
                // point.
                if (stub.MeshPtr == IntPtr.Zero)
                    continue;
                IfcStub.GetMeshData(stub.MeshPtr, out _, out Vector3[] verts);
                var o2w = stub.ObjectToWorldTransform.Wide;
                // Each vertex's signed height above the plane through the picked point, measured
                // along the normal; lowest ends as the smallest.
                foreach (var v in verts)
                    lowest = Math.Min(lowest, (o2w.TransformCoord(v.Wide) - pick.WorldPos.Wide).Dot(normal));
            }
            // Moving every stub by −lowest along the normal brings the lowest vertex onto the
            // plane: a product sunk 0.3 below it rises 0.3. With no meshes, lowest stays at
            // MaxValue and nothing moves.
            if (lowest != double.MaxValue)
                foreach (var stub in stubs)
                    stub.ObjectToWorldTransform = stub.ObjectToWorldTransform.Wide.Translate(normal * -lowest).Narrow;
            PlanView.OnSelectionPlacementChanged();
            PlanView.RequestRepaint();
            return true;
        }

        /// <summary>
        /// A model brought in as a site object stands beside what is already shown and on its
        /// floor: its first product is placed as Plan.View.AutoPlaceProduct places one.
        /// </summary>
        internal void SetDefaultPlacementForSiteObjectModel(IfcQuickLoad root)
        {
            // Only the first IfcStub among the root's direct children is placed; a root without
            // one is left as it is.
            var product = root.Nodes.OfType<IfcStub>().FirstOrDefault();
            if (product != null)
                PlanView.AutoPlaceProduct(product, true);
        }

        /// <summary>
        /// Turns the camera to look square onto the picked face, keeping its distance from the
        /// picked point; with zoom it frames the product as ZoomAndFace does.
        /// </summary>
        /// <summary>
        /// Debug key E: a product holding a sub-product, both placed at the picked point, in a
        /// quick-load root of their own that is added to the plan.
        /// </summary>
        private void CreateTestHierarchicProduct(PickInfo pick)
        {
            // Both stubs are proxies with fresh IDs; the parent and child links are set in both
            // directions.
            var parent = new IfcStub(Guid.NewGuid()) { RepresentedClassID = ClassID.IfcBuildingElementProxy };
            var child = new IfcStub(Guid.NewGuid()) { RepresentedClassID = ClassID.IfcBuildingElementProxy };
            parent.AddNodes(child);
            child.Parent = parent;
            var root = new IfcQuickLoad();
            root.AddNodes(parent);
            parent.Parent = root;
            // Only the parent gets a placement, a translation to the picked point;
            // SetO2WHierarchic is called on the parent with the child already under it.
            parent.SetO2WHierarchic((Matrix44)Matrix.IdTranslate(pick.WorldPos.X, pick.WorldPos.Y, pick.WorldPos.Z));
            // The lookup is built after the nodes are attached, so it sees both products.
            root.BuildGuidLookup();
            Plan.AddNodes(root);
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// With zoom it hands over to ZoomAndFace. Without zoom it turns the camera square onto the
        /// picked face and keeps the eye's current distance from the picked point.
        /// </summary>
        private void SquareCameraWith(PickInfo pick, bool zoom)
        {
            if (zoom)
            {
                ZoomAndFace(pick);
                return;
            }
            if (!PickToFacingWorld(pick, out var worldLookDirection, out var worldUpDirection))
                return;
            var target = pick.WorldPos.Wide;
            // A camera 10 units from the picked point stays 10 units away, now along the face's
            // line of sight.
            var eye = target - worldLookDirection.Wide * (currentCamera.WorldPosWide - target).Length;
            currentCamera.WorldToCamera = Matrix.LookAtLH(eye.Narrow, target.Narrow, worldUpDirection);
            currentCamera.CacheStuff();
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Where a camera looking along the direction sees the whole sphere: perspective backs off
        /// until the view cone holds it; orthographic stands a diameter back, scaled so that the
        /// sphere fills the view's height.
        /// </summary>
        internal void CalculateInitialUnzoomedCameraPos(IDC dc, in WideSphere sceneWorld, bool perspective, in WideVector3 viewDirection,
            out WideVector3 eye, out WideVector3 target, out double scaling)
        {
            // The camera aims at the sphere's centre.
            target = sceneWorld.Centre;
            // An empty scene, radius 0 or less, is treated as a sphere of radius 1 so that the eye
            // does not sit on the target.
            var radius = sceneWorld.Radius > 0 ? sceneWorld.Radius : 1;
            // Perspective uses the pullback for the view cone; orthographic stands two radii back,
            // outside the sphere.
            var distance = perspective ? GetPerspectivePullbackForSphere(dc, radius, Plan, in clip) : radius * 2;
            eye = target - viewDirection.Normalized * distance;
            // Perspective keeps the current perspectiveScaling. Orthographic fits the diameter to
            // the height: 800 pixels over radius 20 gives 40.
            scaling = perspective ? perspectiveScaling : Plan.RenderSize.Height / radius;
        }

        /// <summary>
        /// Turns the camera to look along the direction, with the given up, and backs it off until
        /// the sphere fills the view.
        /// </summary>
        private void LookAtSphere(IDC dc, in Vector3 worldLookDirection, in Vector3 worldUpDirection, in Sphere sphere)
        {
            // Keeps the requested direction and refits only the distance and, for orthographic
            // views, the scaling.
            CalculateInitialUnzoomedCameraPos(dc, sphere.Wide, perspective, worldLookDirection.Wide, out WideVector3 eye, out WideVector3 target, out double scaling);
            currentCamera.WorldToCamera = Matrix.LookAtLH(eye.Narrow, target.Narrow, worldUpDirection);
            currentCamera.CacheStuff();
            // In perspective the scaling stays; only the distance frames the sphere.
            if (!perspective)
                Scaling = scaling;
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Levels the camera: it keeps its place and heading and gets world Y as its up again.
        /// </summary>
        private void UnrollCamera(IDC dc, IEnumerable<IfcStub> stubs)
        {
            // The dc and stubs arguments are not used; the current camera alone is levelled.
            var cameraToWorld = currentCamera.WorldToCameraWide.Inverted;
            var eye = cameraToWorld.Translation;
            var look = cameraToWorld.ZDirection;
            // Looking straight up or down has no heading to keep.
            if (Math.Abs(look.Normalized.Y) > 0.999)
                return;
            // Looking from the eye toward eye + look with world Y up keeps the place and heading
            // and removes the roll.
            currentCamera.WorldToCamera = Matrix.LookAtLH(eye.Narrow, (eye + look).Narrow, new Vector3(0, 1, 0));
            currentCamera.CacheStuff();
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Fits the near and far clip to the scene as the camera sees it, keeping the default
        /// range when the scene is empty or behind the camera.
        /// </summary>
        private void SetManagedZClip()
        {
            // Fits near and far to the scene's sphere as seen along the camera's depth.
            var sceneWorld = GetSceneBoundsWorld(PlanView.DDC.dc);
            // Depth of the scene's centre along the camera's Z.
            var depth = worldToCamera.Wide.TransformCoord(sceneWorld.Centre).Z;
            var far = depth + sceneWorld.Radius;
            if (sceneWorld.Radius <= 0 || far <= 0)
            {
                clip = DefaultClip;
                return;
            }
            // Near stays at least 1/10000 of far so depth precision holds. Centre at depth 50 with
            // radius 10 gives 40..60; a camera inside the sphere at depth 5 gives max(−5, 0.0015)
            // = 0.0015..15.
            clip = new Range1 { Min = (float)Math.Max(depth - sceneWorld.Radius, far * 1e-4), Max = (float)far };
        }

        /// <summary>
        /// The share of the target's texture that the view's pixels cover, across and down.
        /// </summary>
        private Vector2 GetBlitTextureScale(IDC dc, TextureWrapper target)
        {
            // The target's size comes from the context; a zero or unknown size falls back to (1,
            // 1).
            Vector2 texels = default;
            dc.GetTextureSize(target.ptr, ref texels);
            Size size = PlanView.RenderSize;
            // A 1000×500 view in a 1024×512 texture gives about (0.977, 0.977).
            return texels.X > 0 && texels.Y > 0 ? new Vector2(size.Width / texels.X, size.Height / texels.Y) : new Vector2(1, 1);
        }

        /// <summary>
        /// The ambient-shadow targets draw into this fraction of their area across and down.
        /// </summary>
        private void UseFractionOfAmbientRTs(float fraction)
        {
            // Both ambient targets get the same area, so the blur passes that swap between them
            // read and write matching regions: 0.25 keeps a quarter of each side.
            var dc = PlanView.DDC.dc;
            var area = new Vector2(fraction, fraction);
            dc.SetRenderTargetViewportArea(renderTargets.ambientEvenRT.ptr, area);
            dc.SetRenderTargetViewportArea(renderTargets.ambientOddRT.ptr, area);
        }

        /// <summary>
        /// One world plane through the eye's rays at each side of the pick-space polygon, facing
        /// into the volume the polygon sweeps.
        /// </summary>
        public Plane[] PickPolyToWorldPlanes(WideVector2[] corners)
        {
            // The planes face inward, so a point inside the swept volume has a non-negative signed
            // distance to all of them.
            var pickToWorld = new WideMatrix44(PickToWorld);
            WideVector3 near(in WideVector2 p) => pickToWorld.TransformCoord(new WideVector3(p.X, p.Y, 0));
            WideVector3 far(in WideVector2 p) => pickToWorld.TransformCoord(new WideVector3(p.X, p.Y, 1));
            // The average of the corners stands for the polygon's inside, which holds for convex
            // polygons such as the rectangle from PickAABBToWorldPlanes.
            var centre = new WideVector2(corners.Average(c => c.X), corners.Average(c => c.Y));
            var inside = (near(centre) + far(centre)) * 0.5;
            var planes = new Plane[corners.Length];
            for (int i = 0; i < corners.Length; i++)
            {
                // Corner i's near and far points and corner i+1's near point span the side plane
                // between those corners; the modulo wraps the last corner back to the first.
                var plane = new Plane(near(corners[i]), far(corners[i]), near(corners[(i + 1) % corners.Length]));
                // A plane whose inside point lies on its negative side is flipped.
                planes[i] = plane.SignedDistanceToPoint(inside) < 0 ? plane.Flipped : plane;
            }
            return planes;
        }

        /// <summary>
        /// One frame of the 3D view: the matrices of the camera (and zoom), then the display lists
        /// of every shown model, solids before transparents, each under its lens, the late things
        /// and the measurements.
        /// </summary>
        private void RenderInner(RenderContext context, ZoomDetails zoom)
        {
            // Reads the context that RenderContext carries; the steps below run in a fixed order
            // because each needs the state set before it.
            DDC ddc = context.DDC;
            IDC dc = ddc.dc;
            // Pick space is the frame's pixels: set before the pick matrices are derived from it.
            dc.SetViewToPickToView(Plan.RenderSize.Width, Plan.RenderSize.Height);
            CalculateRenderMatrices(ddc, zoom);
            EnsureDisplayListsBuilt(context);
            // Clearing restarts the ID numbering for this frame; every list drawn below registers
            // again through IncludeInDepthRenderedLists.
            depthRenderedLists.Clear();
            // The scene is drawn into the G-buffers, whose ID buffer answers picks.
            renderTargets.CreateRenderTargets(ddc, new Vector2(Plan.RenderSize.Width, Plan.RenderSize.Height), MRT, this);
            ddc.SetGBuffers(renderTargets.GBuffers, renderTargets.portalDS, true, true, 0, PlanView.StencilDefault);
            // Growth simulation is flagged only while a growth time is set.
            var renderFlags = BasicFlags | (GrowthSimulationTime != null ? RenderFlags.GrowthSimulation : 0);
            ApplyUserClipPlanes(dc);
            // All roots' solids are drawn before any transparents; late things follow each root's
            // solids.
            foreach (bool transparent in new[] { false, true })
                foreach (IIfcProductRoot root in Plan.CurrentClusterRenderRoots)
                {
                    var quickLoad = root as IfcQuickLoad;
                    DisplayList dList = transparent ? root.TransparentDisplayList : root.SolidDisplayList;
                    if (dList == null || (quickLoad != null && !quickLoad.Show))
                        continue;
                    // The lens is set on the list before its draw calls are rebuilt with the
                    // current world-to-pick.
                    Set3DLens(root, dc, dList);
                    Matrix44 worldToPick = WorldToPick;
                    // Draw calls are rebuilt every frame against the current world-to-pick matrix.
                    dc.RebuildDisplayListDrawCalls(dList.ptr, ref worldToPick, false);
                    dc.RenderDisplayList(dList.ptr, safeFillColour, renderFlags, dList.State, IncludeInDepthRenderedLists(dList));
                    // Late things go into the Tool3D list under a transform built from that root's
                    // quick-load.
                    if (!transparent)
                        RenderLateThings(dList, context, quickLoad);
                }
            // The measurement lists are refilled each frame, then drawn.
            PlaceMeasurements(context, ddc);
            RenderMeasurements(context, dc, renderFlags);
            // The clipping planes' solid caps, as the shadow pass draws them.
            if (ShowSceneAsClippedByUserPlanes)
                VisualiseUserClipPlaneCaps(context, renderFlags);
        }

        public ICamera Camera
        {
            get => currentCamera;

            set
            {
                currentCamera = value;
            }
        }

        /// <summary>
        /// Moves the eye on a path of radius 400 about the origin, driven by the plan's scene tick
        /// halved; the vertical part runs at 0.37 of the horizontal rate, and up is −Y.
        /// </summary>
        private Matrix44 SceneCameraAuto()
        {
            double t = Plan.DSceneTick / 2d;
            float radius = 400f;
            Vector3 eye = new Vector3((float)Math.Sin(t) * radius, (float)Math.Cos(t * 0.37f) * radius, (float)Math.Cos(t) * radius);
            Vector3 target = new Vector3(0, 0, 0);
            Vector3 up = new Vector3(0, -1, 0);
            return Matrix.LookAtLH(eye, target, up);
        }

        public void ZoomAndFace(PickInfo pick)
        {
            if (!PickToFacingWorld(pick, out var worldLookDirection, out var worldUpDirection))
                return;

            var dc = PlanView.DDC.dc;

            Sphere bigsphere = default;
            // WorldBoundsFor returns the picked primitive's world sphere radius and writes its
            // centre; a radius of 0 leaves the camera unchanged.
            bigsphere.Radius = dc.WorldBoundsFor(pick.DisplayListPtr, (uint)pick.Primitive, ref bigsphere.Centre);
            if (bigsphere.Radius > 0)
                LookAtSphere(dc, worldLookDirection, worldUpDirection, bigsphere);
        }

        /// <summary>
        /// Combines the world spheres of the stubs that have meshes; the result has radius 0 when
        /// none do, which callers test before use.
        /// </summary>
        public Sphere GetWorldBoundingSphere(IDC dc, IEnumerable<IfcStub> stubs)
        {
            Sphere bigsphere = default;

            // first turns true at the first mesh sphere, which then starts the combined sphere.
            bool first = false;
            foreach (var stub in stubs)
            {
                if (stub.MeshPtr == IntPtr.Zero) continue;

                Vector3 centre = default;
                float radius = 0;
                dc.GetMeshSphere(stub.MeshPtr, ref centre, ref radius);
                Matrix.Decompose(stub.ObjectToWorldTransform, out Vector3 scalePrime, out Vector4 rotationPrime,
                    out Vector3 translationPrime);

                // Scaling the mesh radius by the largest axis scale keeps the sphere enclosing
                // even under uneven scaling: radius 2 with scale (1, 3, 1) gives 6.
                Sphere littlesphere = new Sphere
                {
                    Centre = stub.ObjectToWorldTransform.TransformCoord(centre),
                    Radius = radius * scalePrime.Max3
                };

                if (!first)
                {
                    bigsphere = littlesphere;
                    first = true;
                }
                else
                {
                    bigsphere = littlesphere.Combine(bigsphere);
                }
            }

            return bigsphere;
        }

        /// <summary>
        /// Keeps the camera's current look and up directions and refits to the stubs, then
        /// optionally removes roll.
        /// </summary>
        public void ZoomAndFace(bool unroll, IEnumerable<IfcStub> stubs)
        {
            var m = worldToCamera.Inverted;
            var worldLookDirection = m.ZDirection;
            var worldUpDirection = m.YDirection;

            var dc = PlanView.DDC.dc;
            var bigsphere = GetWorldBoundingSphere(dc, stubs);
            if (bigsphere.Radius > 0)
                LookAtSphere(dc, worldLookDirection, worldUpDirection, bigsphere);

            if (unroll)
                UnrollCamera(dc, stubs);
        }

        /// <summary>
        /// Picks the framing from what is given: no pick keeps the current direction, no stubs
        /// frames the picked primitive, and both face the picked face while framing the stubs.
        /// </summary>
        public void ZoomAndFace(PickInfo pick, bool unroll, IEnumerable<IfcStub> stubs)
        {
            if (pick == null)
            {
                ZoomAndFace(unroll, stubs);
                return;
            }

            if (stubs == null)
            {
                ZoomAndFace(pick);
                return;
            }
            if (!PickToFacingWorld(pick, out var worldLookDirection, out var worldUpDirection)) return;

            var dc = PlanView.DDC.dc;
            var bigsphere = GetWorldBoundingSphere(dc, stubs);
            if (bigsphere.Radius > 0)
                LookAtSphere(dc, worldLookDirection, worldUpDirection, bigsphere);

            if (unroll)
                UnrollCamera(dc, stubs);
        }

        /// <summary>
        /// PlanView reports the angles in degrees; they are converted to radians for the overload
        /// below.
        /// </summary>
        public void PolyLineToGoodWorldToCamera(IEnumerable<WideVector3> polyLine)
        {
            PlanView.GetCameraAngles(out float roll, out float pitch, out float yaw);
            var viewAngleRad = new WideVector3 { Pitch = pitch.DegreesToRadians(), Yaw = yaw.DegreesToRadians(), Roll = roll.DegreesToRadians() };
            PolyLineToGoodWorldToCamera(polyLine, viewAngleRad);
        }
        public void PolyLineToGoodWorldToCamera(IEnumerable<WideVector3> polyLine, WideVector3 viewAngleRadians)
        {
            // An empty polyline throws rather than give a camera with nothing to frame.
            if (!polyLine.Any()) throw new ArgumentException("The polyline is empty.", nameof(polyLine));
            WideVector3 worldOrigin = default;
            // The frustum starts at the origin with the given angles. The local array named
            // userClips below holds its six planes, not the portal's clip planes.
            var f = new Frustum(Plan, worldOrigin, viewAngleRadians, perspective, 1, DefaultClip);
            Camera.WorldToCameraWide = WideMatrix43.WorldToCameraFor(in worldOrigin, in viewAngleRadians);
            // Indices 0–3 are the side planes paired below, and 4 is the one offset by the near
            // clip.
            var userClips = f.WorldPlanes.ToArray();
            bool first = true;
            foreach (var w in polyLine)
            {
                // The first point shifts every plane by its signed distance, bringing all six
                // planes onto that point.
                if (first)
                {
                    for (int j = 0; j < 6; j++)
                    {
                        var dist = userClips[j].SignedDistanceToPoint(w);
                        userClips[j].d -= dist;
                    }
                    first = false;
                }
                else
                {
                    // A later point moves a plane only when it lies on that plane's positive side,
                    // so each plane ends on the extreme point in its direction.
                    for (int j = 0; j < 6; j++)
                    {
                        var dist = userClips[j].SignedDistanceToPoint(w);
                        if (dist > 0)
                            userClips[j].d -= dist;
                    }
                }
            }
            // Plane 4 is moved by the near clip distance.
            userClips[4].d -= NearClip;
            // The intersection lines of planes 0 with 2 and of 1 with 3, and their crossings with
            // the moved plane 4, give two points whose midpoint is snap.
            var pedd = Plane.PlaneIntersectPlane(in userClips[0], in userClips[2]).Value;
            var ped = userClips[4].ParametricLineIntersect(pedd).Value;
            var ped2 = pedd.Lerp(ped);
            var pedu = Plane.PlaneIntersectPlane(in userClips[1], in userClips[3]).Value;
            var pedl = userClips[4].ParametricLineIntersect(pedu).Value;
            var pedu2 = pedu.Lerp(pedl);
            // snap is the point halfway between ped2 and pedu2.
            var snap = ped2.Lerp(pedu2, 0.5);

            // The ratio of the two measured spans is compared with the view's height-to-width
            // ratio to choose which pair of side planes' intersection line the camera sits on;
            // snap is projected onto it.
            if (perspective)
            {
                var str = Plane.PlaneIntersectPlane(in userClips[1], in userClips[2]).Value;
                var pep = userClips[4].ParametricLineIntersect(str).Value;
                var pep2 = str.Lerp(pep);
                var ew = pep2.Distance(pedu2) / ped2.Distance(pep2);
                var asp = (double)PlanView.ActiveSize.Height / PlanView.ActiveSize.Width;

                var copePlanes = ew < asp ? Plane.PlaneIntersectPlane(in userClips[0], in userClips[1])
                    : Plane.PlaneIntersectPlane(in userClips[2], in userClips[3]);
                Camera.WorldPosWide = snap.ProjectOnto(copePlanes.Value);
            }
            else
            {
                // Orthographic views put the eye at snap itself and fit the scaling instead.
                Camera.WorldPosWide = snap;

                // Planes 0 and 1 span the width and planes 2 and 3 the height; each span is at
                // least 0.5, so a single point still gives a finite scaling.
                var hs = Math.Abs(userClips[0].d + userClips[1].d);
                var vs = Math.Abs(userClips[2].d + userClips[3].d);
                hs = Math.Max(hs, 0.5);
                vs = Math.Max(vs, 0.50);
                var xs = hs / PlanView.ActiveSize.Width;
                var ys = vs / PlanView.ActiveSize.Height;
                // The larger span per pixel decides: 10 over 1000 pixels is 0.01 and 4 over 500 is
                // 0.008, so the scaling is 2/0.01 = 200.
                Scaling = 2d / Math.Max(xs, ys);
                (orthoCamera as GeneralCamera)?.BackOutOfVisibleModel(PlanView.DDC.dc, false);
            }
            PlanView.RequestRepaint();
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            // Without a plan the help cursor is returned.
            if (Plan == null)
                return Cursors.Help;

            CameraBindings bindings = PlanView.CameraBindings;
            string summary = chord.Summary;
            // An empty chord skips straight to selecting this node when it is the one picked.
            if (summary.Length > 0)
            {
                object waitResult = null;
                // A waiting handler gets the click first: a Tool it returns is used as is, and any
                // answer other than AllowCameraWork ends the handling here.
                if (WaitingForClick != null)
                {
                    WaitForClickEventArgs args = new WaitForClickEventArgs { Chord = chord };
                    WaitingForClick(pick, args);
                    waitResult = args.Return_Tool_AllowCameraWork_or_Null;
                    if (waitResult is Tool tool)
                        return tool;
                    if (!(waitResult is AllowCameraWork))
                        return base.OnMouse(pick, chord);
                }

                // A complete chord is a finished click; an incomplete one is a drag in progress
                // that starts a tool or camera.
                if (chord.Complete)
                {
                    // A click on the background with no drag, when selection may change and
                    // Control is up, selects the document and clears everything else.
                    if (summary == "ll" && pick.Node is ViewPort3D && !chord.DragDistanceReached()
                        && PlanView.SelectionChangesAllowed && !Tool.ControlPressed)
                    {
                        Document document = GetAncestral<Document>();
                        if (AppRootForm.SelectTheseDeselectingOthersGeneral(null, new INode[] { document }, null, new INode[0]) > 0)
                            PlanView.AnnounceSelectionChange(null);
                    }

                    if (summary == CameraBindings.DebugTrill)
                    {
                        PlanView.DebugKeysEnabled = true;
                        PlanView.DebugText = true;
                        return base.OnMouse(pick, chord);
                    }

                    // Keys held during the click choose debug actions: Z squares the camera, T
                    // zooms and faces, E adds a test product, and Y frames the selection.
                    if (Win32.Pressed(Keys.Z))
                    {
                        SquareCameraWith(pick, false);
                        return base.OnMouse(pick, chord);
                    }

                    if (Win32.Pressed(Keys.T))
                    {
                        ZoomAndFace(pick);
                        return base.OnMouse(pick, chord);
                    }

                    if (Win32.Pressed(Keys.E))
                    {
                        CreateTestHierarchicProduct(pick);
                        return base.OnMouse(pick, chord);
                    }

                    if (Win32.Pressed(Keys.Y))
                    {
                        ZoomAndFace(null, false, PlanView.GetSelectedVisibleNodes().Cast<IfcStub>());
                        return base.OnMouse(pick, chord);
                    }
                }
                else
                {
                    // The first binding that fits the projection and chord, or null.
                    CameraMode mode = bindings.MatchRelevantModes(perspective, summary).FirstOrDefault();
                    // When the handler allowed camera work, the tool choices are skipped and only
                    // a camera can start.
                    if (!(waitResult is AllowCameraWork))
                    {
                        if (mode == bindings.rubberBand && PlanView.SelectionChangesAllowed)
                            return new RubberBandTool();

                        // Model alignment applies to the quick-load roots that hold selected
                        // visible stubs; with none, the product and camera checks follow.
                        AlignCameraDOF modelDof =
                            mode == bindings.alignModelHorizontal ? AlignCameraDOF.FloorPlaneVariableSpeed
                            : mode == bindings.alignModelYaw ? AlignCameraDOF.Yaw
                            : mode == bindings.alignModelVertical ? AlignCameraDOF.ElevationVariableSpeed
                            : mode == bindings.alignModelHorizontalGrippy ? AlignCameraDOF.FloorPlaneGrip
                            : mode == bindings.alignModelVerticalGrippy ? AlignCameraDOF.ElevationGrip
                            : AlignCameraDOF.None;

                        if (modelDof != AlignCameraDOF.None)
                        {
                            IEnumerable<IfcQuickLoad> roots = PlanView.ProductRootsWithSelectedVisibleStubs();
                            if (roots.Any())
                                return new AlignModelCamera(modelDof, roots);
                        }

                        // The product tools work on the selected products plus their sub-trees.
                        AlignCameraDOF productDof =
                            mode == bindings.alignProductYaw ? AlignCameraDOF.Yaw
                            : mode == bindings.alignProductCamPlane ? AlignCameraDOF.CameraPlane
                            : mode == bindings.alignProductHorizontalGrippy ? AlignCameraDOF.FloorPlaneGrip
                            : mode == bindings.alignProductVerticalGrippy ? AlignCameraDOF.ElevationGrip
                            : AlignCameraDOF.None;

                        if (productDof != AlignCameraDOF.None)
                        {
                            HashSet<IfcStub> products = ProductGuidExtensions.AddSubTrees(
                                ProductGuidExtensions.GuidsToProductsMeshInsensitive(
                                    PlanView.GetAllProducts(node => node.IsSelected), PlanView, null).Cast<IfcStub>());
                            if (products.Any())
                                return new MoveProductTool(productDof, products, PlanView, PlanView.ProductSnapToGround);
                        }
                        else
                        {
                            HashSet<IfcStub> products = ProductGuidExtensions.AddSubTrees(
                                ProductGuidExtensions.GuidsToProductsMeshInsensitive(
                                    PlanView.GetAllProducts(node => node.IsSelected), PlanView, null).Cast<IfcStub>());
                            if (mode == bindings.alignProductGround)
                                return new AlignProductWithGroundTool(products);
                        }
                    }

                    // Falls back to a camera move for the mode, then to the base handling.
                    ICamera camera = NewCamera(mode, chord.Summary);
                    if (camera != null)
                        return camera;
                    return base.OnMouse(pick, chord);
                }
            }

            // Reached for an empty chord, or a complete one with no action; only a pick on this
            // portal selects it in its parent.
            if (pick.Node != this)
                return null;

            Parent.Select(new INode[] { this });
            return null;
        }

        /// <summary>
        /// Returns null when the mode has no camera for the current projection.
        /// </summary>
        public ICamera NewCamera(CameraMode match, string summary)
        {
            CameraBindings bindings = PlanView.CameraBindings;
            if (perspective)
            {
                // Fly and mouse-look cameras get "m" as the move keys and "r" as the rotate keys.
                string moveKeys = "m";
                string rotateKeys = "r";
                if (match == bindings.perspectiveFly)
                    return new FlyCamera(summary, moveKeys, rotateKeys);
                if (match == bindings.perspectiveTurnFixed)
                    return new MouseLookCamera(summary, moveKeys, rotateKeys, true);
                if (match == bindings.perspectiveTurnFree)
                    return new MouseLookCamera(summary, moveKeys, rotateKeys, false);
                // Perspective orbit, like orthographic scaling, needs the current camera to be a
                // GeneralCamera.
                if (match == bindings.perspectiveOrbit && Camera is GeneralCamera)
                    return new OrbitCamera(perspective, summary);
                if (match == bindings.perspectiveSlideHorizontal)
                    return new SlideCamera(perspective, summary, false);
                if (match == bindings.perspectiveSlideVertical)
                    return new SlideCamera(perspective, summary, true);
            }
            else
            {
                if (match == bindings.orthoOrbit)
                    return new OrbitCamera(perspective, summary);
                if (match == bindings.orthoScale && Camera is GeneralCamera)
                    return new ScaleCamera();
                if (match == bindings.orthoSlide)
                    return new SlideCamera(perspective, summary, true);
            }
            return null;
        }

        /// <summary>
        /// Adds a world wireframe for the stub to its root, registered under the stub's GlobalId.
        /// </summary>
        private void AddWireframe(IfcStub stub, bool sanitize, bool showInternalEdges)
        {
            IIfcProductRoot root = stub.ProductsRoot;
            WorldWireframe wireframe = new WorldWireframe(Ddc, stub, sanitize, showInternalEdges, false);
            Guid id = stub.GlobalId;
            root.Add(in id, wireframe);
            root.AsNode.AddNodes(new Node[] { wireframe });
            // Marking the root unbuilt makes EnsureDisplayListsBuilt rebuild its lists on the next
            // frame, so the wireframe gets drawn.
            root.Built = false;
        }

        /// <summary>
        /// Identifies the node under the pick from the ID buffer and, for a stub, finds the exact
        /// surface point and normal by casting planes into its mesh. The result also sets the
        /// trackball pivot.
        /// </summary>
        public Node PickFromGBuffer(PickInfo pick)
        {
            // Without G-buffers, no frame has been drawn to read from.
            if (renderTargets.GBuffers == null)
                return null;

            pick.WorldPos = default;
            pick.WorldNormal = default;
            DDC ddc = PlanView.DDC;
            // With order-independent transparency the transparent lists are first written into the
            // ID and depth buffers so they can be picked.
            if (OrderIndependentTransparency)
                RenderTransparencyDepthAndIDValues(ddc, ddc.dc, true);

            pick.Node = IdentifyNodeAtGBufferPixel(ddc, ref pick);
            // The pivot is parked far away until a surface is found; GetCompensation treats such a
            // pivot as absent.
            PlanView.TrackballPivotWorld = new WideVector3(9e9, 9e9, 9e9);

            IfcStub stub = pick.Node as IfcStub;
            // Anything other than a stub, including this portal itself, is returned without a
            // surface point.
            if (stub == null)
                return pick.Node;

            IfcQuickLoad quickLoad = stub.ProductsRoot as IfcQuickLoad;
            // A stub whose products root is not an IfcQuickLoad gives null.
            if (quickLoad == null)
                return null;

            // Planes are carried into the root's simulated additional model space, the space the
            // stub's mesh is cast in.
            WideMatrix43 sam2w = quickLoad.SimulatedAdditionalModelToWorld;
            WideMatrix43 w2sam = sam2w.Inverted;
            double dilation = 1e-6;

            // Clip planes take part only while clipping is shown; degenerate ones are dropped, and
            // each is pushed out by 1e-6 so a surface lying on a plane still counts.
            Plane[] userPlanes = new Plane[0];
            if (ShowSceneAsClippedByUserPlanes)
            {
                userPlanes = WorldUserClipPlanes?
                    .Where(p => !p.Degenerate)
                    .Select(p => p.Transform(w2sam, false, sam2w))
                    .Select(p => new Plane(p.Normal, p.d + dilation, false))
                    .ToArray();
            }

            // The camera's plunger plane, also pushed out by 1e-6, bounds the cast in depth and
            // goes last in the plane array.
            Plane plungerWorld = Camera.PlungerPlaneWorld;
            plungerWorld = new Plane(plungerWorld.Normal, plungerWorld.d + dilation, false);

            bool castIntoStub(Plane[] clips)
            {
                // The pick square grows 0.5, 1, 2, then 4 pixels wide until the cast hits, so thin
                // parts under the cursor can still be found.
                for (double fatness = 0.5; fatness <= 4; fatness *= 2)
                {
                    WideVector2 pickPos = pick.PickPos.Wide;
                    Plane[] pickPlanes = PickToWorldPlanes(in pickPos, fatness)
                        .Concat(new[] { plungerWorld })
                        .Select(p => p.Transform(w2sam, false, sam2w))
                        .ToArray();

                    // A positive result is a hit; the object-space point and normal are turned
                    // into world ones, and the pivot moves to the point.
                    if (stub.CastWorldPlanes(clips, pickPlanes, pickPlanes.Last(), GrowthSimulationTime,
                        out Vector3 objPos, out Vector3 objNormal) > 0)
                    {
                        pick.WorldPos = stub.Obj2World.TransformCoord(objPos);
                        pick.WorldNormal = stub.Obj2World.TransformNorm(objNormal).Normalized;
                        Dc.ConsoleWriteLine($"cast result: pick worldpos {pick.WorldPos}");
                        PlanView.TrackballPivotWorld = pick.WorldPos.Wide;
                        return true;
                    }
                }
                return false;
            }

            // When no size hits, the pivot gets a second far-off value and the pick yields null.
            if (!castIntoStub(userPlanes))
            {
                PlanView.TrackballPivotWorld = new WideVector3(9e9, 9e9, 9.1e9);
                return null;
            }

            return stub;
        }

        /// <summary>
        /// Empties the render roots, deletes the display lists and render targets, and drops the
        /// cameras, so the next Render rebuilds them all.
        /// </summary>
        internal void Clear()
        {
            Plan.AllRenderRoots = new IIfcProductRoot[0];
            ClearDisplayLists();
            renderTargets.ForgetRenderTargets(false);
            ForgetCameras();
        }

        /// <summary>
        /// The measurement lists and the debug lists are deleted here.
        /// </summary>
        internal void ClearDisplayLists()
        {
            depthRenderedLists.Clear();
            DDC ddc = Plan.PlanView.DDC;
            ddc.DeleteDisplayList(ref measurementDisplayList);
            ddc.DeleteDisplayList(ref clippedMeasurementDisplayList);
            Plan.PlanView.DeleteDebugDisplayLists();
            foreach (RootedDisplayList rooted in MainDisplayLists(0))
            {
                ddc.DelistDisplayList(rooted.DisplayList);
            }
        }

        internal void ForgetRenderTargets(bool ambientOnly)
        {
            if (renderTargets != null)
                renderTargets.ForgetRenderTargets(ambientOnly);
        }

        /// <summary>
        /// Picks whichever of the two kept cameras matches the projection the view now wants; each
        /// keeps its own pose.
        /// </summary>
        public void PerspectiveChanged(object sender, EventArgs e)
        {
            var rcp = sender as Plan.View;
            currentCamera = rcp.PerspectiveWanted ? perspectiveCamera : orthoCamera;
        }

        [ApexResource(5)]
        [System.ComponentModel.TypeConverter(typeof(YesNoConverter))]
        public bool Perspective
        {
            get => perspective;
            set
            {
                // Writing goes through PlanView.PerspectiveWanted; without a PlanView nothing
                // changes, and reading falls back to true.
                Plan.View portal = PlanView;
                if (portal != null && portal.PerspectiveWanted != value)
                {
                    portal.PerspectiveWanted = value;
                }
            }
        }

        /// <summary>
        /// With no PlanView, perspective is assumed.
        /// </summary>
        public bool perspective => PlanView?.PerspectiveWanted ?? true;

        public double Scaling
        {
            get
            {
                double scaling = 0;
                // The getter reads inside RunAccessingDC because the orthographic path asks the
                // context whether video is being recorded.
                Plan.View.RunAccessingDC(() => scaling = GetScaling(perspective), true);
                return scaling;
            }
            // Perspective stores its own scaling; orthographic views write the user's orthographic
            // scaling in the view state.
            set
            {
                if (perspective)
                    perspectiveScaling = value;
                else
                    PlanView.orthoState.userOrthoScaling = value;
            }
        }

        /// <summary>
        /// Perspective returns perspectiveScaling. Orthographic returns the combined scaling,
        /// except that while video content is provided or recorded only the user's scaling is used.
        /// </summary>
        public double GetScaling(bool perspective)
        {
            if (perspective)
                return perspectiveScaling;

            var pv = PlanView;
            if (!pv.providingVideoContent && !pv.DDC.dc.RecordingVideo())
                return pv.orthoState.CombinedOrthoScaling;

            return pv.orthoState.userOrthoScaling;
        }

        double perspectiveScaling = 1;

        [ApexResource(270)]
        public Node Target
        {
            get => target;
            set
            {
                // Transact records the change under resource ID 270 and invalidates properties and
                // rendering; the world is rebuilt afterwards.
                Transact(ref target, value, this, 270, Inval.Properties | Inval.Render);
                RebuildWorld = true;
            }
        }
        [DontSerializeTest]
        bool oit;

        [DontSerializeTest]
        Node target;

        [ApexResource(7)]
        [System.ComponentModel.TypeConverter(typeof(YesNoConverter))]
        public bool DotsGrid
        {
            get => gridAsDots;
            set
            {
                // The grid and axes setters raise RebuildWorld only for a real change, and then
                // record the value through Transact.
                if (value != gridAsDots)
                    RebuildWorld = true;
                Transact(ref gridAsDots, value, this, 7, Inval.Properties | Inval.Render);
            }
        }

        [ApexResource(9)]
        [System.ComponentModel.TypeConverter(typeof(LengthConverter))]
        public float GridGranularity
        {
            get => gridGranularity;
            set
            {
                if (value != gridGranularity)
                    RebuildWorld = true;
                Transact(ref gridGranularity, value, this, 9, Inval.Properties | Inval.Render);
            }
        }

        [ApexResource(10)]
        public float GridWeight
        {
            get => gridWeight;
            set
            {
                if (value != gridWeight)
                    RebuildWorld = true;
                Transact(ref gridWeight, value, this, 10, Inval.Properties | Inval.Render);
            }
        }

        [ApexResource(12)]
        [System.ComponentModel.TypeConverter(typeof(YesNoConverter))]
        public bool ShowAxes
        {
            get => showAxes;
            set
            {
                if (value != showAxes)
                    RebuildWorld = true;
                Transact(ref showAxes, value, this, 12, Inval.Properties | Inval.Render);
            }
        }

        /// <summary>
        /// The grid shows only when both its weight and its spacing are positive.
        /// </summary>
        public bool GridVisible => gridWeight > 0 && gridGranularity > 0;

        [ApexResource(159)]
        public bool ShowBackFaces
        {
            get => showBackFaces;
            set
            {
                if (showBackFaces != value)
                {
                    showBackFaces = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        public bool rebuild = true;

        [DontSerializeTest]
        private float activeTransparencyAlpha = 0.5f;
        private bool showBackFaces = true;

        /// <summary>
        /// True for every mode but Normal, the sketch modes included.
        /// </summary>
        public bool EdgeDetectingMode => PlanView.RenderMode != RenderMode.Normal;

        public bool Sketching => PlanView.RenderMode == RenderMode.Sketch ||
            PlanView.RenderMode == RenderMode.RoughSketch;

        /// <summary>
        /// Asks for a repaint only when the flag changes.
        /// </summary>
        public bool RebuildWorld
        {
            get => rebuild;
            set
            {
                if (rebuild != value)
                {
                    rebuild = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        [ApexResource(177)]
        public float? GrowthSimulationTime
        {
            get => tGrowth;
            set
            {
                // An unchanged value does nothing. A non-null time goes to the context; null
                // switches off the GrowthSimulation flag in the passes but leaves the context's
                // last time in place.
                if (tGrowth == value) return;
                var pv = PlanView;
                tGrowth = value;
                if (value != null) pv.DDC.dc.SetGrowthTime((float)value);
                pv.RequestRepaint();
            }
        }
        private float? tGrowth;

        /// <summary>
        /// Clamps the sample count to what the context supports; a change drops every render
        /// target, and RenderInner recreates them with the new count.
        /// </summary>
        internal void SetMultisampling(int times, IDC dc)
        {
            if (dc == null) return;
            times = Math.Min(times, dc.MaxSamples);
            if (dc.Samples != times)
            {
                dc.Samples = times;
                // The targets were made with the old sample count, so they cannot be reused.
                renderTargets.ForgetRenderTargets(false);
                PlanView.RequestRepaint();
            }
        }

        /// <summary>
        /// Backdoor to access a persistent field on the Plan.
        /// </summary>
        [ApexResource(-6000), System.ComponentModel.TypeConverter(typeof(YesNoConverter))]
        public bool RebuildEachFrame
        {
            // Stored on the ancestor Plan, not on this portal; Transact records the change under
            // resource ID −6000.
            get => GetAncestral<Plan>().rebuildWorldEachFrame;
            set => Transact(ref GetAncestral<Plan>().rebuildWorldEachFrame, value, this, -6000, Inval.Properties | Inval.Render);
        }

        /// <summary>
        /// 254.5/255 is the point at which alpha rounds to a full 255 in a byte; the default 0.5 is
        /// below it. Transparency is also off while rendering for picking.
        /// </summary>
        public bool NeedTransparency => activeTransparencyAlpha < 254.5f / 255 && Plan != null && !Plan.RenderingForPicking;

        [ApexResource(6010)]
        [System.ComponentModel.TypeConverter(typeof(System.ComponentModel.BooleanConverter))]
        public bool OrderIndependentTransparency
        {
            get => oit;
            set
            {
                if (oit != value)
                {
                    oit = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        /// <summary>
        /// True selects the five-slot G-buffer layout in CreateRenderTargets.
        /// </summary>
        [DontSerializeTest]
        bool MRT = true;

        /// <summary>
        /// White with alpha 0.
        /// </summary>
        private uint safeFillColour = ColourExtensions.ARGB(Color.White, 0);


        /// <summary>
        /// Reads a single pixel and fills the pick with the node, display list and primitive found
        /// there; on background or off-image pixels the node is this portal.
        /// </summary>
        internal Node IdentifyNodeAtGBufferPixel(DDC ddc, ref PickInfo pickInfo)
        {
            Point pt = new Point((int)pickInfo.PickPos.X, (int)pickInfo.PickPos.Y);
            pickInfo.Node = null;
            // A one-point kernel: only the exact pixel is read.
            List<Point> kernel = new List<Point> { pt };
            List<Node> nodesFound = new List<Node>();
            List<uint> iRecFound = new List<uint>();
            List<DisplayList> dListFound = new List<DisplayList>();

            IdentifyNodesAtGBufferPixels(ddc, kernel, nodesFound, iRecFound, dListFound);

            pickInfo.DisplayListPtr = dListFound.FirstOrDefault()?.PipeInto.ptr ?? IntPtr.Zero;
            // Background stores uint.MaxValue, which casts to −1, and an off-image pixel leaves
            // the list empty, so both give −1.
            pickInfo.Primitive = iRecFound.Any() ? (int)iRecFound[0] : -1;
            Node node = nodesFound.FirstOrDefault();
            // IsBatched is true only when a real node was found.
            pickInfo.Node = node ?? this;
            pickInfo.IsBatched = node != null;
            pickInfo.Portal = this;

            Node target = pickInfo.Node;
            return target;
        }

        /// <summary>
        /// Maps the unit square to the render size in pixels, so (1, 1) becomes (1280, 720) on a
        /// 1280×720 view.
        /// </summary>
        Matrix44 GetPortalRectTransform()
        {
            // scale the texture coordinates from zero to one to pixel measures of the portal
            Size portalSize = PlanView.RenderSize;
            Vector2 v = portalSize;
            return Matrix.IdScale(v);
        }

        /// <summary>
        /// Single-sampled buffers get the share of the texture the view covers; multisampled ones
        /// get the render size in pixels.
        /// </summary>
        Vector2 TheTextureTransform(IDC dc, GBuffer eGBuffer)
        {
            if (dc.Samples == 1)
                return GetBlitTextureScale(dc, renderTargets.GBuffers[(int)eGBuffer]);

            return Plan.RenderSize;
        }

        /// <summary>
        /// Widens the portal's rectangle by half the line width on each side and includes its
        /// corners, transformed by m, in the box.
        /// </summary>
        protected void GetBox(Matrix m, ref Range3 box)
        {
            float halfWidth = lineWidth * 0.5f;
            Vector2 corner = new Vector2(-halfWidth, -halfWidth);
            box.Include(m, (Vector3)corner);
            corner = new Vector2(size.X + halfWidth, -halfWidth);
            box.Include(m, (Vector3)corner);
            corner = new Vector2(size.X + halfWidth, size.Y + halfWidth);
            box.Include(m, (Vector3)corner);
            corner = new Vector2(-halfWidth, size.Y + halfWidth);
            box.Include(m, (Vector3)corner);
        }

        /// <summary>
        /// Returns provenance for kernel pixels with a non-zero ID, optionally only those from one
        /// display list; null without G-buffers.
        /// </summary>
        internal List<PixelProvenance> CollectIDsForDisplayListAtGBufferPixels(DDC ddc, List<Point> pickPosList,
            DisplayList filterOnDList = null)
        {
            if (renderTargets.GBuffers == null) return null;
            List<PixelProvenance> pixels = new List<PixelProvenance>(pickPosList.Count);
            // The handler runs only while CopyGBufferData raises Pixels, since it is removed right
            // after; the list stays empty otherwise.
            Plan.View.PixelsEventHandler onPixels = (sender, args) =>
            {
                foreach (var pt in pickPosList)
                {
                    if (pt.X < 0 || pt.Y < 0 || pt.X >= args.Width || pt.Y >= args.Height)
                        continue;

                    // Rows are PitchInBytes apart, so a row has PitchInBytes/4 ints; pixel (x, y)
                    // is at x + y × pitch.
                    int pitchSize = (int)(args.PitchInBytes / 4);
                    int index = pt.X + pt.Y * pitchSize;

                    uint macroID = (uint)System.Runtime.InteropServices.Marshal.ReadInt32(args.Pixels, index * 4);
                    if (macroID == 0)
                        continue;

                    // The top byte holds the list's number from IncludeInDepthRenderedLists,
                    // counted from 1, and the low 24 bits the mesh: 0x02000007 is the second list,
                    // mesh 7.
                    uint dListIndex = (macroID >> 24) - 1;
                    uint polylistIndex = macroID & 0xFFFFFF;
                    DisplayList dList = depthRenderedLists[(int)dListIndex];
                    // Filters by reference equality to the given list.
                    if (filterOnDList == null || ReferenceEquals(dList, filterOnDList))
                    {
                        Node node = dList.PipeInto.GetNodeFromMeshIndex(polylistIndex);
                        pixels.Add(new PixelProvenance
                        {
                            pickPos = pt,
                            dList = filterOnDList,
                            node = node,
                            primitive = polylistIndex
                        });
                    }
                }
            };

            // Subscribed only around the copy so that no other Pixels event reaches this handler.
            PlanView.Pixels += onPixels;
            CopyGBufferData(ddc, GBuffer.NormalsDepthID, GBuffer.ID, mrt_ResolveID, "IDExtraction");
            PlanView.Pixels -= onPixels;
            return pixels;
        }

        /// <summary>
        /// Reads the IDs under each kernel point. Off-image points add nothing; background adds
        /// null, uint.MaxValue and null, so the three lists stay aligned index by index.
        /// </summary>
        internal void IdentifyNodesAtGBufferPixels(DDC ddc, List<Point> kernel, List<Node> nodesFound, List<uint> iRecFound,
            List<DisplayList> dListFound)
        {
            if (renderTargets.GBuffers == null) return;
            Plan.View.PixelsEventHandler onPixels = (sender, args) =>
            {
                foreach (var pt in kernel)
                {
                    if (pt.X < 0 || pt.Y < 0 || pt.X >= args.Width || pt.Y >= args.Height)
                        continue;

                    int pitchSize = (int)(args.PitchInBytes / 4);
                    int index = pt.X + pt.Y * pitchSize;

                    int macroID = System.Runtime.InteropServices.Marshal.ReadInt32(args.Pixels, index * 4);
                    // Zero is the cleared ID buffer: no list was drawn there.
                    if (macroID == 0)
                    {
                        nodesFound?.Add(null);
                        iRecFound?.Add(uint.MaxValue);
                        dListFound?.Add(null);
                        continue;
                    }

                    uint dListIndex = ((uint)macroID >> 24) - 1;
                    uint polylistIndex = (uint)macroID & 0xFFFFFF;
                    DisplayList dList = depthRenderedLists[(int)dListIndex];
                    Node target = dList.PipeInto.GetNodeFromMeshIndex(polylistIndex);

                    nodesFound?.Add(target);
                    iRecFound?.Add(polylistIndex);
                    dListFound?.Add(dList);
                }
            };

            PlanView.Pixels += onPixels;
            CopyGBufferData(ddc, GBuffer.NormalsDepthID, GBuffer.ID, mrt_ResolveID, "IDExtraction");
            PlanView.Pixels -= onPixels;
        }

        /// <summary>
        /// Runs the depth resolve with the handler subscribed only during the copy.
        /// </summary>
        private void CopyMRTDepthData(DDC ddc, Plan.View.PixelsEventHandler onPixels)
        {
            PlanView.Pixels += onPixels;
            CopyGBufferData(ddc, GBuffer.NormalsDepthID, GBuffer.Depth, mrt_ResolveDepth, "DepthExtraction");
            PlanView.Pixels -= onPixels;
        }

        /// <summary>
        /// Draws one G-buffer through a full-screen resolve pass into a temporary target of the
        /// requested format, then copies that target out; readers subscribed to Pixels receive the
        /// data.
        /// </summary>
        private void CopyGBufferData(DDC ddc, GBuffer gBufferIn, GBuffer gBufferOutputFormat, int eMode, string tempTexName)
        {

            IDC dc = ddc.dc;

            dc.GpuPush($"Copy (G buffer) {tempTexName} data");

            dc.SetDC("CopyGBufferData");
            ddc.Colour(Color.Black);
            dc.ApplyFlatMatrices();
            dc.PushTransform(56);

            var inBuf = renderTargets.GBuffers[(int)gBufferIn];
            Vector2 gBufPixels = default;
            // The temporary target matches the G-buffer's own size, not the view's.
            dc.GetTextureSize(inBuf.ptr, ref gBufPixels);
            dc.RememberPortalBBox(new Vector4(0, 0, gBufPixels.X, gBufPixels.Y), inBuf.ptr);
            inBuf.Use();

            dc.Transform = GetPortalRectTransform();

            Vector2 rtExtent = gBufPixels;
            // The output format code comes from the GBuffer value passed, such as Depth or ID.
            var idBuf = ddc.NewRenderTarget(tempTexName, (int)rtExtent.X, (int)rtExtent.Y,
                1, (int)gBufferOutputFormat);
            dc.SetRenderTarget(idBuf.ptr, IntPtr.Zero);

            Vector2 patFac = TheTextureTransform(dc, gBufferIn);
            // eMode chooses the resolve pass: mrt_ResolveID for IDs, mrt_ResolveDepth for depth.
            dc.BlitRenderTarget(0, 0, 1, 1, eMode, patFac);

            uint id = dc.GetTextureFormat(idBuf.ptr);
            // The copy uses the temporary target's own texture format.
            dc.CopyRenderTargetTo(idBuf.ptr, IntPtr.Zero, id);

            // The temporary target is destroyed as soon as its data has been copied.
            idBuf.DestroyUnmanaged();

            dc.PopTransform(56);
            dc.UnsetDC();
            dc.GpuPop();

        }

        /// <summary>
        /// The products whose IDs show inside the pick-space box, from an ID rendering of the
        /// solid display lists that is made once and kept in the cache for the gesture.
        /// </summary>
        internal List<IfcStub> GetIDsWithinBox(DDC ddc, in WideRange2 pickRange, ref CachedRenderedIDs cachedRenderIDs)
        {
            // The first call of a gesture renders the solid lists' IDs and caches them; later
            // calls with the same cache only scan pixels.
            if (cachedRenderIDs == null)
            {
                // Only solid lists of the current cluster take part, in root order, which
                // RenderIDsToTarget numbers from 1.
                var lists = Plan.CurrentClusterRenderRoots.Select(root => root.SolidDisplayList).Where(dList => dList != null).ToList();
                Size size = PlanView.RenderSize;
                cachedRenderIDs = RenderIDsToTarget(ddc, lists, new Vector2(size.Width, size.Height));
            }
            var found = new HashSet<IfcStub>();
            // A failed render leaves the cache null, and the result is empty.
            if (cachedRenderIDs == null)
                return found.ToList();
            var args = cachedRenderIDs.args;
            int pitch = (int)(args.PitchInBytes / 4);
            // The box is clamped to the image; the lower bounds are cut to whole pixels and the
            // upper ones are exclusive, so X from 10.5 to 20 reads columns 10..19.
            for (int y = Math.Max(0, (int)pickRange.Y.Min); y < Math.Min(args.Height, pickRange.Y.Max); y++)
                for (int x = Math.Max(0, (int)pickRange.X.Min); x < Math.Min(args.Width, pickRange.X.Max); x++)
                {
                    int macroID = cachedRenderIDs.pixels[x + y * pitch];
                    if (macroID == 0)
                        continue;
                    // The top byte minus one indexes the cached lists, in the order
                    // RenderIDsToTarget drew them.
                    var dList = cachedRenderIDs.displayLists[(int)((uint)macroID >> 24) - 1];
                    if (dList.PipeInto.GetNodeFromMeshIndex((uint)macroID & 0xFFFFFF) is IfcStub stub)
                        found.Add(stub);
                }
            return found.ToList();
        }

        /// <summary>
        /// Draws the given lists into an ID-only target with its own depth buffer and captures the
        /// pixels as CachedRenderedIDs; returns null when no pixels are delivered.
        /// </summary>
        private CachedRenderedIDs RenderIDsToTarget(DDC ddc, List<DisplayList> dLists, in Vector2 area)
        {
            IDC dc = ddc.dc;
            dc.SetDC("RenderIDsToTarget");
            dc.GpuPush("RenderIDsToTarget");

            // The temporary targets are sized to the area given.
            var idBuf = ddc.NewRenderTarget("IDs", (int)area.X, (int)area.Y, 1, 1);
            var ds = ddc.NewDepthAndStencil("IDs DS", (int)area.X, (int)area.Y, 1);
            CachedRenderedIDs crids = default;
            try
            {
                // Slot 0 stays empty and the ID target takes slot 1, where the ID output goes.
                ddc.SetGBuffers(new RenderTargetWrapper[] { null, idBuf }, ds,
                    true, true, 0xffffffff, PlanView.StencilDefault);

                // Clip planes clip without caps; back faces are drawn when shown, so they can be
                // picked too.
                var renderFlags = RenderFlags.UncappedClips
                    | (perspective ? 0 : RenderFlags.Ortho)
                    | (showBackFaces ? RenderFlags.NoCulling : 0)
                    | (GrowthSimulationTime != null ? RenderFlags.GrowthSimulation : 0);

                ApplyUserClipPlanes(dc);

                int nMeshes = 0;
                foreach (DisplayList dList in dLists)
                {
                    // Each list gets the next number from 1, the number its IDs carry in their top
                    // byte.
                    dc.RenderDisplayList(dList.PipeInto.ptr, 0xffffffff, renderFlags, dList.State, ++nMeshes);
                }
                dc.SetWorldUserClipPlanes(null, 0);

                // The default targets are restored before the read-back, so later drawing does not
                // land in the ID target.
                ddc.dc.SetRenderTarget(ddc.dc.GetDefaultRenderTarget(), ddc.dc.GetDefaultDepthAndStencil());

                uint id = dc.GetTextureFormat(idBuf.ptr);
                void onPixels(object sender, Plan.View.PixelsEventArgs args)
                {
                    // The rows are copied into managed memory during the event, along with the
                    // lists in drawing order.
                    crids = new CachedRenderedIDs(args, dLists.ToList());
                }

                PlanView.Pixels += onPixels;
                dc.CopyRenderTargetTo(idBuf.ptr, IntPtr.Zero, id);
                PlanView.Pixels -= onPixels;
            }

            finally
            {
                // The finally block frees the temporary targets and balances the GPU push and
                // context even when drawing throws.
                idBuf.DestroyUnmanaged();
                ds.DestroyUnmanaged();

                dc.GpuPop();
                dc.UnsetDC();
            }

            return crids;
        }

        /// <summary>
        /// Render transparent values into gbuffers so we can hit test them.
        /// </summary>
        public void RenderTransparencyDepthAndIDValues(DDC ddc, IDC dc, bool getDC)
        {
            // Runs once; transparenciesSolidifiedYet stops later calls.
            if (transparenciesSolidifiedYet) return;

            // getDC chooses whether this method takes and releases the context itself or runs
            // inside a caller's.
            if (getDC) dc.SetDC("RenderTransparencyDepthAndIDValues");
            ApplyUserClipPlanes(dc);

            dc.GpuPush("RenderTransparencyDepthAndIDValues");

            var diff = renderTargets.GBuffers[(int)GBuffer.Diffuse];
            var id = renderTargets.GBuffers[(int)GBuffer.NormalsDepthID];

            // Writes into the diffuse and ID buffers without clearing, so transparents land over
            // the solids already drawn.
            ddc.SetGBuffers(new RenderTargetWrapper[] { diff, id },
                renderTargets.portalDS, false, false, 0xfffffffe, PlanView.StencilDefault);

            RenderFlags renderFlags = RenderFlags.UncappedClips | BasicFlags | (GrowthSimulationTime != null ? RenderFlags.GrowthSimulation : 0);
            foreach (RootedDisplayList rootedDList in MainDisplayLists(ListConstraint.Transparents | ListConstraint.Tool3D | ListConstraint.SingleCluster))
            {
                // Registering the list lets IDs from this pass decode back to it.
                depthRenderedLists.Add(rootedDList.DisplayList);

                dc.RenderDisplayList(rootedDList.DisplayList.PipeInto.ptr, 0xffffffff, renderFlags, rootedDList.DisplayList.State, IncludeInDepthRenderedLists(rootedDList.DisplayList));
            }

            dc.GpuPop();
            dc.SetWorldUserClipPlanes(null, 0);
            if (getDC) dc.UnsetDC();

            // Set at the end, so an exception midway leaves the pass to run again.
            transparenciesSolidifiedYet = true;
        }

        /// <summary>
        /// Reads the depth buffer and lets the result find the depth nearest the click, within the
        /// current z clip.
        /// </summary>
        public DepthGrab FindNearestMRTDepthData(Point click, DDC ddc, ViewPort3D portal, CameraWinBits winBits = null)
        {
            // With order-independent transparency, transparents are first written into the buffers
            // so they have depth.
            if (OrderIndependentTransparency)
            {
                RenderTransparencyDepthAndIDValues(ddc, ddc.dc, true);
            }

            bool found = false;
            DepthGrab result = new DepthGrab();
            // The result is filled inside the handler while the depth copy runs.
            CopyMRTDepthData(ddc,
                (sender, args) =>
                {
                    if (winBits != null)
                        ddc.dc.ConsoleWriteLine("find nearest planview handle is " + winBits.Handle);
                    found = result.FindNearest(ZClip, click, args, portal, "Depth.bmp");
                });
            return result;
        }

        /// <summary>
        /// Builds a world wireframe from the stub's sanitised world-space mesh; null when there is
        /// no stub or the mesh has no indices.
        /// </summary>
        internal static WorldWireframe CreateWireFrameForSnapping(DDC ddc, IfcStub stub, int dimensionality)
        {
            if (stub == null)
            {
                return null;
            }

            // The mesh is taken in world space through the stub's object-to-world transform.
            stub.GetSanitizedMesh(ddc.dc, stub.ObjectToWorldTransform.Wide, out List<uint> iIndices, out List<WideVector3> vertices, new StatsOptions());
            if (iIndices.Count == 0)
                return null;
            // dimensionality chooses the wireframe's first two arguments; InspiredBy links it back
            // to the stub, which the pixel search returns.
            return new WorldWireframe(dimensionality == 0 ? 2 : 0, dimensionality == 1, iIndices, vertices, null)
            {
                InspiredBy = stub
            };
        }

        /// <summary>
        /// Draws the wireframes into the G-buffers, then looks through the kernel's pixels for the
        /// nearest wire. bestWorldDistanceSq is in and out, so several calls can compete for the
        /// best answer.
        /// </summary>
        public (IfcStub, WideLine3?) FindWorldCornerOrEdge(DDC ddc, Vector2 pickPos,
            IEnumerable<WorldWireframe> wireframes, List<Point> kernel, ref double bestWorldDistanceSq)
        {
            Point pt = new Point((int)pickPos.X, (int)pickPos.Y);

            // The root comes from the first wireframe's stub; an empty sequence throws here.
            DisplayList newDList = RenderWireFramesForSnapping(ddc,
                wireframes.First().InspiredBy.ProductsRoot, wireframes);

            // The compared distance is the squared pixel distance from the pick.
            var result = LocateClosestWirePixel(ddc, pt, newDList, kernel, ref bestWorldDistanceSq);

            // The temporary list is freed once its IDs have been read.
            if (newDList != null) newDList.DisposeUnmanaged();
            return (result.Item1, result.Item2?.Wide);
        }

        /// <summary>
        /// Builds a temporary display list of the wireframes and draws it into the G-buffers over
        /// the frame, under the current clip planes.
        /// </summary>
        private DisplayList RenderWireFramesForSnapping(DDC ddc, IIfcProductRoot root, IEnumerable<WorldWireframe> wireFrames)
        {
            IDC dc = ddc.dc;
            dc.GpuPush("wireframe for snapping");

            // A solid list, with the root's lens so the wires sit in the root's space.
            DisplayList newDList = ddc.NewDisplayList("wire", DisplayState.Solid);
            Set3DLens(root, dc, newDList);

            var ctx = new RenderContext(ddc, PlanView);

            // The wireframe nodes render into the list between Begin and End.
            newDList.Begin();
            ddc.PushDisplayList(newDList, ctx);

            foreach (var w in wireFrames)
            {
                Node.RenderNode(ctx, w);
            }

            ddc.PopDisplayList(ctx);
            newDList.End(PlanView);

            ddc.dc.GpuPush("render new dlist");

            // Registered before drawing so that its number goes into the ID pixels.
            int nObjs = IncludeInDepthRenderedLists(newDList);

            // render the new list as MRT to gbuffers
            SetDefaultGBuffersWithoutClearing(ddc);
            RenderFlags renderFlags = BasicFlags;
            if (GrowthSimulationTime != null)
                renderFlags |= RenderFlags.GrowthSimulation;
            ApplyUserClipPlanes(dc);
            dc.RenderDisplayList(newDList.ptr,
                                 ColourExtensions.ARGB(Color.White),
                                 RenderFlags.MRT | renderFlags,
                                 DisplayState.Solid,
                                 nObjs);

            dc.SetWorldUserClipPlanes(null, 0);

            dc.GpuPop();

            dc.GpuPop();

            return newDList;
        }

        /// <summary>
        /// Returns the stub and line under the nearest ID pixel that decodes to a wireframe
        /// primitive, or nulls when none beats the current best.
        /// </summary>
        private (IfcStub, Line3?) LocateClosestWirePixel(DDC ddc, Point pickPos, DisplayList dList, List<Point> kernel,
            ref double bestWorldDistanceSq)
        {
            // Only pixels from the wireframe list count.
            List<PixelProvenance> pixels = CollectIDsForDisplayListAtGBufferPixels(ddc, kernel, dList);
            Line3? bestRealEstate = null;
            IfcStub stub = null;

            foreach (var prov in pixels)
            {
                var ww = prov.node as WorldWireframe;
                if (ww != null)
                {
                    Line3? real = ww.DecodePrimitive((int)prov.primitive);
                    if (real.HasValue)
                    {
                        // Distance is measured in pixels between the kernel point and the pick.
                        double dxp = prov.pickPos.X - pickPos.X;
                        double dyp = prov.pickPos.Y - pickPos.Y;
                        double distanceSq = dxp * dxp + dyp * dyp;
                        // A zero-length line is a corner; its distance is scaled by 0.4, so a
                        // corner wins over an edge up to about 1.58 times farther away (1/√0.4).
                        if (real.Value.LengthSquared == 0)
                            distanceSq *= 0.4f;

                        // The shared best is updated in place, so a later call must beat it.
                        if (distanceSq < bestWorldDistanceSq)
                        {
                            bestRealEstate = real;
                            bestWorldDistanceSq = distanceSq;
                            stub = ww.InspiredBy;
                        }
                    }
                }
            }

            return (stub, bestRealEstate);
        }

        /// <summary>
        /// Normal shades plainly; the other modes draw edges from G-buffer discontinuities or a
        /// sketch.
        /// </summary>
        internal enum RenderMode
        {
            Normal,
            ShapeDiscontinuityCartoon,
            IdDiscontinuityCartoon,
            ShapeAndOrIdDiscontinuityCartoon,
            Sketch,
            RoughSketch,

            /// <summary>
            /// Last is Sketch (4) and First is Normal (0); RoughSketch is 5.
            /// </summary>
            Last = Sketch,
            First = Normal,
        }

        /// <summary>
        /// Stored on PlanView, not on the portal.
        /// </summary>
        public RenderMode CurrentRenderMode
        {
            get { return PlanView.RenderMode; }
            set
            {
                PlanView.RenderMode = value;
            }
        }

        /// <summary>
        /// Puts the drawn frame on screen: edges or ambient shading are computed from the
        /// G-buffers, blurred and then combined with the diffuse buffer at the given alpha.
        /// </summary>
        private void SuperimposeRenderTarget(DDC ddc, IDC dc, RenderTargetWrapper sourceRenderTarget, float alpha, int pass)
        {
            dc.GpuPush("SuperimposeRenderTarget " + pass);

            int mrt = 1;
            RenderMode mrm = CurrentRenderMode;

            ddc.Colour(Color.Black);
            dc.ApplyFlatMatrices();
            dc.PushTransform(57);
            dc.Transform = GetPortalRectTransform();

            if (mrt != 0)
            {
                // Edge detection runs only on pass 0 with the multi-target layout.
                bool cartoon = pass == 0 && MRT && EdgeDetectingMode;
                float ambientShadow = PlanView.AmbientShadow;
                if (cartoon)
                    ambientShadow = 1;
                // Edge modes force full ambient; otherwise this branch runs only when ambient
                // shadow and SSAO are both on.
                if (cartoon || (ambientShadow > 0 && dc.SSAO > 0))
                {
                    dc.GpuPush("Unblurred SSAO or edge");
                    // Both ambient targets start white, so unwritten texels shade nothing.
                    dc.ClearRenderTargetTexture(renderTargets.ambientEvenRT.ptr, ColourExtensions.ARGB(Color.White));
                    dc.ClearRenderTargetTexture(renderTargets.ambientOddRT.ptr, ColourExtensions.ARGB(Color.White));

                    // The first pass writes into the even target from the diffuse and normal
                    // buffers.
                    dc.SetRenderTarget(renderTargets.ambientEvenRT.ptr, IntPtr.Zero);
                    renderTargets.GBuffers[0].Use();
                    renderTargets.GBuffers[1].UseForNormals();

                    Vector2 texTransform = TheTextureTransform(dc, GBuffer.Diffuse);
                    // Edge modes set SSAO to 1, use the whole ambient targets and choose shape, ID
                    // or combined discontinuity by mode.
                    if (cartoon)
                    {
                        dc.SSAO = 1;
                        UseFractionOfAmbientRTs(1);
                        if (mrm == RenderMode.ShapeDiscontinuityCartoon)
                        {
                            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_ShapeDiscontinuity, texTransform);
                        }
                        else if (mrm == RenderMode.IdDiscontinuityCartoon)
                        {
                            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_IdDiscontinuity, texTransform);
                        }
                        else
                        {
                            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_ShapeAndOrIdDiscontinuity, texTransform);
                        }
                    }
                    else
                    {
                        // SSAO draws into a share of each side equal to the ambient-shadow
                        // strength.
                        UseFractionOfAmbientRTs(ambientShadow);
                        dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_SSAO, texTransform);
                    }

                    dc.GpuPop();

                    Vector2 patFac = TheTextureTransform(dc, GBuffer.Diffuse);

                    // Normal SSAO blurs twice; edge modes blur once, and RoughSketch not at all.
                    int blurTimes;
                    if (cartoon)
                    {
                        blurTimes = mrm == RenderMode.RoughSketch ? 0 : ssaoBlurPasses - 1;
                    }
                    else
                    {
                        blurTimes = ssaoBlurPasses;
                    }
                    dc.GpuPush("Blurs");
                    // Each round blurs horizontally from even into odd, then vertically back into
                    // even, so the result always ends in the even target.
                    for (int pass2 = 0; pass2 < blurTimes; ++pass2)
                    {
                        dc.SetRenderTarget(renderTargets.ambientOddRT.ptr, IntPtr.Zero);
                        renderTargets.ambientEvenRT.Use();
                        Vector2 localRT = GetBlitTextureScale(dc, renderTargets.ambientEvenRT);
                        dc.BlitRenderTarget(0, 0, 1, 1, mrt_Horiz, localRT);
                        dc.SetRenderTarget(renderTargets.ambientEvenRT.ptr, IntPtr.Zero);
                        renderTargets.ambientOddRT.Use();
                        dc.BlitRenderTarget(0, 0, 1, 1, mrt_Vert, localRT);
                    }
                    dc.GpuPop();

                    // RoughSketch stops before the upscale, so nothing from these targets is
                    // combined on screen in that mode.
                    if (mrm != RenderMode.RoughSketch)
                    {
                        dc.GpuPush("Upscale");
                        ddc.SetDefaultRenderTargets();

                        renderTargets.GBuffers[0].Use();
                        renderTargets.ambientEvenRT.UseForAmbient();
                        // The alpha becomes a byte: 0.5 gives 127.
                        ddc.Colour(Color.Black, (uint)(alpha * 255));
                        if (mrm == RenderMode.Sketch)
                        {
                            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_UpscaleSketch, patFac);
                        }
                        else
                        {
                            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_Upscale, patFac);
                        }
                        ddc.SetDefaultRenderTargets();
                        dc.GpuPop();
                    }
                }
                else
                {
                    // Without ambient, a cleared white ambient texture of a quarter size is still
                    // bound, so the same upscale pass leaves the colour unchanged.
                    UseFractionOfAmbientRTs(0.25f);
                    dc.GpuPush("MRT but no SSAO");
                    ddc.SetDefaultRenderTargets();

                    renderTargets.GBuffers[0].Use();
                    renderTargets.GBuffers[1].UseForNormals();
                    dc.GpuLabel("(wasteful)");

                    dc.ClearRenderTargetTexture(renderTargets.ambientEvenRT.ptr, ColourExtensions.ARGB(Color.White));
                    renderTargets.ambientEvenRT.UseForAmbient();
                    Vector2 parFac = TheTextureTransform(dc, GBuffer.Diffuse);

                    ddc.Colour(Color.Black, (uint)(alpha * 255));
                    dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_Upscale, parFac);
                    dc.GpuPop();
                }
            }
            else
            {
                dc.GpuPush("Simple path");
                ddc.SetDefaultRenderTargets();
                if (dc.Samples == 1)
                    renderTargets.GBuffers[0].Use();
                else
                    renderTargets.portalSingleSampleRT.Use();
                dc.NormalsTexture = IntPtr.Zero;
                dc.AmbientTexture = IntPtr.Zero;
                Vector2 scale = GetBlitTextureScale(dc, renderTargets.portalSingleSampleRT);
                if (dc.Samples > 1)
                {
                    dc.GpuPush("CopyRenderTargetTo");
                    ddc.dc.CopyRenderTargetTo(sourceRenderTarget.ptr, renderTargets.portalSingleSampleRT.ptr, 87u);
                    dc.GpuPop();
                }
                ddc.Colour(Color.Black, (uint)(alpha * 255));
                dc.GpuPush("BlitRenderTarget");
                dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_None, scale);
                dc.GpuPop();
                dc.GpuPop();
            }

            dc.PopTransform(57);
            dc.GpuPop();

        }

        /// <summary>
        /// Resets any camera that no longer sees the scene. Both projections are tested, the other
        /// one first, so Perspective ends as it began.
        /// </summary>
        public void CorrectCamerasPointingNowhere(bool resetAngle = true)
        {
            DDC ddc = PlanView.DDC;
            var sceneWorld = GetSceneBoundsWorld(ddc.dc);
            bool oldPersp = Perspective;
            bool goFigure = false;
            // The current projection is tried last, so its matrices are those left afterwards.
            bool[] bothApproaches = { !oldPersp, oldPersp };
            foreach (var tryPerp in bothApproaches)
            {
                // goFigure is reset on every pass, so it ends up reporting only the current
                // projection.
                goFigure = false;
                Perspective = tryPerp;
                CalculateRenderMatrices(ddc, null);
                Frustum frustum = new Frustum(this);
                // Only a scene wholly outside the frustum counts; a partly visible one is kept.
                if (frustum.FrustumTestSphere(sceneWorld) == Frustum.ClipState.Offstage)
                {
                    goFigure = true;
                    CalculateInitialUnzoomedCameraConfig(ddc.dc, tryPerp, out Matrix44 w2c, out var newScale, ListConstraint.AllFlags, resetAngle);

                    if (tryPerp)
                    {
                        perspectiveCamera.WorldToCamera = w2c;
                        perspectiveScaling = newScale;
                    }
                    else
                    {
                        orthoCamera.WorldToCamera = w2c;
                        PlanView.orthoState.userOrthoScaling = newScale;
                    }
                }
            }
            // The matrices are recomputed when the current projection's camera was moved.
            if (goFigure) CalculateRenderMatrices(ddc, null);
        }

        public void DebugCamera()
        {
        }

        /// <summary>
        /// The unsubscribe pairs with the subscription in InitCameras.
        /// </summary>
        internal void ForgetCameras()
        {
            PlanView.PerspectiveChange -= PerspectiveChanged;
            currentCamera = null;
            orthoCamera = null;
            perspectiveCamera = null;
        }
        /// <summary>
        /// Runs once: it builds both cameras, fits them to the current cluster and applies any
        /// saved state. Returns true only on that first call.
        /// </summary>
        public bool InitCameras(DDC ddc)
        {
            // A current camera means the cameras already exist.
            var result = currentCamera == null;
            if (result)
            {
                orthoCamera = new GeneralCamera(ddc.dc, this);
                perspectiveCamera = new GeneralCamera(ddc.dc, this);
                PlanView.PerspectiveChange += PerspectiveChanged;
                // The current camera follows the projection the view wants at the moment.
                currentCamera = perspective ? perspectiveCamera : orthoCamera;
                ddc.dc.SetZClip(1f, 0);

                // Both projections are fitted to the solids and transparents of the current
                // cluster.
                var cons = ListConstraint.Solids | ListConstraint.Transparents | ListConstraint.SingleCluster;
                ddc.dc.ConsoleWriteLine("InitCameras...");
                CalculateInitialUnzoomedCameraConfig(ddc.dc, true, out Matrix44 w2c, out var scaling, cons);
                perspectiveCamera.WorldToCamera = w2c;
                perspectiveScaling = scaling;

                CalculateInitialUnzoomedCameraConfig(ddc.dc, false, out w2c, out scaling, cons);
                orthoCamera.WorldToCamera = w2c;
                PlanView.orthoState.userOrthoScaling = scaling;

                // When saved camera state is applied, a camera that now misses the scene is reset.
                if (PlanView.ApplyPendingCameraState(perspectiveCamera, orthoCamera))
                {
                    CorrectCamerasPointingNowhere();
                }

                ddc.dc.ConsoleWriteLine("...InitCameras done");
            }
            return result;
        }

        /// <summary>
        /// Default highlight colour.
        /// </summary>
        private uint highlightColour = 0xffa000;

        private uint backgroundColour;

        private uint gradientColour;
        private eGradientType gradientType;

        private float lineWidth;

        private Vector2 size;

        /// <summary>
        /// When set, gets the first say on every mouse chord in OnMouse.
        /// </summary>
        public WaitForClickEventHandler WaitingForClick;
        public PickInfo CachedPick;

        private DisplayList measurementDisplayList;
        private DisplayList clippedMeasurementDisplayList;


        private RenderTargets renderTargets;

        /// <summary>
        /// Binds the G-buffers and depth without clearing them, so later drawing adds to the frame.
        /// </summary>
        internal void SetDefaultGBuffersWithoutClearing(DDC ddc)
        {
            ddc.SetGBuffers(
                renderTargets.GBuffers,
                renderTargets.portalDS,
                false, false,
                0,
                0);
        }

        ViewPort3DRenderTests renderTests;

        public ViewPort3DRenderTests RenderTests => renderTests;

        /// <summary>
        /// Drops render targets and test resources whose unmanaged side may no longer be valid.
        /// </summary>
        internal void ForgetOrphanedWrappers()
        {
            renderTargets.ForgetRenderTargets(false);
            renderTests?.ForgetTestResources();
        }

        /// <summary>
        /// True when both lists are the Tool3D list or neither is.
        /// </summary>
        public bool SameLayerDisplayLists(IntPtr first, IntPtr second)
        {
            var measure = PlanView.Tool3DDisplayList;
            return (first == measure.ptr) == (second == measure.ptr);
        }

        public void ForgetAmbientRenderTargets()
        {
            renderTargets?.ForgetAmbientRenderTargets();
        }

        /// <summary>
        /// Renders the current cluster's shown solid lists into the sun's depth map, with clip
        /// planes and caps. The pick size is set to the map's resolution for the pass and put back
        /// to the frame's size at the end.
        /// </summary>
        private void RenderShadowMap(RenderContext context, WideVector3 sunlightDirection, Frustum cameraFrustum,
            int resolution = ShadowMapResolution)
        {
            sunlightDirection = sunlightDirection.Normalized;
            DDC ddc = context.DDC;
            ddc.dc.GpuPush("Shadow map");
            // Created once; the resolution of that first call is kept.
            if (shadowBuffer == null)
            {
                shadowBuffer = ddc.NewDepthAndStencil("Shadow map", resolution, resolution, 1);
                if (shadowBuffer == null) return;
            }

            // A depth-only target: no colour target is bound.
            ddc.dc.SetRenderTarget(IntPtr.Zero, shadowBuffer.ptr);
            ddc.dc.ClearDepthAndStencil(0, false);
            // The pick size must be the map's before the sun's matrices are derived, since they
            // take view-to-pick from the context.
            ddc.dc.SetViewToPickToView(resolution, resolution);

            // The sun's matrices also set the z clip that ApplyShadowMatrices applies.
            var shadowMatrices = CreateDirectionalLightTransforms(ddc, in sunlightDirection, resolution, cameraFrustum, out var zClip);
            this.shadowMatrices = new Transforms(shadowMatrices);

            ApplyShadowMatrices(ddc, zClip);

            // Clips without caps and draws orthographically.
            RenderFlags renderFlags = RenderFlags.UncappedClips | RenderFlags.ShadowMap | RenderFlags.Ortho | RenderFlags.MRT
                | (GrowthSimulationTime != null ? RenderFlags.GrowthSimulation : 0);

            ApplyUserClipPlanes(ddc.dc);

            // Roots whose quick-load is hidden cast no shadow.
            foreach (var root in this.Plan.CurrentCluster.ProductRoots)
            {
                if (root is IfcQuickLoad ql && !ql.Show)
                    continue;

                DisplayList dList = root.SolidDisplayList;
                shadowMatrices.Set3DLens(root, ddc.dc, dList, false);
                var w2p = shadowMatrices.WorldToPickNarrow;
                ddc.dc.RebuildDisplayListDrawCalls(dList.PipeInto.ptr, ref w2p, true);
                ddc.dc.RenderDisplayList(dList.PipeInto.ptr, safeFillColour, renderFlags, DisplayState.Solid, 0);
            }

            if (ShowSceneAsClippedByUserPlanes)
            {
                VisualiseUserClipPlaneCaps(context, renderFlags, shadowMatrices);
            }

            // Returns the pick size to the frame's pixels for the passes that follow.
            ddc.dc.SetViewToPickToView(Plan.RenderSize.Width, Plan.RenderSize.Height);

            ddc.dc.GpuPop();
            ddc.dc.GpuLabel("After shadow map");
        }

        /// <summary>
        /// The sun's camera: orthographic, looking along the sunlight at the scene's centre from
        /// twice its radius away, scaled so that the scene's sphere fills the square shadow map;
        /// the z clip spans the sphere.
        /// </summary>
        private Transforms CreateDirectionalLightTransforms(DDC ddc, in WideVector3 sunlightDirection, int resolution, Frustum cameraFrustum, out Range1 zClip)
        {
            // The sun's camera is built around the whole scene's sphere.
            var scene = GetSceneBoundsWorld(ddc.dc);
            var radius = scene.Radius > 0 ? scene.Radius : 1;
            // The eye stands two radii back along the sunlight, aiming at the centre.
            var eye = scene.Centre - sunlightDirection * (radius * 2);
            // When the sunlight is near vertical (|y| above 0.99), Z is used as up, since Y would
            // be parallel to the look.
            var up = Math.Abs(sunlightDirection.Y) > 0.99 ? new Vector3(0, 0, 1) : new Vector3(0, 1, 0);
            Matrix44 worldToSun = Matrix.LookAtLH(eye.Narrow, scene.Centre.Narrow, up);
            // With the centre 2r away, the sphere spans depths r to 3r.
            zClip = new Range1 { Min = (float)radius, Max = (float)(radius * 3) };
            // The orthographic zoom covers the sphere's radius in the video orthographic scaling.
            var orthoZoom = (float)(1 / (radius * PlanView.orthoState.videoOrthoScaling));
            // forShadowMap keeps the aspect ratio at 1 and skips the division by height.
            var sunToView = CalculateCameraToView(ddc.dc, Plan, false, orthoZoom, zClip, default, 1, true);
            var transforms = new Transforms();
            transforms.Derive(worldToSun.Wide, new WideMatrix44(worldToSun * sunToView), (Matrix44)ddc.GetViewToPick());
            return transforms;
        }

        /// <summary>
        /// Hands the shadow map and the way from the view's camera into the sun's view to the
        /// drawing context, and clips to the sun's depth range.
        /// </summary>
        private void ApplyShadowMatrices(DDC ddc, in Range1 zClip)
        {
            // Takes camera-space points into the sun's view: camera to world, then world to sun
            // view.
            Matrix cameraToShadow = worldToCamera.Inverted * shadowMatrices.WorldToView.Narrow;
            ddc.dc.SetZClip(zClip.Min, zClip.Max);
            // Hands the context the depth map, the camera-to-sun matrix and the depth range it was
            // drawn with.
            ddc.dc.SetShadowMapVariables(shadowBuffer.ptr, cameraToShadow, zClip.Min, zClip.Max);
        }

        /// <summary>
        /// Yields lazily, with the flags choosing which lists appear. Only built, shown
        /// IfcQuickLoad roots with non-empty lists appear; solids come first, then transparents,
        /// then the tool list.
        /// </summary>
        internal IEnumerable<RootedDisplayList> MainDisplayLists(ListConstraint which, IfcQuickLoad ignoreRoot = null)
        {
            IIfcProductRoot[] roots;
            // SingleCluster limits the roots to the current cluster; without it, every render root
            // counts.
            if (which.HasFlag(ListConstraint.SingleCluster))
                roots = Plan.CurrentClusterRenderRoots;
            else
                roots = Plan.AllRenderRoots;

            if (which.HasFlag(ListConstraint.Solids))
            {
                foreach (var root in roots)
                {
                    // Roots that are not IfcQuickLoad never appear here.
                    if (root is IfcQuickLoad ql && ql.Show && root.Built && !root.SolidDisplayList.IsEmpty && root != ignoreRoot)
                        yield return new RootedDisplayList
                        {
                            DisplayList = root.SolidDisplayList,
                            Root = root
                        };
                }
            }

            if (which.HasFlag(ListConstraint.Transparents))
            {
                foreach (var root in roots)
                {
                    // Transparent lists are tested for emptiness through PipeInto.
                    if (root is IfcQuickLoad ql && ql.Show && root.Built && !root.TransparentDisplayList.PipeInto.IsEmpty && root != ignoreRoot)
                        yield return new RootedDisplayList()
                        {
                            DisplayList = root.TransparentDisplayList,
                            Root = root
                        };
                }
            }

            // The tool list appears only when the flag asks for it, non-empty, and not while
            // debugBoundingSphere is set.
            if (!debugBoundingSphere
                && which.HasFlag(ListConstraint.Tool3D))
            {
                var measure = PlanView.Tool3DDisplayList;
                if (measure != null && !measure.IsEmpty)
                {
                    yield return new RootedDisplayList()
                    {
                        DisplayList = measure,
                        Root = null
                    };
                }
            }
        }
        /// <summary>
        /// Pairs a list with the root it came from; the Tool3D list has a null root.
        /// </summary>
        internal struct RootedDisplayList
        {
            public DisplayList DisplayList;
            public IIfcProductRoot Root;
        }

        [Flags]
        public enum ListConstraint
        {
            Solids = 1,
            Transparents = 2,
            Tool3D = 4,
            SingleCluster = 8,
            /// <summary>
            /// AllFlags (15) sets all four bits, so every list from every cluster appears.
            /// </summary>
            AllFlags = 15,
        }

        /// <summary>
        /// The bounds of the current cluster's solids and transparents, shared by the gizmo helpers
        /// below.
        /// </summary>
        private WideSphere CommonGizmoBound(IDC dc)
        {
            return GetSceneBoundsWorld(dc, ListConstraint.Solids | ListConstraint.Transparents | ListConstraint.SingleCluster);
        }

        public WideVector3 GetSceneCentreWorld(IDC dc)
        {
            return CommonGizmoBound(dc).Centre;
        }

        public double GetOptimumViewingDistance(IDC dc)
        {
            WideSphere sceneWorld = CommonGizmoBound(dc);
            // An empty scene gives distance 1.
            if (sceneWorld.Radius <= 0)
                return 1;

            if (perspective)
                return GetPerspectivePullbackForSphere(dc, sceneWorld.Radius, Plan, in clip);

            return sceneWorld.Radius;
        }

        /// <summary>
        /// Uses a view straight along +Z; only the scaling is returned.
        /// </summary>
        public double CalculateInitialUnzoomedOrthoScalingForGizmo(IDC dc)
        {
            WideVector3 viewDirection = new WideVector3(0, 0, 1);
            WideSphere sceneWorld = CommonGizmoBound(dc);
            CalculateInitialUnzoomedCameraPos(dc, in sceneWorld, false, in viewDirection, out WideVector3 eye,
                out WideVector3 target, out double scaling);
            return scaling;
        }

        private void TraceDisplayLists(IDC dc, ListConstraint whichLists = ListConstraint.AllFlags)
        {
            foreach (var list in MainDisplayLists(whichLists))
            {
                if (!list.DisplayList.Piped)
                {
                    Sphere littleSphere = default;
                    littleSphere.Radius = dc.WorldBoundsFor(list.DisplayList.ptr, 0, ref littleSphere.Centre);
                    var wide = littleSphere.Wide;
                    if (list.Root is IfcQuickLoad ql)
                        wide.Centre = ql.SimulatedAdditionalModelToWorld.TransformCoord(wide.Centre);
                }
            }

        }

        public WideSphere GetSceneBoundsSolar(IDC dc, bool historic, ListConstraint whichLists = ListConstraint.AllFlags,
            IfcQuickLoad omitRoot = null, Action<List<WideSphere>> listFn = null)
        {
            // Collects each list's solar sphere with its cluster, merges them into one sphere per
            // cluster, then merges the clusters into the scene.
            var boundsByCluster = new List<(WideSphere, Plan.ProjectCluster)>();
            foreach (RootedDisplayList rooted in MainDisplayLists(whichLists, omitRoot))
            {
                // Piped lists are skipped.
                if (!rooted.DisplayList.Piped)
                {
                    // historic uses the solar bounds the list recorded, not live ones.
                    if (historic)
                    {
                        boundsByCluster.Add((rooted.DisplayList.OriginalSolarBounds.Value, rooted.Root.Cluster));
                    }
                    else
                    {
                        Sphere sphere = default;
                        sphere.Radius = dc.WorldBoundsFor(rooted.DisplayList.ptr, 0, ref sphere.Centre);
                        WideSphere worldSphere = sphere.Wide;
                        // Shown late things with bounds grow the list's sphere.
                        if (rooted.DisplayList.LateRenderThings != null)
                        {
                            foreach (LateThing late in rooted.DisplayList.LateRenderThings)
                            {
                                if (late.Show)
                                {
                                    WideSphere? lateBounds = late.BoundingSphereWorld;
                                    if (lateBounds.HasValue)
                                        worldSphere = worldSphere.Combine(lateBounds.Value);
                                }
                            }
                        }

                        // The quick-load's additional transform moves the centre only; the radius
                        // stays as measured.
                        if (rooted.Root is IfcQuickLoad ql)
                            worldSphere.Centre = ql.SimulatedAdditionalModelToWorld.TransformCoord(worldSphere.Centre);

                        // The tool list has no root and converts without a cluster; it is grouped
                        // under null.
                        if (rooted.Root == null)
                            boundsByCluster.Add((PlanView.WorldToSolar(worldSphere), null));
                        else
                            boundsByCluster.Add((PlanView.WorldToSolar(worldSphere, rooted.Root.Cluster), rooted.Root.Cluster));
                    }
                }
            }

            // Grouping by cluster gives one sphere per cluster, as the clip-plane code expects.
            List<WideSphere> clusterBounds = boundsByCluster
                .GroupBy(tuple => tuple.Item2)
                .Select(group => WideSphere.Combine(group.Select(tuple => tuple.Item1)))
                .ToList();

            // The callback gets its own copy of the per-cluster list.
            listFn?.Invoke(new List<WideSphere>(clusterBounds));

            WideSphere scene = WideSphere.Combine(clusterBounds);
            // A radius above 20000 is logged as a sign of wrong model units.
            if (scene.Radius > 20000)
                Plan.AddDebugLine($"Model could be scaled wrong, r={scene.Radius}");
            return scene;
        }

        /// <summary>
        /// The solar bounds converted to world space.
        /// </summary>
        public WideSphere GetSceneBoundsWorld(IDC dc, ListConstraint whichLists = ListConstraint.AllFlags, IfcQuickLoad omitRoot = null)
        {
            WideSphere sceneSolar = GetSceneBoundsSolar(dc, false, whichLists, omitRoot);
            return PlanView.SolarToWorld(in sceneSolar);
        }

        /// <summary>
        /// Stores and loads in one field order. Storing always writes version 4, and loading takes
        /// the version from the stream; older versions skip the fields they lacked.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            // A fresh Node2D's data keeps the archive layout in step.
            new Node2D().Serialize(ar);
            size.Serialize(ar);
            ar.Serialize(ref lineWidth);
            ar.Serialize(ref backgroundColour);
            // An int written as 0 holds its place in the layout.
            int unused = 0;
            ar.Serialize(ref unused);
            byte version = 4;
            ar.Serialize(ref version);
            // Storing writes both scalings as doubles.
            if (ar.Storing)
            {
                ar.Serialize(ref perspectiveScaling);
                double orthoScaling = PlanView.orthoState.userOrthoScaling;
                ar.Serialize(ref orthoScaling);
            }
            else if (version > 3)
            {
                ar.Serialize(ref perspectiveScaling);
                if (PlanView != null)
                {
                    double orthoScaling = 1;
                    ar.Serialize(ref orthoScaling);
                    PlanView.orthoState.userOrthoScaling = orthoScaling;
                }
                else
                {
                    double discarded = 0;
                    ar.Serialize(ref discarded);
                }
            }
            else
            {
                // Versions 3 and lower have one float used for both scalings.
                float scaling = 1;
                ar.Serialize(ref scaling);
                perspectiveScaling = scaling;
                if (PlanView != null)
                    PlanView.orthoState.userOrthoScaling = scaling;
            }

            Vector2 unusedVector = default;
            unusedVector.Serialize(ar);

            // From version 3, Target is stored as a node reference; before that it is serialised
            // directly.
            if (ar.Storing || version > 2)
                ar.SerializeNodeReference<Node>(this, () => Target);
            else
                ar.Serialize(ref target);

            // Grid spacing and weight were added in version 2.
            if (ar.Storing || version > 1)
            {
                ar.Serialize(ref gridGranularity);
                ar.Serialize(ref gridWeight);
            }

            if (ar.Storing)
            {
                // Bit 2 is perspective, 8 dots and 32 axes: a perspective view with axes stores
                // 34.
                byte flags = (byte)((perspective ? 2 : 0) | (gridAsDots ? 8 : 0) | (showAxes ? 32 : 0));
                ar.Serialize(ref flags);
                return;
            }

            byte loadedFlags = 0;
            ar.Serialize(ref loadedFlags);
            // Loading sets perspective through the property, which writes through to PlanView.
            Perspective = (loadedFlags & 2) > 0;
            if (version > 1)
            {
                gridAsDots = (loadedFlags & 8) > 0;
                showAxes = (loadedFlags & 32) > 0;
            }
        }

        /// <summary>
        /// Horizontal-plus-vertical blur rounds in normal SSAO.
        /// </summary>
        private const int ssaoBlurPasses = 2;

        /// <summary>
        /// Multiplies the orthographic scaling into the shadow scale.
        /// </summary>
        [DontSerializeTest]
        internal float shadowScaler = 0.0025f;

        private bool gridAsDots;
        private float gridGranularity = 1000f;
        private float gridWeight;
        private TextureWrapper randomNormalsTex;
        private TextureWrapper randomStippleTex;
        private bool showAxes;

        /// <summary>
        /// Lets the current camera act on input when the view is focused and no menus are open;
        /// errors are shown in a message box.
        /// </summary>
        public void ProcessCamera()
        {
            try
            {
                if (currentCamera == null || Plan == null)
                {
                    return;
                }

                // Runs inside RunAccessingDC: any camera transition is applied before the camera
                // processes input.
                if (ShouldProcessCamera)
                {
                    var winBits = new CameraWinBits(currentCamera.PlanView);

                    Plan.View.RunAccessingDC(() =>
                    {
                        var dcAfterRead = PlanView.DDC.dc;
                        dcAfterRead.ApplyAnyCameraTransition();

                        currentCamera.Process(this, winBits);
                    }, true);
                }
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.Message + "\n\n" + ee.StackTrace);
            }
        }

        /// <summary>
        /// False while the view lacks focus or a context menu or menu bar is active.
        /// </summary>
        public bool ShouldProcessCamera => PlanView.Focused
            && PlanView.ContextMenusActive == 0 && DynaForm.MenuBar.MenuBarsActive == 0;

        /// <summary>
        /// Rebuilds every root not yet built, in all clusters, not just the current one.
        /// </summary>
        public override void EnsureDisplayListsBuilt(RenderContext context)
        {
            foreach (var root in Plan.AllRenderRoots)
            {
                if (!root.Built)
                {
                    RebuildContents(root, context);
                }
            }
        }

        /// <summary>
        /// Makes sure the root's lists exist, then rebuilds with them as targets.
        /// </summary>
        public void RebuildContents(IIfcProductRoot renderRoot, RenderContext context)
        {
            renderRoot.EnsureDisplayListsCreated(context.DDC);

            var dHidden = renderRoot.HiddenDisplayList;
            var dTransparent = renderRoot.TransparentDisplayList;
            var dSolid = renderRoot.SolidDisplayList;

            // IfcProduct.ClearRendered is called before and after the rebuild.
            MiviVan.IFC2x3.IfcProduct.ClearRendered();
            RebuildContents(context, renderRoot, dHidden, dTransparent, dSolid);
            MiviVan.IFC2x3.IfcProduct.ClearRendered();
        }

        /// <summary>
        /// Records the root's nodes into its display lists. While quick-saving, all three of the
        /// root's lists point to solid for the duration and are restored afterwards.
        /// </summary>
        internal void RebuildContents(RenderContext context, IIfcProductRoot renderRoot, DisplayList hidden, DisplayList transparent, DisplayList solid, bool forSavingOnly = false)
        {
            Plan.View portal = this.Plan.PlanView;

            portal.Building = true;

            var dHidden = renderRoot.HiddenDisplayList;
            var dTransparent = renderRoot.TransparentDisplayList;
            var dSolid = renderRoot.SolidDisplayList;
            // Quick-saving sends every kind of content into the one solid list.
            if (context.QuickSaving)
            {
                renderRoot.HiddenDisplayList = solid;
                renderRoot.TransparentDisplayList = solid;
                renderRoot.SolidDisplayList = solid;
            }

            var ddc = context.DDC;
            ddc.SolidDisplayList = solid;
            // The transparent list is pushed when there is one, otherwise the solid list.
            context.PushDisplayList(transparent ?? solid);

            IDC dc = ddc.dc;
            dc.PushTransform(55);
            dc.Transform = Matrix.Identity;

            // When the transparent list is also the solid list, it is begun and ended only once.
            solid.Begin();
            if (transparent != null && transparent != solid)
            {
                transparent.Begin();
            }
            RenderAsSubNodes(context, new INode[] { (INode)renderRoot });

            // The transparent list ends before the solid one.
            if (transparent != null && transparent != solid)
            {
                transparent.End(portal);
                solid.End(portal);
            }
            else solid.End(portal);

            context.PopDisplayList();
            // Marked built here, so EnsureDisplayListsBuilt skips the root until it is marked
            // unbuilt again.
            renderRoot.Built = true;

            dc.PopTransform(55);

            // Restores the lists swapped in for quick-saving.
            if (context.QuickSaving)
            {
                renderRoot.HiddenDisplayList = dHidden;
                renderRoot.TransparentDisplayList = dTransparent;
                renderRoot.SolidDisplayList = dSolid;
                context.DDC.SolidDisplayList = null;
            }

            context.DDC.SolidDisplayList = null;
            portal.Building = false;
        }

        /// <summary>
        /// Creates both support textures the first time and hands them to the context.
        /// </summary>
        private void CreateSupportTextures(DDC ddc)
        {
            if (randomNormalsTex == null)
            {
                randomNormalsTex = ddc.NewTexture("RandomUnitNormals");
                ddc.dc.RandomNormalsTexture = randomNormalsTex.ptr;
                randomStippleTex = ddc.NewTexture("RandomStipple");
                ddc.dc.RandomStippleTexture = randomStippleTex.ptr;
            }
        }

        /// <summary>
        /// Grows while W is held and returns to 1 when it is released.
        /// </summary>
        private float magnificationReached = 1;

        /// <summary>
        /// The lists drawn this frame, in order; an ID's top byte minus one indexes it.
        /// </summary>
        private List<DisplayList> depthRenderedLists = new List<DisplayList>();

        /// <summary>
        /// Draws the portal or, for a picking render, hit-tests it. The GPU label pushed here is
        /// popped in finally, even on an early return or an error.
        /// </summary>
        protected override void Render(RenderContext context)
        {
            var plan = Plan;
            if (plan?.CurrentCluster == null) return;

            context.DDC.dc.GpuPush("ViewPort Render");
            try
            {
                DDC ddc = context.DDC;

                // The cameras must exist before any matrices are built; render tests start on the
                // first call.
                bool firstTime = InitCameras(ddc);
                if (firstTime) renderTests?.Init(this);

                // A HUD-only frame leaves the 3D contents undrawn.
                if (plan.RenderHUDOnly) return;

                Size pixelSize = plan.RenderSize;
                // A view 1 pixel or less across is not drawn, which keeps the aspect ratio and the
                // per-height scale finite.
                if (pixelSize.Width <= 1 || pixelSize.Height <= 1) return;


                // A picking render hit-tests the contents, along a ray when the plan gives one.
                if (plan.RenderingForPicking)
                {
                    var dc = context.DDC.dc;
                    HitTestContents(dc, plan.RenderingForPickingWorldToRay);
                }
                else
                {
                    if (zoomOnCursor)
                        RenderInner(context, ZoomOnCursorTest());
                    else
                        RenderInner(context, null);
                }

            }
            catch (Exception ee)
            {
                Plan.View.ShowException(ee);
            }
            finally
            {
                // The texture context is cleared on every exit.
                plan.PlanView.TexAndColourManager.TextureContext = null;

                context.DDC.dc.GpuPop();  // ViewPort Render
            }
        }

        /// <summary>
        /// Null unless W is held.
        /// </summary>
        private ZoomDetails ZoomOnCursorTest()
        {
            ZoomDetails zoom = null;
            if (Win32.Pressed(Keys.W))
            {
                // Each frame multiplies by 1.02, so about 35 frames double the magnification
                // (1.02^35 ≈ 2.0).
                magnificationReached *= 1.02f;
                Vector2 aroundPick = PlanView.PointToClient(Cursor.Position);
                zoom = new ZoomDetails()
                {
                    magnificationBoost = magnificationReached,
                    aroundPick = aroundPick
                };

                PlanView.RequestRepaint();
            }
            else
            {
                // Releasing W resets the magnification.
                magnificationReached = 1;
            }

            return zoom;
        }

        /// <summary>
        /// Where to magnify, in client pixels, and by how much.
        /// </summary>
        public class ZoomDetails
        {
            public Vector2 aroundPick;
            public float magnificationBoost = 1;
        }
        /// <summary>
        /// Returns the list's 1-based position, the number its ID pixels carry: the first list gets
        /// 1, decoded as index 0.
        /// </summary>
        public int IncludeInDepthRenderedLists(DisplayList dList)
        {
            depthRenderedLists.Add(dList);
            return depthRenderedLists.Count;
        }

        /// <summary>
        /// Orthographic views get Ortho; pattern dimensionality 2 or 3 adds the matching pattern
        /// flag, and other values add none.
        /// </summary>
        private RenderFlags BasicFlags
        {
            get
            {
                var renderFlags = RenderFlags.None;
                if (!perspective)
                    renderFlags |= RenderFlags.Ortho;
                switch (PlanView.PatternDimensionality)
                {
                    case 2:
                        renderFlags |= RenderFlags.Pattern2D;
                        break;
                    case 3:
                        renderFlags |= RenderFlags.Pattern3D;
                        break;
                }

                return renderFlags;
            }
        }

        /// <summary>
        /// Draws the shown late things of a solid list into the Tool3D list, in the frame of the
        /// root's quick-load placed at the current cluster's solar position.
        /// </summary>
        void RenderLateThings(DisplayList dList, RenderContext context, IfcQuickLoad quickLoad)
        {
            var lateThings = dList?.LateRenderThings;
            if (lateThings == null || !lateThings.Any()) return;

            // The late things are moved into the node tree once, on the first draw.
            MoveLateThingsIntoHierarchy(dList, quickLoad);

            var ddc = context.DDC;
            ddc.PushDisplayList(PlanView.Tool3DDisplayList, context);

            // Built as the inverse of the simulated model-to-world, translated by the cluster's
            // solar position, then inverted again.
            WideMatrix43 m2v = quickLoad.SimulatedModelToWorld.Inverted.Translate(Plan.CurrentCluster.SolarPosition).Inverted;
            foreach (var eam in dList.LateRenderThings)
            {
                if (eam.Show)
                    eam.RenderLate(context, m2v, Plan.RenderSize);
            }

            ddc.PopDisplayList(context);
        }

        /// <summary>
        /// Gathers a list's late things under one container appended to the quick-load's project
        /// node.
        /// </summary>
        private static void MoveLateThingsIntoHierarchy(DisplayList dList, IfcQuickLoad quickLoad)
        {
            // move late things into the hierarchy under the project
            var things = dList.LateRenderThings;
            if (things == null || !things.Any()) return;
            // A first thing that already has a parent means the move was done before.
            if (things[0].Parent != null) return;

            // The project node is the first descendant whose class maps to IIfcProject.
            var projPlace = quickLoad.Descendants.FirstOrDefault(stub => typeof(IIfcProject).IsAssignableFrom(stub.ClassID.ApexType()));
            var late = new LateThingsContainer();
            // Each thing's parent becomes the container, and the container's parent the project
            // node.
            late.Nodes = things.ToArray();
            foreach (var tah in things)
            {
                tah.Parent = late;
            }
            projPlace.Nodes = projPlace.Nodes.Concat(new[] { late }).ToArray();
            late.Parent = projPlace;
        }

        [ApexResource(ClassID.LateThingsContainer)]
        class LateThingsContainer : IfcNonFileNode
        {
            public override string ToString()
            {
                return "Late Things";
            }
        }
        /// <summary>
        /// The two measurement lists are created once and refilled each frame.
        /// </summary>
        private void PlaceMeasurements(RenderContext context, DDC ddc)
        {
            if (MeasurementDisplayList == null)
                MeasurementDisplayList = ddc.NewDisplayList("measurements", DisplayState.Solid);
            if (ClippedMeasurementDisplayList == null)
                ClippedMeasurementDisplayList = ddc.NewDisplayList("clipped measurements", DisplayState.Solid);

            // Begin and End bracket the manager's placement into both lists.
            MeasurementDisplayList.Begin();
            ClippedMeasurementDisplayList.Begin();

            var pv = Plan.PlanView;
            pv.MeasurementManager.PlaceMeasurements(context, MeasurementDisplayList, ClippedMeasurementDisplayList);
            MeasurementDisplayList.End(pv);
            ClippedMeasurementDisplayList.End(pv);
        }

        /// <summary>
        /// Draws the unclipped measurements with clipping off, then the clipped ones under the user
        /// clip planes.
        /// </summary>
        private void RenderMeasurements(RenderContext context, IDC dc, RenderFlags renderFlags)
        {
            void render(DisplayList dList)
            {
                // Each list draws into the diffuse buffer only; the full G-buffer set is bound
                // again afterwards.
                context.DDC.SetRenderTarget(renderTargets.GBuffers[0], renderTargets.portalDS);
                Set3DLens(null, dc, dList);
                Matrix44 worldToPick = WorldToPick;
                dc.RebuildDisplayListDrawCalls(dList.ptr, ref worldToPick, false);
                dc.RenderDisplayList(dList.ptr, safeFillColour, renderFlags,
                    DisplayState.Solid, IncludeInDepthRenderedLists(dList));
                // Rebinds all G-buffers without clearing; the clear colour passed is
                // safeFillColour's low 24 bits.
                context.DDC.SetGBuffers(renderTargets.GBuffers, renderTargets.portalDS, false, false, safeFillColour & 0xFFFFFF,
                    PlanView.StencilDefault);
            }

            // Lists with no meshes are skipped.
            if (MeasurementDisplayList.MeshCount > 0)
            {
                dc.SetWorldUserClipPlanes(null, 0);
                render(MeasurementDisplayList);
            }

            // The planes are applied whether or not the clipped list has meshes, so they stay set
            // for what is drawn next.
            ApplyUserClipPlanes(dc);
            if (ClippedMeasurementDisplayList.MeshCount > 0)
            {
                render(ClippedMeasurementDisplayList);
            }
        }

        /// <summary>
        /// Binds the G-buffers with slot 0 redirected to the default target, so drawing lands on
        /// screen while the other slots still receive data. False without G-buffers.
        /// </summary>
        public bool UsePostSuperimposeRTs(DDC ddc)
        {
            if (renderTargets.GBuffers == null) return false;
            var oldGBuffers = new RenderTargetWrapper[renderTargets.GBuffers.Length];
            // A copy of the array: the portal's own G-buffer array is left as it was.
            Array.Copy(renderTargets.GBuffers, oldGBuffers, renderTargets.GBuffers.Length);
            oldGBuffers[0] = oldGBuffers[0].Copy();
            // Slot 0 is a copy of the wrapper whose pointer is swapped for the default target.
            oldGBuffers[0].ptr = ddc.dc.GetDefaultRenderTarget();
            ddc.SetGBuffers(oldGBuffers, renderTargets.portalDS, false, false, safeFillColour & 0xFFFFFF,
                PlanView.StencilDefault);
            // The copy's pointer is zeroed after binding, leaving only the binding in the context
            // pointing at the default target.
            oldGBuffers[0].ptr = IntPtr.Zero;
            return true;
        }

        /// <summary>
        /// Binds the portal's depth buffer alone; false when there is none yet.
        /// </summary>
        public bool UsePortalDS(DDC ddc)
        {
            if (renderTargets.portalDS == null) return false;
            ddc.dc.SetDepthBuffer(renderTargets.portalDS.ptr);
            return true;
        }

        /// <summary>
        /// Accumulates the transparent lists into G-buffer slots 3 and 4, then composites them over
        /// the default target.
        /// </summary>
        private void OITRender(DDC ddc, IDC dc)
        {
            dc.GpuPush("transparency list (OIT mode)");
            ddc.SetGBuffers(renderTargets.GBuffers, renderTargets.portalDS, false, false, safeFillColour & 0xFFFFFF,
                PlanView.StencilDefault);
            // The colour sum starts black and the weight sum at 0.
            ddc.dc.ClearRenderTargetTexture(renderTargets.GBuffers[3].ptr, ColourExtensions.ARGB(Color.Black));
            ddc.dc.ClearRenderTargetTexture(renderTargets.GBuffers[4].ptr, 0);
            // Turns on per-object transparency before the lists draw.
            dc.PerObjectTransparency(true);

            foreach (var renderRoot in Plan.CurrentClusterRenderRoots)
            {
                if (renderRoot is IfcQuickLoad ql && !ql.Show)
                    continue;

                Set3DLens(renderRoot, dc, renderRoot.TransparentDisplayList);
                dc.RenderDisplayList(renderRoot.TransparentDisplayList.PipeInto.ptr, safeFillColour,
                    RenderFlags.UncappedClips | BasicFlags | (Sketching ? RenderFlags.LowResolution : 0) |
                    (GrowthSimulationTime != null ? RenderFlags.GrowthSimulation : 0), DisplayState.Transparent);
            }

            // SSAO is switched off for the compositing that follows.
            dc.SSAO = 0;
            dc.GpuPop();

            dc.GpuPush("transparency copyback");
            ddc.SetDefaultRenderTargets();

            dc.ApplyFlatMatrices();

            // Slot 3 is the colour sum and slot 4 the weight sum, read by the mrt_Transparency
            // pass.
            renderTargets.GBuffers[3].Use();
            renderTargets.GBuffers[4].UseForAmbient();
            Vector2 scale = TheTextureTransform(dc, GBuffer.CumulativeDiffuse);
            ddc.Colour(Color.White);
            dc.BlitRenderTarget(0f, 0f, 1, 1, mrt_Transparency, scale);

            dc.GpuPop();
        }

        /// <summary>
        /// Sets the lens of view, camera and the root's additional model transform on a list, or on
        /// a throwaway lens when force is set.
        /// </summary>
        public void Set3DLens(IIfcProductRoot renderRoot, IDC dc, DisplayList dList, bool force = false)
        {
            var ql = renderRoot as IfcQuickLoad;
            // Roots other than IfcQuickLoad use the identity.
            Matrix44 am2w = renderRoot is IfcQuickLoad ? ql.SimulatedAdditionalModelToWorld.Narrow : Matrix44.Identity;
            // force applies a lens not tied to any list; otherwise the lens is stored on the
            // list's PipeInto.
            if (force)
                dc.ApplyDisposableLens(WorldToView, worldToCamera, am2w, perspective);
            else
                dc.SetLens(dList.PipeInto.ptr, WorldToView, worldToCamera, am2w, perspective, false);
        }

        bool updateShadows = true;
        public bool UpdateShadows
        {
            get => updateShadows;
            set
            {
                if (updateShadows != value)
                {
                    updateShadows = value;
                    PlanView.RequestRepaint();
                }
            }
        }

        internal partial class Transforms
        {
            public WideMatrix43 WorldToCamera { get; set; }

            public WideMatrix44 WorldToView { get; set; }

            public WideMatrix44 WorldToPick { get; private set; }

            public Matrix44 WorldToPickNarrow { get; private set; }

            internal WideMatrix44 ViewToWorld { get; set; }

            public Matrix44 ViewToPickNarrow { get; private set; }

            public WideMatrix44 PickToWorld { get; private set; }

            public WideMatrix44 PickToCameraWide => PickToWorld * new WideMatrix44(WorldToCamera);

            public WideMatrix44 CameraToPick => PickToCameraWide.Inverted;

            /// <summary>
            /// Sets the camera and view matrices and derives the pick matrices from them.
            /// </summary>
            internal void Derive(in WideMatrix43 worldToCamera, in WideMatrix44 worldToView, in Matrix44 viewToPick)
            {
                WorldToCamera = worldToCamera;
                WorldToView = worldToView;
                // ViewToWorld is the inverse of the view matrix.
                ViewToWorld = worldToView.Inverted;
                ViewToPickNarrow = viewToPick;
                // WorldToPick is the view followed by view-to-pick; PickToWorld is its direct
                // inverse.
                WorldToPick = worldToView * new WideMatrix44(viewToPick);
                WorldToPickNarrow = WorldToPick.Narrow;
                PickToWorld = WorldToPick.Inverted;
            }

            public Transforms()
            {
            }

            /// <summary>
            /// A separate object, so reassigning the source's properties later leaves this one
            /// alone; RenderShadowMap keeps one as shadowMatrices.
            /// </summary>
            public Transforms(Transforms other)
            {
                WorldToCamera = other.WorldToCamera;
                WorldToView = other.WorldToView;
                WorldToPick = other.WorldToPick;
                WorldToPickNarrow = other.WorldToPickNarrow;
                ViewToWorld = other.ViewToWorld;
                ViewToPickNarrow = other.ViewToPickNarrow;
                PickToWorld = other.PickToWorld;
            }

            /// <summary>
            /// As ViewPort3D.Set3DLens, but from these matrices and with the lens's last flag set
            /// to true.
            /// </summary>
            public void Set3DLens(IIfcProductRoot renderRoot, IDC dc, DisplayList dList, bool perspective, bool force = false)
            {
                var ql = renderRoot as IfcQuickLoad;
                Matrix44 am2w = renderRoot is IfcQuickLoad ? ql.SimulatedAdditionalModelToWorld.Narrow : Matrix44.Identity;
                if (force)
                    dc.ApplyDisposableLens(WorldToView.Narrow, WorldToCamera.Narrow, am2w, perspective);
                else
                    dc.SetLens(dList.PipeInto.ptr, WorldToView.Narrow, WorldToCamera.Narrow, am2w, perspective, true);
            }
        }

        /// <summary>
        /// A snapshot of an ID rendering, with the lists in the order their numbers were given, so
        /// that later box queries need no new rendering.
        /// </summary>
        internal class CachedRenderedIDs
        {
            internal int[] pixels;
            internal Plan.View.PixelsEventArgs args;
            internal List<DisplayList> displayLists;

            public CachedRenderedIDs(Plan.View.PixelsEventArgs args, List<DisplayList> solidLists)
            {
                // Copies Height × pitch ints out of args.Pixels, so later reads do not touch that
                // pointer.
                int pitchSize = (int)(args.PitchInBytes / 4);
                pixels = new int[(long)args.Height * pitchSize];
                System.Runtime.InteropServices.Marshal.Copy(args.Pixels, pixels, 0, (int)args.Height * pitchSize);
                this.args = args;
                // A copy of the list, in the same order as the IDs were numbered.
                displayLists = new List<DisplayList>(solidLists);
            }

            public static IEnumerable<IfcStub> GetStubsWithinArea(DDC ddc, Plan plan,
                in WideVector2 pickDragStart, in WideVector2 pickDragEnd, bool shallowSelection,
                bool discardPartiallyContainedProducts, float? tGrowth, ref CachedRenderedIDs cachedRenderIDs)
            {
                var portal = plan.Portal;
                IEnumerable<IfcStub> unobscuredStubs;
                // Shallow selection takes only stubs with pixels showing in the box; deep
                // selection takes every stub not hidden in the shown roots.
                if (shallowSelection)
                {
                    WideRange2 pickRange = new WideRange2(pickDragStart);
                    pickRange.Include(pickDragEnd);

                    List<IfcStub> stubs = portal.GetIDsWithinBox(ddc, pickRange, ref cachedRenderIDs);
                    plan.AddDebugLine(stubs.Count + " unobscuredStubs prefilter");
                    plan.AddDebugLine(stubs.Count + " unobscuredStubs prefilter");
                    unobscuredStubs = stubs;
                }
                else
                {
                    unobscuredStubs = plan.CurrentClusterRenderRoots
                        .Cast<IfcQuickLoad>()
                        .Where(ql => ql.Show)
                        .SelectMany(root => root.AllNodes(Meshness.Yes))
                        .OfType<IfcStub>()
                        .Where(stub => !stub.IsHidden);
                }

                // Both kinds are then filtered by the drag's world planes and the user clip
                // planes; partly contained products stay unless discardPartiallyContainedProducts
                // is set.
                var pickPlanes = portal.PickAABBToWorldPlanes(pickDragStart, pickDragEnd);
                var stubs2 = IfcStub.FilterByWorldPlanes(plan.PlanView, unobscuredStubs,
                    portal.WorldUserClipPlanes.ToArray(),
                    pickPlanes, !discardPartiallyContainedProducts,
                    tGrowth);
                return stubs2;
            }
        }

        /// <summary>
        /// Holds the portal's G-buffers, the ambient pair, a single-sample copy target and the
        /// depth buffer. Slots follow the GBuffer values, and each group is created when it is
        /// null.
        /// </summary>
        public class RenderTargets
        {
            private RenderTargetWrapper[] gBuffers;
            public RenderTargetWrapper ambientEvenRT;
            public RenderTargetWrapper ambientOddRT;
            public RenderTargetWrapper portalSingleSampleRT;
            public DepthAndStencilWrapper portalDS;

            public RenderTargetWrapper[] GBuffers
            {
                get => gBuffers;
                set => gBuffers = value;
            }

            /// <summary>
            /// Frees and forgets both ambient targets; CreateRenderTargets makes them again.
            /// </summary>
            public void ForgetAmbientRenderTargets()
            {
                ambientEvenRT?.DestroyUnmanaged();
                ambientEvenRT = null;
                ambientOddRT?.DestroyUnmanaged();
                ambientOddRT = null;
            }

            public void ClearGBuffers(IDC dc)
            {
                if (GBuffers != null)
                {
                    foreach (RenderTargetWrapper gBuffer in GBuffers)
                    {
                        if (gBuffer != null)
                            dc.ClearRenderTargetTexture(gBuffer.ptr, 0);
                    }
                }
            }

            /// <summary>
            /// Always drops the ambient pair; a full drop also frees the G-buffers, the
            /// single-sample target and the depth buffer.
            /// </summary>
            public void ForgetRenderTargets(bool ambientOnly)
            {
                ForgetAmbientRenderTargets();
                // ambientOnly keeps the main targets, which the ambient pair does not depend on.
                if (ambientOnly)
                    return;

                if (GBuffers != null)
                {
                    foreach (RenderTargetWrapper gBuffer in GBuffers)
                    {
                        if (gBuffer != null)
                            gBuffer.DestroyUnmanaged();
                    }
                }

                GBuffers = null;
                portalSingleSampleRT?.DestroyUnmanaged();
                portalSingleSampleRT = null;
                portalDS?.DestroyUnmanaged();
                portalDS = null;
            }

            /// <summary>
            /// Existing targets are kept whatever resolution is passed, so a new size needs
            /// ForgetRenderTargets first.
            /// </summary>
            public void CreateRenderTargets(DDC ddc, in Vector2 res, bool MRT, ViewPort3D portal)
            {
                ddc.dc.GpuPush("CreateRenderTargets");
                string prefix = "Portal";
                int samples = ddc.dc.Samples;
                if (GBuffers == null)
                {
                    // The multi-target layout fills slots 0, 1, 3 and 4; slot 2 stays null.
                    if (MRT)
                    {
                        GBuffers = new RenderTargetWrapper[5];
                        GBuffers[3] = ddc.NewRenderTarget($"{prefix} G Cumulative Diffuse RT x{samples}", (int)res.X, (int)res.Y, samples, (int)GBuffer.CumulativeDiffuse);
                        GBuffers[4] = ddc.NewRenderTarget($"{prefix} G Alpha RT x{samples}", (int)res.X, (int)res.Y, samples, (int)GBuffer.CumulativeWeight);
                        GBuffers[0] = ddc.NewRenderTarget($"{prefix} G Diffuse RT x{samples} ", (int)res.X, (int)res.Y, samples, (int)GBuffer.Diffuse);
                        GBuffers[1] = ddc.NewRenderTarget($"{prefix} G Normal RT x{samples}", (int)res.X, (int)res.Y, samples, (int)GBuffer.NormalsDepthID);
                    }
                    else
                    {
                        GBuffers = new RenderTargetWrapper[1];
                        GBuffers[0] = ddc.NewRenderTarget($"{prefix} Offscreen Colour RT x{samples}", (int)res.X, (int)res.Y, samples, (int)GBuffer.Diffuse);
                    }
                }

                // The ambient targets are single-sampled at the full resolution;
                // UseFractionOfAmbientRTs narrows the area actually drawn.
                if (ambientEvenRT == null)
                {
                    Vector2 ambientRes = res;
                    int width = (int)ambientRes.X;
                    int height = (int)ambientRes.Y;
                    ambientEvenRT = ddc.NewRenderTarget("Ambient even RT x1", width, height, 1, (int)GBuffer.Ambient);
                    ambientOddRT = ddc.NewRenderTarget("Ambient odd RT x1", width, height, 1, (int)GBuffer.Ambient);
                }

                // The depth buffer and the single-sample target are created together, keyed on the
                // depth buffer.
                if (portalDS == null)
                {
                    portalSingleSampleRT = ddc.NewRenderTarget(prefix + " Single Sample RT", (int)res.X, (int)res.Y, 1, (int)GBuffer.Diffuse);
                    portalDS = ddc.NewDepthAndStencil($"{prefix} DS x{samples}", (int)res.X, (int)res.Y, samples);
                }

                ddc.dc.GpuPop();
            }
        }

        private class CameraInterpolation
        {
            private Vector3 fromScale;
            private Vector4 fromQuat;
            private Vector3 fromPos;
            private Vector3 toScale;
            private Vector4 toQuat;
            private Vector3 toPos;

            /// <summary>
            /// Both poses are split into scale, rotation as a quaternion, and position.
            /// </summary>
            public CameraInterpolation(in Matrix44 from, in Matrix44 to)
            {
                Matrix.Decompose(from, out fromScale, out fromQuat, out fromPos);
                Matrix.Decompose(to, out toScale, out toQuat, out toPos);
            }

            /// <summary>
            /// Scale and position blend linearly and rotation by slerp: t 0 gives the first pose
            /// and t 1 the second.
            /// </summary>
            public Matrix44 Lerp(double t)
            {
                Vector3 scale = fromScale.Lerp(toScale, t);
                Vector4 quat = fromQuat.Slerp(toQuat, t);
                Vector3 pos = fromPos.Lerp(toPos, t);
                WideMatrix43 recomposed = Matrix.Recompose(scale, quat, pos);
                return new Matrix44(in recomposed);
            }
        }

        /// <summary>
        /// The values are both G-buffer slot indices, for 0 to 4, and format codes passed to
        /// NewRenderTarget.
        /// </summary>
        private enum GBuffer
        {
            Diffuse = 0,
            NormalsDepthID = 1,
            Ambient = 2,
            CumulativeDiffuse = 3,
            CumulativeWeight = 4,
            Depth = 5,
            ID = 6,
            CubeMap = 7,
            ShadowMap = 8,
        }

        /// <summary>
        /// One ID pixel's origin: where it was read, the node and the primitive decoded from it.
        /// </summary>
        internal struct PixelProvenance
        {
            public Point pickPos;
            public DisplayList dList;
            public Node node;
            public uint primitive;
        }
    }
}

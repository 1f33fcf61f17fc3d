/*
 * Base for drag tools that move things along one degree of freedom. Init records the grip point in
 * world space and hooks ApplyLastTransform to the plan view's render-starting event. As the mouse
 * moves, Process turns the cursor's travel since the press into a transform and stores it as
 * pending. Just before each render, ApplyLastTransform passes that transform to the derived
 * TransformAll. OnUp unhooks the event.
 */
using MiviVan;
using static Apex.Plan;
using System;
using System.Collections.Generic;

namespace Apex
{
    internal abstract partial class IAlignCamera : ICamera
    {
        /// <summary>
        /// Chooses both the branch taken in Process and the speed set in the constructor.
        /// </summary>
        protected AlignCameraDOF dof;
        protected WideVector3 startGripWorld;
        protected WideVector3 startDragWorld;
        /// <summary>
        /// The transform most recently passed to TransformAll; it starts as identity.
        /// </summary>
        protected WideMatrix43 lastTransform = WideMatrix43.Identity;
        /// <summary>
        /// True when the press hit nothing or the viewport itself, so the grip was estimated from
        /// nearby depth.
        /// </summary>
        protected bool backgroundGuess;

        public const int WHEEL_DELTA = 120;

        private Plane? activePlane;
        /// <summary>
        /// Set once a floor drag falls back to the grip plane; from then on, vertical mouse travel
        /// is ignored for the rest of this drag.
        /// </summary>
        private bool discardMouseY;
        protected WideVector2 nearbyPick;
        protected WideVector2 lastPickPos;
        protected IfcStub attachedStub;
        protected double speed;
        protected Vector2 milesSinceLastMouseWheel;
        
        public IAlignCamera(AlignCameraDOF dof)
        {
            this.dof = dof;
            milesSinceLastMouseWheel = new Vector2(0, 0);
            // In Process, speed scales only the two rotations. At 0.005 radians per pixel, 200
            // pixels of travel turn about one radian; the other freedoms keep 0.03.
            if (dof == AlignCameraDOF.Yaw || dof == AlignCameraDOF.Clock)
                speed = 0.005;
            else
                speed = 0.03;
        }

        /// <summary>
        /// Set by Process and used once by ApplyLastTransform, so several moves between renders
        /// apply only the latest one; null means nothing new.
        /// </summary>
        private WideMatrix43? pendingTransform;
        private void ApplyLastTransform(object sender, EventArgs args)
        {
            if (pendingTransform == null)
                return;
            TransformAll(pendingTransform.Value);
            lastTransform = pendingTransform.Value;
            pendingTransform = null;
            PreventOrthoClipping();
        }

        protected abstract void TransformAll(in WideMatrix43 transform);

        /// <summary>
        /// The grip is the picked point (or a point at the scene's depth under the cursor); the
        /// drag transform is applied before each render until the button comes up.
        /// </summary>
        public override bool Init(PickInfo pick)
        {
            CameraInit(pick);
            lastPickPos = startPick;
            nearbyPick = startPick;
            // When the press hit the background, GetWorldPosNearPick supplies the grip and also
            // sets nearbyPick.
            backgroundGuess = pick.Node == null || pick.Node == portal;
            startGripWorld = backgroundGuess ? portal.GetWorldPosNearPick(new System.Drawing.Point((int)startPick.X, (int)startPick.Y), out nearbyPick) : pick.WorldPos.Wide;
            startDragWorld = startGripWorld;
            // Each Init adds one handler, and OnUp must remove it.
            PlanView.OnRenderStarting += ApplyLastTransform;
            if (camOld is GeneralCamera genCamOld)
                genCamOld.BackedOut += GeneralCamera_BackedOut;
            // Makes this tool the portal's camera for the length of the drag.
            portal.Camera = this;
            return true;
        }

        /// <summary>
        /// Turns the mouse's travel since the press into the transform of the degree of freedom:
        /// a turn about the upright or the view axis through the grip, or a move of the grip up
        /// and down, over the floor or in the camera plane. The other freedoms are the tools' own.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var visual = winBits.PointToClient(freeMouse.RawToVisual());
            var pickPos = new WideVector2(visual.X, visual.Y);
            // Pins vertical travel to the press height after the floor drag has fallen back to the
            // grip plane.
            if (discardMouseY)
                pickPos.Y = startPick.Y;
            // An unchanged position returns early, so no transform is stored and no repaint is
            // requested.
            if (pickPos.X == lastPickPos.X && pickPos.Y == lastPickPos.Y)
                return;
            lastPickPos = pickPos;
            var transform = WideMatrix43.Identity;
            WideVector3 worldPos;
            switch (dof)
            {
                case AlignCameraDOF.Yaw:
                    // Moves the grip to the origin, turns about world up by pixels times speed,
                    // then moves it back, so the grip stays where it is. For example, 100 pixels
                    // to the right at 0.005 gives 0.5 radians.
                    transform = WideMatrix43.Translated(-startGripWorld).Then(WideMatrix43.Rotated((pickPos.X - startPick.X) * speed, new WideVector3(0, 1, 0), false)).Translate(startGripWorld);
                    break;
                case AlignCameraDOF.Clock:
                    // Same pattern as Yaw, but the axis is the camera's Z direction in world
                    // space.
                    transform = WideMatrix43.Translated(-startGripWorld).Then(WideMatrix43.Rotated((pickPos.X - startPick.X) * speed, ZDirectionWorld, true)).Translate(startGripWorld);
                    break;
                case AlignCameraDOF.ElevationGrip:
                case AlignCameraDOF.ElevationVariableSpeed:
                    // The grip follows the vertical line through it; if no point is found, the
                    // transform stays identity.
                    if (GetElevationDragWorld(pickPos, out worldPos))
                        transform = WideMatrix43.Translated(worldPos - startGripWorld);
                    break;
                case AlignCameraDOF.FloorPlaneGrip:
                case AlignCameraDOF.FloorPlaneVariableSpeed:
                    if (GetFloorDragWorldPlane(pickPos, out worldPos) != null)
                        transform = WideMatrix43.Translated(worldPos - startGripWorld);
                    break;
                case AlignCameraDOF.CameraPlane:
                    // A plane facing the camera that passes through the grip.
                    var cameraPlane = WorldToCameraWide.Inverted.XYPlane;
                    cameraPlane.PassThrough(startGripWorld);
                    if (GetPlaneDragWorld(pickPos, cameraPlane, out worldPos))
                        transform = WideMatrix43.Translated(worldPos - startGripWorld);
                    break;
                default:
                    return;
            }
            // Each transform is measured from the press, not from the last move, so it replaces
            // the previous one.
            pendingTransform = transform;
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Where the ray under the pick position meets the plane; false when it runs along it.
        /// </summary>
        protected bool GetPlaneDragWorld(in WideVector2 pickPos, in Plane plane, out WideVector3 worldPos)
        {
            // t is measured along origin to origin + direction. When it is null, the ray runs
            // along the plane, and worldPos falls back to the grip.
            portal.PickToWorldSpaceRay(pickPos, out WideVector3 origin, out WideVector3 direction, true);
            var t = plane.ParametricLineIntersect(origin, origin + direction);
            worldPos = t.HasValue ? origin + direction * t.Value : startGripWorld;
            return t.HasValue;
        }

        /// <summary>
        /// The point of the line through the grip along the direction that comes nearest the ray
        /// under the pick position.
        /// </summary>
        protected bool GetDirectionDragWorld(in WideVector2 pickPos, out WideVector3 worldPos, in WideVector3 direction)
        {
            // Finds the point on the line through the grip, along d, that lies closest to the ray.
            // The formula takes both d and ray as unit length. For d up and a horizontal ray, b is
            // 0 and s is origin.Y - grip.Y, so worldPos sits at the ray's height. Near-parallel
            // lines return false and keep the grip.
            portal.PickToWorldSpaceRay(pickPos, out WideVector3 origin, out WideVector3 ray, true);
            var d = direction.Normalized;
            var w = startGripWorld - origin;
            double b = d.Dot(ray), denominator = 1 - b * b;
            worldPos = startGripWorld;
            if (Math.Abs(denominator) < 1e-12)
                return false;
            var s = (b * w.Dot(ray) - w.Dot(d)) / denominator;
            worldPos = startGripWorld + d * s;
            return true;
        }

        private WideMatrix43 WorldToCameraWithoutTilt()
        {
            // Removes the first of the YZX angles, taken from the decomposed rotation, by rotating
            // about X; translation is dropped.
            WideMatrix43 w2c = WorldToCameraWide;
            w2c.Decompose(out _, out WideVector4 quaternionRotation, out _);
            WideVector3 originalDirection = quaternionRotation.GetQuaternionAnglesYZX();
            w2c = WorldToCameraWide;
            return w2c.Untranslated.RotateX(-originalDirection[0]);
        }
        protected virtual WideMatrix43? OriginalTip()
        {
            return null;
        }

        private bool grid;
        /// <summary>
        /// Setting Grid requests a repaint, so the change shows.
        /// </summary>
        public bool Grid { get { return grid; } set { grid = value; PlanView.RequestRepaint(); } }
        
        protected Plane? GetFloorDragWorldPlane(WideVector2 pickPos, out WideVector3 worldPos)
        {
            // Horizontal plane at grip height, with its normal pointing down.
            Plane xzPlane = new Plane(new WideVector3(0, -1, 0), new WideVector3(0, startGripWorld.Y, 0), false);
            if (GetPlaneDragWorld(pickPos, xzPlane, out worldPos))
                return xzPlane;

            // The ray misses the floor plane, so only horizontal travel is used from now on,
            // moving the grip within the flipped camera-facing plane through it.
            discardMouseY = true;
            pickPos.Y = startPick.Y;
            Plane gripPlane = WorldToCameraWide.Inverted.XYPlane.Flipped;
            gripPlane.PassThrough(startGripWorld);
            if (!GetPlaneDragWorld(pickPos, gripPlane, out worldPos))
                return null;
            return gripPlane;
        }
        protected bool GetElevationDragWorld(in WideVector2 pickPos, out WideVector3 worldPos)
        {
            return GetDirectionDragWorld(pickPos, out worldPos, new WideVector3(0, 1, 0));
        }

        internal override bool OnMouseWheel(float wheelNotchesTowardsScreen)
        {
            // The wheel is consumed and has no effect during an align drag.
            return true;
        }
        protected void GeneralCamera_BackedOut(object sender, EventArgs e)
        {
            // When the previous general camera backs out, this tool takes its matrix.
            WorldToCamera = camOld.WorldToCamera;
        }

        protected void PreventOrthoClipping()
        {
            PlanView.Plan.BoundingSpherePossiblyChanged = true;
        }

        protected abstract bool IrrelevantStub(IfcStub stub);
        protected abstract IEnumerable<IfcStub> RelevantStubs();
        public override bool OnUp()
        {
            // Without this removal, ApplyLastTransform would keep running on later renders.
            PlanView.OnRenderStarting -= ApplyLastTransform;
            return base.OnUp();
        }
    }
}

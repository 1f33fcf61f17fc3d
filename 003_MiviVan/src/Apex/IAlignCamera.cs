using MiviVan;
using static Apex.Plan;
using System;
using System.Collections.Generic;

namespace Apex
{
    internal abstract partial class IAlignCamera : ICamera
    {
        /// <summary>
        /// Rotation modes (Yaw, Clock) use a smaller speed than translations because their units
        /// are radians per mouse unit.
        /// </summary>
        protected AlignCameraDOF dof;
        protected WideVector3 startGripWorld;
        protected WideVector3 startDragWorld;
        protected WideMatrix43 lastTransform = WideMatrix43.Identity;
        protected bool backgroundGuess;

        public const int WHEEL_DELTA = 120;

        private Plane? activePlane;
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
            if (dof == AlignCameraDOF.Yaw || dof == AlignCameraDOF.Clock)
                speed = 0.005;
            else
                speed = 0.03;
        }

        /// <summary>
        /// A transform is stored here and applied just before rendering, so several mouse moves
        /// between frames cost one TransformAll.
        /// </summary>
        private WideMatrix43? pendingTransform;
        private void ApplyLastTransform(object sender, EventArgs args)
        {
            if (pendingTransform == null)
                return;
            TransformAll(pendingTransform.Value);
            // lastTransform is updated only after TransformAll succeeds, keeping the two in step.
            lastTransform = pendingTransform.Value;
            pendingTransform = null;
            PreventOrthoClipping();
        }

        protected abstract void TransformAll(in WideMatrix43 transform);

        private WideMatrix43 WorldToCameraWithoutTilt()
        {
            WideMatrix43 w2c = WorldToCameraWide;
            // Only the rotation is used; the re-read below starts from the unmodified matrix
            // again.
            w2c.Decompose(out _, out WideVector4 quaternionRotation, out _);
            WideVector3 originalDirection = quaternionRotation.GetQuaternionAnglesYZX();
            w2c = WorldToCameraWide;
            // Removes the tilt about X, leaving a camera that looks level with the same heading.
            return w2c.Untranslated.RotateX(-originalDirection[0]);
        }
        protected virtual WideMatrix43? OriginalTip()
        {
            return null;
        }

        private bool grid;
        public bool Grid { get { return grid; } set { grid = value; PlanView.RequestRepaint(); } }
        
        /// <summary>
        /// First tries a horizontal plane at the grip height; if the view ray misses it, e.g.
        /// looking along the horizon, falls back to a camera-facing plane through the grip and
        /// ignores vertical mouse motion.
        /// </summary>
        protected Plane? GetFloorDragWorldPlane(WideVector2 pickPos, out WideVector3 worldPos)
        {
            Plane xzPlane = new Plane(new WideVector3(0, -1, 0), new WideVector3(0, startGripWorld.Y, 0), false);
            if (GetPlaneDragWorld(pickPos, xzPlane, out worldPos))
                return xzPlane;

            discardMouseY = true;
            pickPos.Y = startPick.Y;
            Plane gripPlane = WorldToCamera.Inverted.XYPlane.Flipped;
            gripPlane.PassThrough(startGripWorld);
            if (!GetPlaneDragWorld(pickPos, gripPlane, out worldPos))
                return null;
            return gripPlane;
        }
        protected bool GetElevationDragWorld(in WideVector2 pickPos, out WideVector3 worldPos)
        {
            return GetDirectionDragWorld(pickPos, out worldPos, new WideVector3(0, 1, 0));
        }

        /// <summary>
        /// Wheel input is consumed and ignored while aligning.
        /// </summary>
        internal override bool OnMouseWheel(float wheelNotchesTowardsScreen)
        {
            return true;
        }
        protected void GeneralCamera_BackedOut(object sender, EventArgs e)
        {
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
            // Unsubscribes before the base OnUp so no pending transform is applied after the tool
            // ends.
            PlanView.OnRenderStarting -= ApplyLastTransform;
            return base.OnUp();
        }
    }
}

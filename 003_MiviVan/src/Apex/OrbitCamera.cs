/*
 * An orbit camera that turns the view around a pivot. The pivot is the plan view's trackball pivot
 * or, when none is set, a world point found near the pick, flagged as a background guess. Init
 * fixes the pivot, the starting angles and the signed turn speeds, then installs itself. Process
 * rebuilds the view from camOld and the mouse travel on each call. OnMouse watches chords: in
 * perspective, main-sub-sub-main zooms inside the picked product; otherwise a double press of the
 * sub button sets snap.
 */
using MiviVan;
using System.Windows.Forms;
using static Apex.Plan;

namespace Apex
{
    public class OrbitCamera : ICamera
    {
        internal bool perspective;

        /// <summary>
        /// Read only in Init, so a change takes effect on the next gesture.
        /// </summary>
        public static bool InvertOrbitX { get; set; }
        public static bool InvertOrbitY { get; set; }

        WideVector3 selectionCentreEye;
        WideVector3 initialAngles;
        WideVector3 selectionRayDirectionEye;

        WideVector3 initialSelectionPosWorld;
        WideVector3 initialCamPosWorld; 

        bool lookingUpInitially;

        double slowDown;
        double zoom;
        double zoomCancelling;
        double rollRemaining;

        double sidewaysSpeedX;
        double sidewaysSpeedY;

        bool snap;
        private bool backgroundGuess = false;

        private WideVector3 deviationCorrection;

        private string mainButton;
        private string subButton;

        public OrbitCamera(bool perspective, string mainButton)
        {
            // Main "r" gives "l", and any other main button gives "r".
            subButton = mainButton == "r" ? "l" : "r";
            this.perspective = perspective;
            this.mainButton = mainButton;
        }

        internal override void OnMouse(PickInfo pick)
        {
            var summary = Chord.LastSubChordSummary;
            if (perspective)
            {
                // With main "l" the chord reads "lrrl".
                if (summary == mainButton + subButton + subButton + mainButton)
                {
                    var p = pick.Node as IfcStub;
                    if (p != null)
                    {
                        // Only a pick that lands on an IfcStub zooms; any other node does nothing.
                        PlanView.ZoomInside(p.GlobalId);
                    }
                }
            }
            else
            {
                if (summary == subButton + subButton)
                {
                    snap = true;
                }
            }
            base.OnMouse(pick);
        }

        public override bool Init(PickInfo pick)
        {
            base.Init(pick);

            initialCamPosWorld = WorldPosWide;

            WideVector2 nearbyPick;
            if (!portal.GetCompensation(out slowDown, out nearbyPick))
            {
                return false;
            }

            initialSelectionPosWorld = PlanView.TrackballPivotWorld;
            // A squared length over 9e18, which is a length over 3e9, means no usable pivot.
            if (initialSelectionPosWorld.LengthSquared > 9e18f)
            {
                backgroundGuess = true;
                // The pick position is truncated to whole pixels, and startPick is replaced by the
                // point actually found.
                initialSelectionPosWorld = portal.GetWorldPosNearPick(new System.Drawing.Point((int)pick.PickPos.X, (int)pick.PickPos.Y), out startPick);
            }

            selectionCentreEye = worldToDerotatedCam.TransformCoord(initialSelectionPosWorld);
            selectionRayDirectionEye = GetRayDirectionEye(portal, PlanView.TrackballPickPos);

            Vector3 shl;
            Vector4 rot;
            Vector3 sh;

            Matrix.Decompose(worldToDerotatedCam.Narrow,
                    out shl, out rot, out sh);

            initialAngles = rot.GetQuaternionAnglesYXZ().Wide;
            lookingUpInitially = worldToDerotatedCam.ZDirection.Y > 0;

            rollRemaining = initialAngles.Roll;

            // At rotation speed 1, slowDown 1 and a system mouse speed of 10, each pixel turns
            // 0.005 × 10 = 0.05.
            sidewaysSpeedX = 0.005 * MouseLookCamera.UserRotationSpeed * slowDown * System.Windows.Forms.SystemInformation.MouseSpeed;
            sidewaysSpeedY = sidewaysSpeedX;
            if (InvertOrbitX)
            {
                sidewaysSpeedX = -sidewaysSpeedX;
            }
            if (InvertOrbitY)
            {
                sidewaysSpeedY = -sidewaysSpeedY;
            }
            portal.Camera = this;

            return true;
        }


        /// <summary>
        /// Turns the world about the upright through the pivot with the mouse's sideways travel,
        /// then tilts it about the camera's across axis through the pivot with the upward travel.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var travel = freeMouse.Poll;
            var pivot = initialSelectionPosWorld;
            // A yaw about the world vertical line through the pivot, applied before the gesture's
            // starting transform, so the pivot stays in place.
            var turned = WideMatrix43.Translated(-pivot).RotateY(travel.X * sidewaysSpeedX).Translate(pivot).Then(camOld.WorldToCameraWide);
            var pivotEye = turned.TransformCoord(pivot);
            // The pivot's camera-space position after the yaw anchors the tilt. The rotation about
            // camera X through that point leaves the pivot fixed on screen.
            var tilted = turned.Translate(-pivotEye).RotateX(travel.Y * sidewaysSpeedY).Translate(pivotEye);
            WorldToCameraWide = FixUpCamera(tilted);
            CacheStuff();
            PlanView.RequestRepaint();
        }

        #region Camera inertia

        internal override bool OnMouseWheel(float wheelNotchesTowardsScreen)
        {
            return true;
        }
        #endregion

        public override void OnRender(RenderContext context)
        {
            var ddc = context.DDC;
            // Passes backgroundGuess on to the marker when the pivot came from a nearby pick
            // rather than the trackball.
            DrawCentreMarker(ddc, 1, startPick, backgroundGuess);
        }
    }
}

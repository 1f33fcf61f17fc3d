/*
 * A mouse-look camera that turns the view about the eye while a gesture runs. Init records the
 * viewport's compensation, the eye position and the starting YXZ angles, then installs itself as
 * the viewport's camera. Process rebuilds the view on every call from camOld's transform and the
 * mouse travel. A double press of the mode button switches to a FlyCamera, and a double press of
 * the other toggle flips orthogonalMovement. The rotation speed is one static value, also read by
 * the fly and orbit cameras.
 */
using static Apex.Plan;
using System;

namespace Apex
{
    public class MouseLookCamera : ICamera
    {
        private static float userRotationSpeed = 1f;
        public static float UserRotationSpeed
        {
            get { return userRotationSpeed; }
            set
            {
                // Every value set here passes through Clamp01 before the three cameras read it.
                userRotationSpeed = value.Clamp01();
            }
        }

        public MouseLookCamera(string mainButton, string toggleModeButton, string toggleOrthogonalMovementButton, bool isFixed)
        {
            this.mainButton = mainButton;
            this.toggleModeButton = toggleModeButton;
            this.toggleOrthogonalMovementButton = toggleOrthogonalMovementButton;
            // FlyCamera passes true here when it hands back control.
            orthogonalMovement = isFixed;
        }

        Vector3 initialAngles;
        bool upsideDownInitially;

        WideVector3 eyePos;
        WideVector3 selectionRayDirectionEye;
        float rollRemaining;

        double slowDown;

        bool orthogonalMovement;

        string mainButton;
        string toggleModeButton;
        string toggleOrthogonalMovementButton;

        public override bool Init(PickInfo pick)
        {
            base.Init(pick);

            WideVector2 nearbyPick;
            // When compensation fails, Init returns false before portal.Camera is assigned, so
            // this camera is not installed.
            if (!portal.GetCompensation(out slowDown, out nearbyPick))
            {
                return false;
            }

            selectionRayDirectionEye = GetRayDirectionEye(portal, nearbyPick);

            Vector3 shl;
            Vector4 rot;
            Vector3 sh;

            Matrix.Decompose(worldToDerotatedCam.Narrow,
                    out shl, out rot, out sh);

            initialAngles = rot.GetQuaternionAnglesYXZ();
            // A YXZ pitch beyond ±π/2 (90°) marks a camera that starts upside down.
            upsideDownInitially = Math.Abs(initialAngles.Pitch) > 0.5 * Math.PI;

            // The eye's world position is the translation of the inverted world-to-camera
            // transform.
            eyePos = worldToDerotatedCam.Inverted.Translation;

            rollRemaining = initialAngles.Roll;
            portal.Camera = this;
            return true;
        }

        /// <summary>
        /// Turns the camera about the eye with the mouse's travel since the gesture began:
        /// across turns about the upright, up and down tilts.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var travel = freeMouse.Poll;
            var rate = 0.005 * UserRotationSpeed;
            var start = camOld.WorldToCameraWide;
            var eye = start.Inverted.Translation;
            // Moving the eye to the origin, turning about Y, moving it back and then applying the
            // start transform turns the world about the vertical line through the eye. The eye
            // therefore stays put while the heading changes.
            var turned = WideMatrix43.Translated(-eye).RotateY(-travel.X * rate).Translate(eye).Then(start);
            // The tilt is applied last, in camera space, so it turns about the camera's own across
            // axis without changing heading. At speed 1, 100 pixels tilts by 0.5.
            WorldToCameraWide = FixUpCamera(turned.RotateX(-travel.Y * rate));
            CacheStuff();
            PlanView.RequestRepaint();
        }

        internal override void OnMouse(PickInfo pick)
        {
            if (Chord.LastSubChordSummary == toggleModeButton + toggleModeButton)
            {
                // The other toggle button becomes FlyCamera's third button, so the same buttons
                // keep their roles after switching.
                SwitchToCam(new FlyCamera(mainButton, toggleModeButton, toggleOrthogonalMovementButton), pick);
            }
            if (Chord.LastSubChordSummary == toggleOrthogonalMovementButton + toggleOrthogonalMovementButton)
            {
                orthogonalMovement = !orthogonalMovement;
            }
            base.OnMouse(pick);
        }

        public override void OnRender(RenderContext context)
        {
            var ddc = context.DDC;
            DrawCentreMarker(ddc, 1, startPick);
        }


    }
}

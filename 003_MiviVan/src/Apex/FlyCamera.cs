/*
 * A flying camera for the viewport. Init takes the start pick and makes this the viewport's
 * camera. Each Process call then applies the mouse's vertical travel as forward motion and its
 * horizontal travel as a turn about the upright. Both are composed onto the current transform
 * rather than a saved one, so a mouse held off-centre keeps the camera moving. A double press of
 * the turn toggle button hands the gesture to a MouseLookCamera with the same three buttons.
 */
#define strafeorbit

using static Apex.Plan;
using System.Windows.Forms;

namespace Apex
{
    public class FlyCamera : ICamera
    {
        WideVector3 initialRayDirectionEye;
        string mainButton;
        string toggleToTurnButton;
        string otherToggleButton;

        public FlyCamera(string mainButton, string toggleModeButton, string otherToggleButton)
        {
            this.mainButton = mainButton;
            this.toggleToTurnButton = toggleModeButton;
            this.otherToggleButton = otherToggleButton;
        }

        public override bool Init(PickInfo pick)
        {
            base.Init(pick);
            initialRayDirectionEye = GetRayDirectionEye(portal, startPick);
            portal.Camera = this;
            return true;
        }

        internal override void OnMouse(PickInfo pick)
        {
            // The summary joins one-letter button codes, so with toggleToTurnButton "r" a double
            // press reads "rr". The true passed on makes the mouse-look camera start with
            // orthogonalMovement on.
            if (Chord.LastSubChordSummary == toggleToTurnButton + toggleToTurnButton)
            {
                SwitchToCam(new MouseLookCamera(mainButton, toggleToTurnButton, otherToggleButton, true), pick);
            }
            base.OnMouse(pick);
        }
        /// <summary>
        /// Flies while the button is held: the mouse's travel from where it was pressed sets the
        /// speed forward (up the screen) and the rate of turn (across), a frame at a time.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var travel = freeMouse.Poll;
            // Speed is 0.0005 of the scene's bounding radius per pixel per call. For a radius of
            // 100 and 200 pixels of travel, 0.05 × 200 = 10 units along camera Z each call.
            var speed = portal.GetSceneBoundsWorld(dc, ViewPort3D.ListConstraint.AllFlags).Radius * 0.0005;
            // The turn is scaled by the shared MouseLookCamera.UserRotationSpeed. At speed 1, 100
            // pixels to the right rotates by -0.02 about Y each call, and the turn keeps adding up
            // while the mouse stays there.
            WorldToCameraWide = FixUpCamera(WorldToCameraWide.Translate(0, 0, travel.Y * speed).RotateY(-travel.X * 0.0002 * MouseLookCamera.UserRotationSpeed));
            CacheStuff();
            PlanView.RequestRepaint();
        }

        #region Camera inertia

        /// <summary>
        /// The notch count is ignored, so the wheel does not move this camera.
        /// </summary>
        internal override bool OnMouseWheel(float wheelNotchesTowardsScreen)
        {
            return true;
        }
        #endregion


        public override void OnRender(RenderContext context)
        {
            var ddc = context.DDC;
            // Marker style 2, where the mouse-look, orbit, scale and slide cameras pass 1.
            DrawCentreMarker(ddc, 2, startPick);
        }
    }
}

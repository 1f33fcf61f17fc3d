/*
 * A slide camera that pans the view by the mouse's total travel since the gesture began, either in
 * the camera plane or over the floor. Init takes slowDown from the viewport's compensation and
 * fails if that fails, then installs itself. Process rebuilds the view from camOld whenever the
 * travel changes. In perspective, OnMouse flips the slide plane while the other button is held,
 * and two helpers map between MouseButtons values and one-letter chord codes.
 */
using static Apex.Plan;
using System.Windows.Forms;

namespace Apex
{
    public class SlideCamera : ICamera
    {
        public static bool InvertPerspectiveSlideXMouse { get; set; }
        public static bool InvertPerspectiveSlideYMouse { get; set; }

        public static bool InvertPerspectiveSlideXKeys { get; set; }
        public static bool InvertPerspectiveSlideYKeys { get; set; }

        bool perspective;

        bool slideInCameraPlane;
        /// <summary>
        /// Holds the constructor's choice, which OnMouse restores once the other button is
        /// released.
        /// </summary>
        bool slideInCameraPlaneInitially;
        WideVector3 lastDeviation;

        double slowDown;
        WideVector3 initialRayDirectionEye;

        string mainButton;
        string subButton;

        public SlideCamera(bool perspective, string mainButton, bool cameraPlane)
        {
            subButton = mainButton == "r" ? "l" : "r";
            this.perspective = perspective;
            this.mainButton = mainButton;
            slideInCameraPlane = cameraPlane;
            slideInCameraPlaneInitially = cameraPlane;
        }

        public override bool Init(PickInfo pick)
        {
            base.Init(pick);

            WideVector2 nearbyPick;
            if (!portal.GetCompensation(out slowDown, out nearbyPick))
            {
                return false;
            }
            initialRayDirectionEye = GetRayDirectionEye(portal, startPick);


            portal.Camera = this;
            return true;
        }

        /// <summary>
        /// Slides the camera with the mouse's travel since the gesture began, slowDown world units
        /// a pixel: across and up in the camera plane, or across and forward over the floor.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var travel = freeMouse.Poll;
            // Travel is scaled by slowDown world units per pixel, so 20 pixels with a slowDown of
            // 0.5 moves 10 units.
            double x = travel.X * slowDown, y = travel.Y * slowDown;
            if (perspective && InvertPerspectiveSlideXMouse)
                x = -x;
            if (perspective && InvertPerspectiveSlideYMouse)
                y = -y;
            // Camera plane means across and up, with mouse Y negated. Floor means across and
            // forward along camera Z, again with Y negated.
            var deviation = slideInCameraPlane ? new WideVector3(x, -y, 0) : new WideVector3(x, 0, -y);
            // lastDeviation starts at zero, so no rebuild or repaint happens until the mouse
            // actually moves, nor on calls where the travel is unchanged.
            if (deviation == lastDeviation)
                return;
            lastDeviation = deviation;
            // Built from camOld's transform, so the slide follows total travel rather than adding
            // up per-frame steps.
            WorldToCameraWide = camOld.WorldToCameraWide.Translate(deviation);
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
            DrawCentreMarker(ddc, 1, startPick);
        }

        /// <summary>
        /// Any button other than the five listed maps to "?".
        /// </summary>
        private string MouseButtonToSummaryChar(MouseButtons button)
        {
            switch (button)
            {
                case MouseButtons.Left:
                    return "l";
                case MouseButtons.Middle:
                    return "m";
                case MouseButtons.Right:
                    return "r";
                case MouseButtons.XButton1:
                    return "1";
                case MouseButtons.XButton2:
                    return "2";
                default:
                    return "?";
            }
        }

        /// <summary>
        /// Unknown codes give None, which makes the mask test in OnMouse zero.
        /// </summary>
        private MouseButtons SummaryCharToMouseButton(string summary)
        {
            switch (summary)
            {
                case "l":
                    return MouseButtons.Left;
                case "m":
                    return MouseButtons.Middle;
                case "r":
                    return MouseButtons.Right;
                case "1":
                    return MouseButtons.XButton1;
                case "2":
                    return MouseButtons.XButton2;
                default:
                    return MouseButtons.None;
            }
        }


        internal override void OnMouse(PickInfo pick)
        {
            // In orthographic mode the slide plane never flips.
            if (!perspective)
                return;

            var mb = SummaryCharToMouseButton(subButton);

            // Holding the other button flips the slide plane; it flips once per press and stays
            // flipped while held.
            if (subButton != mainButton
                && (Chord.ButtonsDown & mb) > 0)
            {
                slideInCameraPlane = !slideInCameraPlaneInitially;
            }
            else
            {
                // The flip is worked out from the initial value rather than toggled, so repeated
                // mouse events while the button is held do not flip it back and forth.
                slideInCameraPlane = slideInCameraPlaneInitially;
            }
        }
    }
}

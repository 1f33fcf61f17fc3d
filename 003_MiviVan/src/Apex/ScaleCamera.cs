/*
 * An orthographic zoom gesture. Init records the viewport's scaling, the cursor's point in
 * derotated eye space and the scene radius, then installs itself. Each Process call sets Scaling
 * from the starting value and the total vertical travel. OnUp keeps the last scale once the base
 * class accepts the release, then corrects cameras pointing nowhere and repaints.
 */
using static Apex.Plan;
using System;

namespace Apex
{
    public class ScaleCamera : ICamera
    {
        double oldScaling;
        double currentScale;

        WideVector3 cursorEye;
        double sceneRadius;

        public override bool Init(PickInfo pick)
        {
            base.Init(pick);

            cursorEye = GetCursorEye(pick);

            oldScaling = portal.Scaling;
            // Starting equal to the old scale means a release without movement leaves the scale
            // unchanged.
            currentScale = oldScaling;
            sceneRadius = portal.GetSceneBoundsWorld(dc, ViewPort3D.ListConstraint.AllFlags).Radius;

            portal.Camera = this;
            return true;
        }

        WideVector3 GetCursorEye(PickInfo pick)
        {
            WideVector3 lineRefPW, lineDirW;
            portal.PickToWorldSpaceRay(pick.PickPos.Wide, out lineRefPW, out lineDirW, false);
            // Only the ray's origin is used, mapped into derotated eye space; its direction is
            // ignored.
            return worldToDerotatedCam.TransformCoord(lineRefPW);
        }
        public override bool OnUp()
        {
            if (!base.OnUp())
                return false;

            portal.Scaling = currentScale;

            portal.CorrectCamerasPointingNowhere();
            PlanView.RequestRepaint();
            return true;
        }
        /// <summary>
        /// Scales the orthographic view with the mouse's upward travel: a tenth of the scale for
        /// each ten pixels; OnUp keeps it.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            var travel = freeMouse.Poll;
            // Exponential in total travel, so returning the mouse to its start restores the scale.
            // A travel.Y of -100 multiplies it by e ≈ 2.72, and +100 by about 0.37.
            currentScale = oldScaling * Math.Exp(-travel.Y * 0.01);
            portal.Scaling = currentScale;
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

    }
}

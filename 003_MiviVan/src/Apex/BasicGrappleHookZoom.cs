using MiviVan;

namespace Apex
{
    /// <summary>
    /// State for a zoom that moves the camera towards a selected point in notch steps.
    /// </summary>
    internal class BasicGrappleHookZoom
    {
        private WideVector3 initialSelectionPosWorld;
        private WideMatrix43 c2wOriginal;
        private Plan plan;
        private float cumulativeNotches;
        /// <summary>
        /// Applied notches trail the cumulative total until caught up.
        /// </summary>
        private float appliedNotches;

        public BasicGrappleHookZoom(Plan plan, float notches)
        {
            this.plan = plan;
            var planView = plan.PlanView;
            initialSelectionPosWorld = planView.TrackballPivotWorld.LengthSquared < 9e18f
                ? planView.TrackballPivotWorld : plan.Portal.GetSceneCentreWorld(planView.DDC.dc);
            c2wOriginal = plan.Portal.Camera.WorldToCameraWide.Inverted;
        }

        public void Apply(float notches)
        {
            cumulativeNotches += notches;
        }

        /// <summary>
        /// One frame's step: the applied notches close half the gap to the notches given so far,
        /// and the camera stands where that many notches put it, a tenth of the remaining way to
        /// the point for each notch towards the screen (away for negative ones). False once
        /// caught up.
        /// </summary>
        public bool Interpolate()
        {
            var gap = cumulativeNotches - appliedNotches;
            appliedNotches = System.Math.Abs(gap) < 0.01f ? cumulativeNotches : appliedNotches + gap / 2;
            var eye = c2wOriginal.Translation;
            var c2w = c2wOriginal;
            c2w.Translation = initialSelectionPosWorld + (eye - initialSelectionPosWorld) * System.Math.Pow(0.9, appliedNotches);
            var camera = plan.Portal.Camera;
            camera.WorldToCameraWide = c2w.Inverted;
            camera.CacheStuff();
            return appliedNotches != cumulativeNotches;
        }
    }
}

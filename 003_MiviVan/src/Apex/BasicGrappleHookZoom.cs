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
        private Plan.Plan plan;
        private float cumulativeNotches;
        /// <summary>
        /// Applied notches trail the cumulative total until caught up.
        /// </summary>
        private float appliedNotches;
    }
}

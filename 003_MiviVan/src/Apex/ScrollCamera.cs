/*
 * A scroll camera that installs itself on Init. Each Process call turns the pending world offset
 * into a translation, applies it through ApplyAlteration, then clears it so it is applied only
 * once.
 */
using static Apex.Plan;

namespace Apex
{
    public class ScrollCamera : ICamera
    {
        public override bool Init(PickInfo pick)
        {
            base.Init(pick);
            portal.Camera = this;
            return true;
        }
        WideVector3 worldDelta;
        #region Camera inertia

        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            CacheStuff();

            var change = WideMatrix43.Translated(worldDelta);
            ApplyAlteration(change);
            worldDelta = new WideVector3();
        }
        #endregion
    }
}

/*
 * The resting camera of a viewport. It is built with a fixed starting transform and a free-range
 * mouse tracking both axes. Wheel notches are buffered and applied on the next Process call, as a
 * dolly in perspective or a scale change in orthographic. BackOutOfVisibleModel moves the camera
 * along its view axis to fit the scene and then raises BackedOut. GetTrackBall maps the plan
 * view's trackball pivot into derotated eye space, and QuatDecodingTest logs how the camera's
 * rotation survives round trips through Euler orders.
 */
using static Apex.Plan;
using System;
using System.Linq;
using System.Windows.Forms;
using MiviVan;

namespace Apex
{
    public class GeneralCamera : ICamera
    {
        /// <summary>
        /// Raised at the end of BackOutOfVisibleModel, after CacheStuff, so handlers see the
        /// backed-out camera. MoveProductTool unhooks its handler from the old general camera in
        /// OnUp.
        /// </summary>
        public event EventHandler BackedOut;

        bool shiftWasPressed;
        WideVector3 initialSelectionPosWorldLastTime;
        WideVector2 nearbyPickPosLastTime;

        /// <summary>
        /// The radius from the previous BackOutOfVisibleModel call. It starts at 0, so the first
        /// call uses the current radius.
        /// </summary>
        double prevSceneRadiusWorld;
        
        internal GeneralCamera(IDC dc, ViewPort3D portal) : base()
        {
            PlanView = portal.PlanView;
            var arbitraryOffset = 1.75f;
            WorldToCamera = Matrix.IdTranslate(0f, arbitraryOffset, 1f);
            this.dc = dc;
            freeMouse = new FreeRangeMouse(this, vertical: true, horizontal: true);
            this.portal = portal;

            // Follows the transform assignment, as every camera change in these classes is
            // followed by CacheStuff.
            CacheStuff();
        }

        /// <summary>
        /// Debug aid. It decomposes WorldToCamera into a quaternion, turns that into XYZ angles
        /// with pitch minimised, and rebuilds a matrix. It then passes the result through each of
        /// the six Euler orders in turn, each pass starting from the previous rebuild's quaternion,
        /// and logs the angles and quaternion after each. A mismatch between lines shows which
        /// order fails to round-trip.
        /// </summary>
        void QuatDecodingTest()
        {
            portal.Plan.AddDebugLine("quat decode test");
            Vector3 s, t;
            Vector4 r;
            Matrix.Decompose(WorldToCamera,
                    out s, out r, out t);

            portal.Plan.AddDebugLine("w2c " + r.ToString());

            var direct = r.GetQuaternionAnglesXYZ();
            direct.MinimizePitch();
            var m = Matrix.Identity;
            m = m.RotateX(direct.X);
            m = m.RotateY(direct.Y);
            m = ((Matrix44)m.RotateZ(direct.Z));
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("min pitch xyz " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesXYZ();
            m = Matrix.Identity;
            m = m.RotateX(direct.X);
            m = m.RotateY(direct.Y);
            m = ((Matrix44)m.RotateZ(direct.Z));
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("xyz " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesYXZ();
            m = Matrix.Identity;
            m = m.RotateY(direct.Y);
            m = m.RotateX(direct.X);
            m = ((Matrix44)m.RotateZ(direct.Z));
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("yxz " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesZYX();
            m = Matrix.Identity;
            m = m.RotateZ(direct.Z);
            m = m.RotateY(direct.Y);
            m = m.RotateX(direct.X);
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("zyx " + direct.ToDegreesString() +", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesZXY();
            m = Matrix.Identity;
            m = m.RotateZ(direct.Z);
            m = m.RotateX(direct.X);
            m = m.RotateY(direct.Y);
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("zxy " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesYZX();
            m = Matrix.Identity;
            m = m.RotateY(direct.Y);
            m = m.RotateZ(direct.Z);
            m = m.RotateX(direct.X);
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("yzx " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");

            direct = r.GetQuaternionAnglesXZY();
            m = Matrix.Identity;
            m = m.RotateX(direct.X);
            m = m.RotateZ(direct.Z);
            m = m.RotateY(direct.Y);
            Matrix.Decompose(m, out s, out r, out t);

            portal.Plan.AddDebugLine("xzy " + direct.ToDegreesString() + ", Q(" + r.ToString() + ")");
        }

        /// <summary>
        /// Gives the pivot in derotated eye space and a fixed radius of 0.15. It returns false when
        /// the pivot's squared length reaches 9e18, the same far-away threshold OrbitCamera uses to
        /// detect that no pivot is set.
        /// </summary>
        bool GetTrackBall(out WideVector3 selectionCentreEye, out float selectionWorldRadius)
        {
            selectionWorldRadius = 0.15f;

            WideVector3 wideSelectionPosWorld = PlanView.TrackballPivotWorld;
            selectionCentreEye = worldToDerotatedCam.TransformCoord(wideSelectionPosWorld);

            return wideSelectionPosWorld.LengthSquared < 9e18f;
        }

        public void BackOutOfVisibleModel(IDC dc, bool midRender = false)
        {
            var sceneBoundsWorld = portal.GetSceneBoundsWorld(dc, ViewPort3D.ListConstraint.AllFlags);

            // Use in greatest past scene radius, so that the dolly back doesn't go crazy 
            double sceneRadiusWorld = Math.Max(sceneBoundsWorld.Radius, prevSceneRadiusWorld);
            // Only the immediately previous radius is kept. A scene shrinking from 10 to 4 is
            // backed out by 10 once, then by 4 on the next call.
            prevSceneRadiusWorld = sceneBoundsWorld.Radius;

            double sceneEndDistantFromCam = WorldToCamera.TransformCoord(sceneBoundsWorld.Centre.Narrow).Z;
            // Shifts camera-space Z by the radius minus the scene centre's current Z. With the
            // centre at Z 4 and a radius of 10, the shift is 6.
            WorldToCamera = (Matrix44)((Matrix)WorldToCamera).Translate(0f, 0f, (float)(sceneRadiusWorld - sceneEndDistantFromCam));
            CacheStuff();
            dc.ConsoleWriteLine("back out scene radius " + sceneBoundsWorld.Radius);

            BackedOut?.Invoke(this, EventArgs.Empty);
        }

        #region Camera inertia

        /// <summary>
        /// Buffered wheel input in units of 120 per notch, so several notches between frames add
        /// up.
        /// </summary>
        float wheelDeltaToApply;

        internal override bool OnMouseWheel(float wheelNotchesTowardsScreen)
        {
            wheelDeltaToApply += wheelNotchesTowardsScreen * 120f;

            return true;
        }

        /// <summary>
        /// The resting camera answers the wheel: perspective dollies towards the scene by a tenth
        /// of its radius a notch, orthographic zooms by a tenth.
        /// </summary>
        internal override void Process(ViewPort3D portal, CameraWinBits winBits)
        {
            // Frames with no buffered wheel input change nothing. The buffer is cleared before
            // use, so each batch is applied once.
            if (wheelDeltaToApply == 0)
                return;
            double notches = wheelDeltaToApply / 120f;
            wheelDeltaToApply = 0;
            // In perspective, 2 notches in a scene of radius 50 move camera Z by -2 × 50 × 0.1 =
            // -10. In orthographic, 2 notches multiply Scaling by 1.1² = 1.21, and negative
            // notches shrink it.
            if (portal.Perspective)
                WorldToCameraWide = WorldToCameraWide.Translate(0, 0, -notches * portal.GetSceneBoundsWorld(dc, ViewPort3D.ListConstraint.AllFlags).Radius * 0.1);
            else
                portal.Scaling *= Math.Pow(1.1, notches);
            CacheStuff();
            PlanView.RequestRepaint();
        }

        /// <summary>
        /// Only in perspective is the free-range mouse reset.
        /// </summary>
        internal override void Eat()
        {
            if (portal.Perspective)
            {
                freeMouse.Reset();
            }
        }
        #endregion
    }
}

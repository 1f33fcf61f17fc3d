/*
 * Base for tools that take over a viewport's camera for the length of a mouse drag. The tool keeps
 * its own world-to-camera matrix w2c, copied at Init from the camera it replaced (camOld), and
 * exposes world-space views of it. On OnUp, once the chord is complete, it writes the matrix back
 * to camOld and makes camOld the portal's camera again. Derived tools do their per-move work in
 * Process.
 */
using MiviVan;
using static Apex.Plan;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Apex
{
    public abstract class ICamera : Tool // this is a hard-to-create tool, so that Portals can have camera properties such as View and FreeRangeMouse
    {
        protected WideVector2 startPick;
        public ICamera camOld;
        internal ViewPort3D portal;
        protected FreeRangeMouse freeMouse;
        bool drawnMarker;
        
        protected WideMatrix43 w2c;
        protected WideMatrix43 worldToDerotatedCam;
        internal abstract void Process(ViewPort3D portal, CameraWinBits winBits);
        /// <summary>
        /// Each world-space property reads the inverse of w2c, which is the camera-to-world
        /// transform.
        /// </summary>
        [Client(DefaultValue = null)] public Plane PlungerPlaneWorld { get { return w2c.Inverted.XYPlane; } }
        [Client] public WideVector3 XDirectionWorld { get { return w2c.Inverted.XDirection; } } // Eye->World must be doable in derived class but not Render class
        [Client] public WideVector3 ZDirectionWorld { get { return w2c.Inverted.ZDirection; } } // Eye->World must be doable in derived class but not Render class
        public WideMatrix43 WorldToCameraWide { get { return w2c; } set { w2c = value; } }
        /// <summary>
        /// Any matrix that fails IsSane4x3 is refused with an exception before w2c changes.
        /// </summary>
        public Matrix44 WorldToCamera { get { return w2c.Narrow; } set { if (!value.IsSane4x3) throw new Exception("camera losing sanity"); w2c = value.Wide; } }
        [Client] public Vector3 WorldPos { get { return WorldPosWide.Narrow; } } // Eye->World must be doable in derived class but not Render class
        /// <summary>
        /// Replaces only the translation of camera-to-world and inverts back, so the orientation is
        /// kept.
        /// </summary>
        [Client] public WideVector3 WorldPosWide { get { return w2c.Inverted.Translation; } set { WideMatrix43 i = w2c.Inverted; i.Translation = value; w2c = i.Inverted; } } // Eye->World must be doable in derived class but not Render class
        public Vector4 WorldQuat { get { Matrix.Decompose(w2c.Inverted.Narrow, out Vector3 _, out Vector4 q, out Vector3 _); return q; } }
        
        public virtual Point RawToVisual() => freeMouse.RawToVisual();
        public void SetCursor(string cursorName) { }

        protected void CameraInit(PickInfo pick)
        {
            // camOld must be taken before anything replaces the portal's camera. FreeRangeMouse
            // also discards movement pending from before the press.
            startPick = pick.PickPos.Wide;
            portal = pick.PortalSafe;
            camOld = portal.Camera;
            WorldToCamera = camOld.WorldToCamera;
            freeMouse = new FreeRangeMouse(this);
            CacheStuff();
        }
        public override bool Init(PickInfo pick)
        {
            CameraInit(pick);
            return true;
        }
        /// <summary>
        /// If the new tool fails Init, the portal's camera is set back to this tool. If it
        /// succeeds, it inherits camOld, so its OnUp restores the original camera rather than this
        /// one.
        /// </summary>
        protected bool SwitchToCam(ICamera cam, PickInfo pick)
        {
            pick.Portal = portal;
            cam.SetContext(ParentTool, dc, Chord, PlanView);
            if (!cam.Init(pick))
            {
                portal.Camera = this; // don't succeed, don't change the camera
                return false;
            }
            cam.camOld = camOld;
            PlanView.tool = cam;
            return true;
        }

        /// <summary>
        /// Moves the world by the change before the camera looks at it, and refreshes the cached
        /// matrices.
        /// </summary>
        protected void ApplyAlteration(in WideMatrix43 change)
        {
            // The change acts on world points before w2c does, so it moves the world as the camera
            // sees it.
            w2c = change.Then(w2c);
            CacheStuff();
            PlanView.RequestRepaint();
        }

        internal void CacheStuff()
        {
            // Rounds w2c's translation in place with Round(4); worldToDerotatedCam then holds the
            // same rounded matrix.
            worldToDerotatedCam = Granulate(ref w2c);
        }
        internal WideMatrix43 FixUpCamera(in WideMatrix43 w2c_)
        {
            WideMatrix43 w2c = w2c_;
            // Rebuilds the matrix from its X and Z axes and rounds its translation; the local copy
            // shadows the field, so the field w2c is not changed.
            WideMatrix43 renormed = Matrix.RenormalizeFromXZ(w2c.Narrow).Wide;
            return Granulate(ref renormed);
        }
        private static WideMatrix43 Granulate(ref WideMatrix43 renormed)
        {
            renormed.Translation = renormed.Translation.Round(4);
            return renormed;
        }

        internal WideVector3 GetRayDirectionEye(ViewPort3D portal, in WideVector2 pickPos)
        {
            portal.PickToWorldSpaceRay(pickPos, out _, out WideVector3 directionWorld, true);
            // TransformNorm applies the matrix to a direction, so only the ray's direction is
            // expressed in this frame.
            return worldToDerotatedCam.TransformNorm(directionWorld);
        }
        public static WideVector3? FatRayCast(Plan.View planView, Plane[] worldPreClipPlanes, Plane[] worldPlanes, IEnumerable<IfcStub> inputStubs, out IfcStub hitStub, Plane? nonCameraPlungerWorld = null)
        {
            // Null planes mean no hit: hitStub is null and the result is null.
            if (worldPlanes == null)
            {
                hitStub = null;
                return null;
            }
            
            ViewPort3D portal = planView.Plan.Portal;
            Plane plunger;
            Plane[] extWorldPlanes;
            // A given plunger plane is used as it is, and the planes are not extended. Otherwise
            // the camera's XY plane serves as the plunger and is also added to the plane set.
            if (nonCameraPlungerWorld != null)
            {
                plunger = nonCameraPlungerWorld.Value;
                extWorldPlanes = worldPlanes;
            }
            else
            {
                Plane camPlunger = portal.Camera.PlungerPlaneWorld;
                extWorldPlanes = worldPlanes.ExtendedBy(camPlunger);
                plunger = camPlunger;
            }

            if (!IfcStub.FilterByWorldPlanes(planView, inputStubs, worldPreClipPlanes, extWorldPlanes, plunger, portal.GrowthSimulationTime, out hitStub, out WideVector3 worldHit))
                return default(WideVector3?);

            return worldHit;
        }

        public override bool OnUp()
        {
            // An incomplete chord returns false, and the drag camera stays in place.
            if (!Chord.Complete)
                return false;
            camOld.WorldToCamera = WorldToCamera;
            // Eat lets the restored camera react before it becomes the portal's camera again.
            camOld.Eat();
            portal.Camera = camOld;
            if (drawnMarker)
                PlanView.RequestRepaint();
            return true;
        }
        internal void DrawCentreMarker(DDC ddc, int clicks, in WideVector2 originMarkerPos, bool red = false)
        {
            if (ddc.HUDDisplayList == null)
                return;
            // The marker appears only once the chord exceeds the click limits. Its radius is 5
            // scaled by the user's focus-dot scaling and DPI magnification; drawnMarker makes OnUp
            // repaint to clear it.
            if (!Chord.WithinClickLimits(portal.PlanView, clicks))
            {
                ddc.Colour(red ? Color.Red : Color.Black);
                Plan.View portal = this.portal.PlanView;
                float markerSizeMm = 5 * portal.FocusDotUserScaling * portal.DPIMagnification;
                ddc.HUDDisplayList.PlaceCircle(originMarkerPos.Narrow, markerSizeMm, CircleType.SolidLate, 0, 2 * (float)Math.PI, 0);
                drawnMarker = true;
            }
        }
        /// <summary>
        /// Does nothing by default; OnUp calls it on camOld.
        /// </summary>
        internal virtual void Eat() { }
    }
}

/*
 * Gives this plan view, a WinForms control, its outward API for the camera, camera controls,
 * colours and patterns, measurements, clearing models, rendering quality and product splits and
 * merges; most methods hand the work to the Plan's Portal, MeasurementManager, TexAndColourManager
 * or each render root's SplitDefinitions. Camera setters check CameraReady first and, until it is,
 * park the request in pendingCameraState together with PerspectiveWanted; the getters read that
 * same state while no camera exists. Edits to product transforms, display settings and split
 * definitions run inside RunAccessingDC(..., true), and visible changes end with RequestRepaint.
 * Where a Unity connection exists, clearing and quality changes are sent to it as WritePacket
 * commands as well as, or instead of, being applied locally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MiviVan;
using Apex.BIM;

namespace Apex
{
 public partial class Plan : Node
 {

  public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
  {

    #region Camera

    /// <summary>
    /// Reads the live camera's wide world position; while Plan, Portal or Camera is still null it
    /// returns the position queued in pendingCameraState, logging that only when an Output is
    /// attached.
    /// </summary>
    public WideVector3 GetCameraWorldPos()
    {
      var cam = Plan?.Portal?.Camera;
      if (cam == null)
      {
        if (Output != null)
        {
          BBOutput("GetCameraWorldPos no camera yet");
        }
        return pendingCameraState.Position;
      }
      else
      {
        return cam.WorldPosWide;
      }
    }

    /// <summary>
    /// Before the camera is ready the position is queued with the current PerspectiveWanted, to be
    /// applied later; otherwise it goes straight to the portal camera.
    /// </summary>
    public void SetCameraWorldPos(WideVector3 worldPos, bool avoidOrthoClipping)
    {
      if (!CameraReady())
      {
        pendingCameraState.SetPositionEventually(worldPos, PerspectiveWanted);
        return;
      }
      worldPos = SetCameraWorldPos(worldPos, this.Plan.Portal.Camera, avoidOrthoClipping);
    }

    /// <summary>
    /// Moves the camera without turning it: the world-to-camera matrix is inverted to
    /// camera-to-world, its translation (the eye) is replaced, and the result is inverted back.
    /// </summary>
    internal WideVector3 SetCameraWorldPos(WideVector3 worldPos, ICamera camera, bool avoidOrthoClippingUNUSED)
    {
      WideMatrix43 global = camera.WorldToCameraWide;
      WideMatrix43 local = global.Inverted;
      local.Translation = worldPos;
      // Only the translation of the twice-inverted matrix is copied into global, so the rotation
      // part of the stored world-to-camera matrix is left exactly as it was.
      global.Translation = local.Inverted.Translation;
      camera.WorldToCameraWide = global;
      // CacheStuff follows every direct write to the camera matrix in this file, before anything
      // else reads the camera.
      camera.CacheStuff();
      // In orthographic mode a GeneralCamera is moved back out of the visible model using dc;
      // other camera types stay exactly where they were put.
      if (!PerspectiveWanted)
      {
        var generalCamera = camera as GeneralCamera;
        if (generalCamera != null)
        {
          generalCamera.BackOutOfVisibleModel(dc, false);
        }
      }
      RequestRepaint();
      return worldPos;
    }

    public void SetCameraWorldPos(float x, float y, float z, bool avoidOrthoClipping)
    {
      this.SetCameraWorldPos(new WideVector3(x, y, z),
        avoidOrthoClipping);
    }

    /// <summary>
    /// Narrows the double components to float, so very distant coordinates lose precision.
    /// </summary>
    public void GetCameraWorldPos(out float x, out float y, out float z)
    {
      WideVector3 wp = this.GetCameraWorldPos();
      x = (float)wp.X;
      y = (float)wp.Y;
      z = (float)wp.Z;
    }

    /// <summary>
    /// Decomposes the camera-to-world matrix and returns its rotation part; with no camera the
    /// result is a zero Vector4, not the identity rotation.
    /// </summary>
    public Vector4 GetCameraRotationQuaternion()
    {
      var cam = plan?.Portal?.Camera;
      if (cam == null)
        return default(Vector4);
      var CameraToWorld = cam.WorldToCamera.Inverted;
      Vector3 scale;
      Vector3 translation;
      Vector4 quat;
      Matrix.Decompose(CameraToWorld, out scale, out quat, out translation);
      return quat;
    }

    /// <summary>
    /// Builds camera-to-world as roll about Z, then pitch about X, then yaw about Y, with the eye
    /// as translation, and stores its inverse; with no camera it returns without queuing anything.
    /// </summary>
    public void SetCameraRotationAndPosition(Vector3 radians, Vector3 eyeInWorld)
    {
      var cam = this.Plan.Portal.Camera;
      if (cam == null)
      {
        return;
      }
      Matrix44 WorldToCamera = Matrix.IdRotateZ(radians.Roll).RotateX(radians.Pitch).RotateY(radians.Yaw);
      WorldToCamera.Translation = eyeInWorld;
      cam.WorldToCamera = WorldToCamera.Inverted;
      cam.CacheStuff();
      RequestRepaint();
    }

    /// <summary>
    /// Same Z, X, Y rotation order as the public setters, taking degrees; the camera's current
    /// world position is kept as the translation before the matrix is inverted into
    /// world-to-camera.
    /// </summary>
    void SetCameraAngles(float rollDegrees, float pitchDegrees, float yawDegrees, ICamera camera)
    {
      ViewPort3D vPort = this.Plan.Portal;
      float roll = rollDegrees.DegreesToRadians();
      float pitch = pitchDegrees.DegreesToRadians();
      float yaw = yawDegrees.DegreesToRadians();
      WideMatrix43 local = WideMatrix43.RotatedZ(roll).RotateX(pitch).RotateY(yaw);
      WideMatrix43 global = local;
      global.Translation = camera.WorldPosWide;
      camera.WorldToCameraWide = global.Inverted;
      camera.CacheStuff();
      RequestRepaint();
    }

    /// <summary>
    /// Invalidate marks the control dirty and Update paints it at once; when the DC lives in a
    /// multithreaded apartment, Update is posted with BeginInvoke so it runs later on the control's
    /// own thread.
    /// </summary>
    public void Redraw()
    {
      this.Invalidate();
      if (createDCInMultiThreadedApartment){
        BeginInvoke(new MethodInvoker(Update));
      }else{
        Update();
      }
    }

    /// <summary>
    /// Both scene queries use the PlanView's DDC device context; the centre is narrowed from wide
    /// to single precision.
    /// </summary>
    public Vector3 GetSceneCentreWorld()
    {
      return this.Plan.Portal.GetSceneCentreWorld(Plan.PlanView.DDC.dc).Narrow;
    }

    public float GetOptimumViewingDistance()
    {
      return (float)(this.Plan.Portal.GetOptimumViewingDistance(Plan.PlanView.DDC.dc));
    }

    /// <summary>
    /// Tests the scene's world bounding sphere against a frustum built from the given pose, and
    /// also suggests a position and ortho zoom that would frame the scene from that direction.
    /// </summary>
    public Frustum.ClipState GetSceneVisibilityFrom(in WideVector3 worldPos, in WideVector3 anglesRadians, bool perspective, float orthoZoom, out WideVector3 suggestedWorldPos, out double suggestedOrthoZoom)
    {
      suggestedWorldPos = worldPos;
      suggestedOrthoZoom = orthoZoom;

      Frustum frustum = new Frustum(Plan, worldPos, anglesRadians, perspective, orthoZoom, ViewPort3D.DefaultClip);
      WideSphere boundsWorld = Plan.Portal.GetSceneBoundsWorld(DDC.dc, ViewPort3D.ListConstraint.AllFlags, null);
      // A zero-radius scene sphere gives Borderline, and the suggestions stay equal to the inputs.
      if (boundsWorld.Radius == 0.0)
      {
        return Frustum.ClipState.Borderline;
      }
      Frustum.ClipState clipState = frustum.FrustumTestSphere(boundsWorld);

      var dirn = anglesRadians.RadiansToDirection();
      // The suggestion is computed from the viewing direction alone, whatever the clip test said,
      // and the ortho zoom is narrowed through float.
      Plan.Portal.CalculateInitialUnzoomedCameraPos(DDC.dc, boundsWorld, perspective, dirn, out suggestedWorldPos, out boundsWorld.Centre, out double camOrtho);
      suggestedOrthoZoom = (float)camOrtho;

      return clipState;
    }

    /// <summary>
    /// Queues the angles while the camera is not ready, as SetCameraWorldPos does with a position.
    /// </summary>
    public void SetCameraAngles(float rollDegrees, float pitchDegrees, float yawDegrees)
    {
      if (!this.CameraReady())
      {
        pendingCameraState.SetAnglesEventually(rollDegrees, pitchDegrees, yawDegrees, this.PerspectiveWanted);
        return;
      }
      this.SetCameraAngles(rollDegrees, pitchDegrees, yawDegrees, this.Plan.Portal.Camera);
    }

    /// <summary>
    /// Without a camera this returns the queued angles; otherwise it extracts ZXY Euler angles from
    /// the camera-to-world quaternion, matching the Z, X, Y order in which the setters build the
    /// rotation.
    /// </summary>
    public void GetCameraAngles(out float rollDegrees, out float pitchDegrees, out float yawDegrees)
    {
      var cam = this.Plan?.Portal?.Camera;
      if (cam == null)
      {
        var p = pendingCameraState.AnglesDegrees;
        rollDegrees = p.Roll;
        pitchDegrees = p.Pitch;
        yawDegrees = p.Yaw;
        return;
      }
      var CameraToWorld = cam.WorldToCamera.Inverted;
      Vector3 scale;
      Vector4 quat;
      Vector3 translation;
      Matrix.Decompose(CameraToWorld, out scale, out quat, out translation);
      var angs = quat.GetQuaternionAnglesZXY();
      rollDegrees = AngleExtensions.RadiansToDegrees(angs.Roll);
      pitchDegrees = AngleExtensions.RadiansToDegrees(angs.Pitch);
      yawDegrees = AngleExtensions.RadiansToDegrees(angs.Yaw);
    }

    /// <summary>
    /// Both zoom accessors go through PlanView; the getter gives 0 when there is no Plan or
    /// PlanView.
    /// </summary>
    public void SetCameraOrthoZoom(float zoom)
    {
      this.Plan?.PlanView?.SetOrthoZoom(zoom);
    }

    public void GetCameraOrthoZoom(out float zoom)
    {
      zoom = this.Plan?.PlanView?.GetOrthoZoom() ?? 0;
    }

    /// <summary>
    /// Reports 0 when there is no Plan or Portal.
    /// </summary>
    public void GetCameraDefaultOrthoZoom(out float zoom)
    {
      zoom = (float)(this.Plan?.Portal?.CalculateInitialUnzoomedOrthoScalingForGizmo(dc) ?? 0);
    }

    /// <summary>
    /// Gives false when there is no Plan.
    /// </summary>
    public bool IsCameraPerspective()
    {
      return this.Plan?.Portal.Perspective ?? false;
    }

    public void DebugCamera()
    {
      this.Plan?.Portal?.DebugCamera();
    }

    /// <summary>
    /// Turns the camera in place to face worldPos, then removes any roll, so the horizon stays
    /// level.
    /// </summary>
    public void RotateCameraToLookAt(Vector3 worldPos)
    {
      if (this.Plan == null) return;
      var portal = this.Plan.Portal;
      if (portal == null) return;
      var camera = portal.Camera;
      if (camera == null) return;
      var cam = camera.WorldToCamera;
      // The target is taken into camera space, where the eye is at the origin, so the look-at
      // matrix built from the origin towards it with Y up is just the extra rotation needed.
      var Target = Matrix.TransformCoord(worldPos, cam);
      var backward = new Vector3(0, 0, 1);
      Vector3 eye = new Vector3(0, 0, 0);
      Vector3 up = new Vector3(0, 1, 0);
      Matrix44 fixit = Matrix.LookAtLH(eye, Target, up);
      cam = cam * fixit;
      Vector3 scale;
      Vector4 quat;
      Vector3 translation;
      Matrix.Decompose(cam, out scale, out quat, out translation);
      // The roll found after composing is cancelled by rotating about the camera's backward Z axis
      // by its negative, then the axes are renormalised from Z and Y.
      var camAng = quat.GetQuaternionAnglesYXZ();
      float roll = camAng.Roll;
      camera.WorldToCamera = Matrix.RenormalizeFromZY(cam * Matrix.IdRotateAxis(backward, -roll));
      camera.CacheStuff();
      RequestRepaint();
    }

    /// <summary>
    /// Moves the product (with the rest of its selection group) out of the scene in the
    /// direction, world Y up and Z back, until its bounding sphere is the gap beyond the scene's.
    /// </summary>
    public void OffsetProduct(ref Guid productID, StackDirection direction, float gapMetres)
    {
      // The aggregate that contains the product is preferred, so whole assemblies move; an unknown
      // Guid does nothing.
      var product = GuidToPreferablyAggregateProduct(productID);
      if (product == null)
        return;
      var portal = Plan.Portal;
      // Every IfcStub in the selection lump gets the same translation, so the group keeps its
      // inner layout.
      var stubs = product.GetSelectionLump().OfType<IfcStub>().ToList();
      var productSphere = portal.GetWorldBoundingSphere(dc, stubs).Wide;
      var sceneSphere = portal.GetSceneBoundsWorld(dc);
      // Left and Right are -X and +X, Front -Z, Back +Z and Up +Y; any other direction falls
      // through to -Y.
      var way = direction == StackDirection.Left ? new WideVector3(-1, 0, 0)
        : direction == StackDirection.Right ? new WideVector3(1, 0, 0)
        : direction == StackDirection.Front ? new WideVector3(0, 0, -1)
        : direction == StackDirection.Back ? new WideVector3(0, 0, 1)
        : direction == StackDirection.Up ? new WideVector3(0, 1, 0)
        : new WideVector3(0, -1, 0);
      // Puts the product's sphere centre at the scene sphere's edge plus its own radius and the
      // gap. Example: scene centre (0,0,0) radius 10, product centre (3,0,0) radius 2, gap 1,
      // Right: target (13,0,0), so move is (10,0,0).
      var move = sceneSphere.Centre + way * (sceneSphere.Radius + productSphere.Radius + gapMetres) - productSphere.Centre;
      RunAccessingDC(() => {
        foreach (var stub in stubs)
          stub.ObjectToWorldTransform = stub.ObjectToWorldTransform.Wide.Translate(move).Narrow;
      }, true);
      // Placement listeners are told only after every stub has been moved.
      OnSelectionPlacementChanged();
      RequestRepaint();
    }

    /// <summary>
    /// Puts the product a metre to the right of the rest of the scene and, when asked, down so
    /// that the bottom of its bounding sphere is level with the scene's.
    /// </summary>
    public void AutoPlaceProduct(IfcStub product, bool onGround)
    {
      var productID = product.GlobalId;
      // Uses OffsetProduct for the sideways move with a 1 metre gap; the drop below is measured
      // afterwards.
      OffsetProduct(ref productID, StackDirection.Right, 1);
      if (!onGround)
        return;
      var portal = Plan.Portal;
      // Both spheres are measured again because the product has just moved.
      var stubs = product.GetSelectionLump().OfType<IfcStub>().ToList();
      var productSphere = portal.GetWorldBoundingSphere(dc, stubs).Wide;
      var sceneSphere = portal.GetSceneBoundsWorld(dc);
      // Lines up the spheres' lowest points. Example: scene centre Y 5 radius 10 (bottom -5),
      // product centre Y 2 radius 1 (bottom 1): drop is -6.
      var drop = new WideVector3(0, (sceneSphere.Centre.Y - sceneSphere.Radius) - (productSphere.Centre.Y - productSphere.Radius), 0);
      RunAccessingDC(() => {
        foreach (var stub in stubs)
          stub.ObjectToWorldTransform = stub.ObjectToWorldTransform.Wide.Translate(drop).Narrow;
      }, true);
      RequestRepaint();
    }

    /// <summary>
    /// Whether the product stands turned about half way between the world's axes in plan
    /// (22.5 to 67.5 degrees), so that stacking directions are better named diagonally.
    /// </summary>
    protected bool DiagonalStackingNamesAppropriate(ref Guid productID)
    {
      var product = GuidToPreferablyAggregateProduct(productID);
      if (product == null)
        return false;
      // The product's local X axis in world coordinates gives its heading in plan.
      var x = product.ObjectToWorldTransform.Wide.XDirection;
      // Takes the heading in the XZ plane, makes it positive and folds it into 0 to 90. Example: X
      // axis (1,0,1) gives 45, so diagonal; -135 becomes 135, then 45.
      var degrees = Math.Abs(Math.Atan2(x.Z, x.X) * 180 / Math.PI) % 90;
      return degrees > 22.5 && degrees < 67.5;
    }

    public void ZoomInside(in Guid guid)
    {
      // Only a product with a mesh can be zoomed into; anything else leaves the camera alone.
      var stub = GuidToMeshNode(guid, Meshness.Yes);
      if (stub == null || !stub.HasMesh)
      {
        return;
      }
      var worldPos = stub.GetZoomInsideWorldPos(dc, 0.25f);
      DirectX.General.ConsoleWriteLine("zoom inside chose " + worldPos.ToString());
      // Moves the eye first; only in perspective is it then turned towards the product's centre,
      // since orthographic views keep their direction.
      SetCameraWorldPos(worldPos, false);
      if (Plan.Portal.Perspective)
      {
        RotateCameraToLookAt(stub.GetCentreWorld(dc));
      }
    }

    #endregion

    #region Camera controls

    public void InvertOrbitControls(bool invertX, bool invertY)
    {
      // These calls write flags on the camera classes (OrbitCamera, SlideCamera, MouseLookCamera),
      // not on this view's own state.
      OrbitCamera.InvertOrbitX = invertX;
      OrbitCamera.InvertOrbitY = invertY;
    }

    public void InvertPerspectiveSlideMouse(bool invertX, bool invertY)
    {
      SlideCamera.InvertPerspectiveSlideXMouse = invertX;
      SlideCamera.InvertPerspectiveSlideYMouse = invertY;
    }

    public void InvertPerspectiveSlideKeys(bool invertX, bool invertY)
    {
      SlideCamera.InvertPerspectiveSlideXKeys = invertX;
      SlideCamera.InvertPerspectiveSlideYKeys = invertY;
    }

    public void SetRotationSpeed(float speed)
    {
      MouseLookCamera.UserRotationSpeed = speed;
    }

    /// <summary>
    /// Mode, button and optional modifier are passed as strings to cameraBindings, separately for
    /// perspective and orthographic.
    /// </summary>
    public void SetMouseButtonMode(bool perspective, string mode, string button, string modifier = null)
    {
      cameraBindings.SetMouseButtonMode(perspective, mode, button, modifier);
    }

    #endregion

    #region desk actions

    /// <summary>
    /// Zooms the portal to fit the scene with factor 1 and then auto-fits the plan, in that order.
    /// </summary>
    public void ResetCameraPosition()
    {
      var plan = this.Plan;
      plan.Portal.ZoomSceneToFit(plan.PlanView.DDC.dc, 1f);
      plan.PlanView.AutoFitPlan();
    }

    bool RawMultiSelectMode { get; set; }

    /// <summary>
    /// Holding Ctrl flips the stored mode (XOR binds tighter than &amp;&amp;), and multi-select is
    /// off while any gizmo pick action is under way. Example: stored mode on with Ctrl held gives
    /// single select.
    /// </summary>
    public bool IsCookedMultiSelectMode
    {
      get { return Win32.Pressed(Keys.ControlKey) ^ RawMultiSelectMode && CursorAction == GizmoPickAction.None; }
    }

    public virtual void SetSelectionMode(bool multiSelect)
    {
      RawMultiSelectMode = multiSelect;
    }

    #endregion

    #region Patterns and colours

    public int GetProductTypePattern(string ifcType, string ifcPredefinedType)
    {
      return this.TexAndColourManager.GetProductTypePattern(ifcType, ifcPredefinedType);
    }

    public void SetProductTypePattern(string ifcType, string ifcPredefinedType, int pattern, bool resetOverrides, bool apply)
    {
      this.TexAndColourManager.SetProductTypePattern(ifcType, ifcPredefinedType, pattern, resetOverrides, apply);
    }

    /// <summary>
    /// Sets PatternOverride on each product directly rather than through TexAndColourManager, and
    /// asks for no repaint.
    /// </summary>
    public void SetProductPattern(IEnumerable<IfcStub> products, int pattern, bool apply)
    {
      foreach (IfcStub product in products)
        product.PatternOverride = pattern;
    }

    public uint GetProductTypeColour(string ifcType, string ifcPredefinedType, ColourUse purpose)
    {
      return this.TexAndColourManager.GetProductTypeColour(ifcType, ifcPredefinedType, purpose);
    }

    public void SetProductTypeColour(string ifcType, string ifcPredefinedType, uint colour, bool resetOverrides, ColourUse purpose, bool apply)
    {
      this.TexAndColourManager.SetProductTypeColour(ifcType, ifcPredefinedType, colour, resetOverrides, purpose, apply);
    }

    /// <summary>
    /// The uint colour is stored as int; nothing happens when there is no Plan or Portal.
    /// </summary>
    public void SetHighlightColour(uint colour)
    {
      var portal = this.Plan?.Portal;
      if (portal != null)
      {
        portal.HighlightColour = (int)colour;
        RequestRepaint();
      };
    }

    public void SetBackgroundColour(uint colour)
    {
      var portal = this.Plan?.Portal;
      if (portal != null)
      {
        portal.BackgroundColour = (int)colour;
        RequestRepaint();
      };
    }

    /// <summary>
    /// Returns -1 when there is no Plan or Portal; note that a stored colour whose bits are all set
    /// also reads back as -1.
    /// </summary>
    public int GetBackgroundColour()
    {
      if (plan?.Portal != null) return (int)plan.Portal.BackgroundColour;
      return -1;
    }

    public void SetGradientColour(uint colour)
    {
      var portal = this.Plan?.Portal;
      if (portal != null)
      {
        portal.GradientColour = (int)colour;
        RequestRepaint();
      };
    }

    public int GetGradientColour()
    {
      if (plan?.Portal != null) return (int)plan.Portal.GradientColour;
      return -1;
    }

    public void SetGradientType(eGradientType gType)
    {
      var p = this.Plan;
      if (p == null)
      {
        return;
      }
      var portal = p.Portal;
      if (portal != null)
      {
        portal.GradientType = gType;
        RequestRepaint();
      };
    }

    /// <summary>
    /// Reports solid colour when there is no portal.
    /// </summary>
    public eGradientType GetGradientType()
    {
      if (plan?.Portal != null) return plan.Portal.GradientType;
      return eGradientType.eSolidColour;
    }

    #endregion

    #region Markup

    /// <summary>
    /// Each call adds a new wrapper lambda, so adding the same action twice makes it run twice, and
    /// the wrapper cannot later be removed by passing the action again.
    /// </summary>
    public void AddToMeasurementAddedEH(Action<object, Guid> stuff)
    {
      MeasurementManager.MeasurementAdded += (object sender, Guid added) => stuff(sender, added);
    }

    public void AddToMeasurementsClearedEH(Action<object, EventArgs> stuff)
    {
      MeasurementManager.MeasurementsCleared += (object sender, EventArgs e) => stuff(sender, e);
    }

    public void ClearAllMeasurements()
    {
      MeasurementManager.ClearAllMeasurements();
    }

    public bool SaveModelMeasurementsToStream(Stream stream, string modelID)
    {
      return MeasurementManager.SaveModelMeasurementsToStream(stream, modelID);
    }

    public bool LoadModelMeasurementsFromStream(Stream stream, string modelID)
    {
      return MeasurementManager.LoadModelMeasurementsFromStream(stream, modelID);
    }

    public void DeleteMeasurement(Guid id)
    {
      MeasurementManager.DeleteMeasurement(id);
    }

    public void SetMeasurementLabel(Guid id, string label)
    {
      MeasurementManager.SetMeasurementLabel(id, label);
    }

    public void ZoomToMeasurement(Guid id, bool preferSavedAngle)
    {
      MeasurementManager.ZoomToMeasurement(id, preferSavedAngle);
    }

    public void ShowMeasurements(Guid[] ids, bool show)
    {
      MeasurementManager.ShowMeasurements(ids, show);
    }

    public int GetModelMeasurements(string modelID, out Guid[] id, out string[] label, out double[] distance, out byte[] dimensions)
    {
      return MeasurementManager.GetModelMeasurements(modelID, out id, out label, out distance, out dimensions);
    }

    public void ShowMeasurementButtons(bool showAddButtons, bool showClearButton)
    {
      MeasurementManager.ShowMeasurementButtons(showAddButtons, showClearButton);
    }

    #endregion

    #region ClearModels

    /// <summary>
    /// With a Unity connection, clearing is left to it: its plane definition cache is emptied and a
    /// ClearModels packet is sent, and nothing local is touched.
    /// </summary>
    public void ClearModels()
    {
      if(Unity != null)
      {
        Unity.PlaneDefCache?.ClearCache();
        new WritePacket(PacketCommand.ClearModels, PacketType.Neither)
          .Deliver(Unity, out _);
        return;
      }
      var plan = this.Plan;
      if (plan == null) return;
      // Locally, the plan, portal, open documents, three display lists, objects and portal
      // wrappers are cleared before the repaint request; the portal is cleared again and both node
      // arrays replaced with empty ones at the end.
      plan.Clear();
      plan.Portal?.Clear();
      RootForm.RemoveDocuments();
      this.DDC.SolidDisplayList = null;
      this.DDC.Tool3DDisplayList = null;
      this.DDC.HUDDisplayList = null;
      this.ResetObjects(false);
      this.DeletePortalWrappers(false);
      this.RequestRepaint();
      if (plan != null)
      {
        plan.Portal?.Clear();
        plan.Nodes = new INode[] { };
      }
      this.Nodes = new INode[] { };
    }

    #endregion

    #region Rendering quality

    public void EnableMenu(bool enable)
    {
      ContextMenuEnabled = enable;
    }

    public float GetAmbientShadowQuality()
    {
      return AmbientShadow;
    }

    /// <summary>
    /// Snaps the quality to one of four levels: 0.75 and above to 1, 0.375 and above to 0.5, above
    /// 0.125 to 0.25, else 0. Example: 0.6 becomes 0.5.
    /// </summary>
    public void SetAmbientShadowQuality(float quality)
    {
      if (quality >= 0.75)
        quality = 1f;
      else if (quality >= 0.375)
        quality = 0.5f;
      else if (quality > 0.125)
        quality = 0.25f;
      else
        quality = 0f;
      RunAccessingDC(() => AmbientShadow = quality, true);
      if (Unity != null)
      {
        // Turns the snapped value into the level Unity expects, 0 to 3, using the same thresholds;
        // 0.5 gives 2.
        int q = 0;
        if (quality >= 0.75f)
          q = 3;
        else if (quality >= 0.375f)
          q = 2;
        else if (quality > 0.125)
          q = 1;
        else
          q = 0;
        new WritePacket(PacketCommand.AmbientOcclusion_SetQuality, PacketType.Neither)
          .Write(q).Deliver(Unity, out _);
      }
    }

    /// <summary>
    /// Reads back the sample count the device context holds.
    /// </summary>
    public int GetMultiSamplingQuality()
    {
      return this.DDC.dc.Samples;
    }

    /// <summary>
    /// Values above 6 become 8, 4 to 6 become 4, below 2 become 1, and 2 and 3 are kept. Example: 5
    /// gives 4.
    /// </summary>
    public void SetMultiSamplingQuality(int quality)
    {
      if (quality > 6)
        quality = 8;
      else if (quality > 3)
        quality = 4;
      else if (quality < 2)
        quality = 1;
      // The same value goes to the local portal under DC access and, when connected, to Unity.
      RunAccessingDC(() => this.Plan.Portal.SetMultisampling(quality, dc), true);
      if (Unity != null)
      {
        new WritePacket(PacketCommand.CameraAntiAlias_SetQuality, PacketType.Neither)
          .Write(quality).Deliver(Unity, out _);
      }
    }

    public void SetOIT(bool set)
    {
      this.Plan.Portal.OrderIndependentTransparency = set;
    }

    /// <summary>
    /// Period is the integer count of milliseconds per frame, so 60 gives 16 ms, slightly faster
    /// than asked; 0 is ignored, which avoids dividing by zero.
    /// </summary>
    public void SetRefreshRate(byte framesPerSecond)
    {
      if (framesPerSecond > 0)
      {
        GlobalTimer.Period = 1000 / framesPerSecond;
      }
    }

    public void ShowBackFaces(bool show)
    {
      this.Plan.Portal.ShowBackFaces = show;
    }

    #endregion

    /// <summary>
    /// Returns only the first statistic from GetMeshStats at maximum LOD and discards the other
    /// two.
    /// </summary>
    int StubRank(IfcStub stub)
    {
      this.DDC.dc.GetMeshStats(stub.MeshPtr, out int rank, out int _, out int _, LodMode.Max);
      return rank;
    }

    #region SetCartoonMode Enable_CSG

    /// <summary>
    /// Picks one of four render modes from the two flags; both false means normal rendering.
    /// </summary>
    public void SetCartoonMode(bool showShapeDiscontinuities, bool showProductDiscontinuities)
    {
      if (showShapeDiscontinuities)
      {
        if (showProductDiscontinuities)
        {
          RenderMode = ViewPort3D.RenderMode.ShapeAndOrIdDiscontinuityCartoon;
        }
        else
        {
          RenderMode = ViewPort3D.RenderMode.ShapeDiscontinuityCartoon;
        }
      }
      else
      {
        if (showProductDiscontinuities)
        {
          RenderMode = ViewPort3D.RenderMode.IdDiscontinuityCartoon;
        }
        else
        {
          RenderMode = ViewPort3D.RenderMode.Normal;
        }
      }
    }

    /// <summary>
    /// Sets one static CSGEnabled flag on both the IFC2x3 element and IFC4 product classes, so it
    /// affects every model loaded in either schema.
    /// </summary>
    public void EnableCSG(bool enable)
    {
      MiviVan.IFC2x3.IfcElement.CSGEnabled = enable;
      MiviVan.IFC4.IfcProduct.CSGEnabled = enable;
    }

    /// <summary>How split (CSG) results show: solid, with the split product in focus and the rest transparent, or all transparent.</summary>
    public enum CSGTransparencies { Solid, FocusTransparent, Transparent }

    /// <summary>
    /// Starts as Solid.
    /// </summary>
    public CSGTransparencies CSGTransparencyChoice { get; set; } = CSGTransparencies.Solid;

    /// <summary>
    /// Scales each visible product by its complexity, the measure ViewPort3DRenderTests colours
    /// by (log10 of the index count): simple products shrink, down to a tenth.
    /// </summary>
    public void ScaleByComplexity()
    {
      // Only display lists that are solids in a single cluster are walked, and each root is
      // treated as an IfcQuickLoad.
      foreach (var dlInfo in Plan.Portal.MainDisplayLists(ViewPort3D.ListConstraint.Solids | ViewPort3D.ListConstraint.SingleCluster))
      {
        foreach (IfcStub stub in (dlInfo.Root as IfcQuickLoad).VisibleStubs)
        {
          // Scale is 0.2 times log10 of the index count minus 0.1, clamped to 0..1 and then raised
          // to at least 0.1. Examples: 1000 indices give 0.5, 100 give 0.3, 1 gives 0.1.
          var scale = (float)Math.Max(0.1, (Math.Log10(stub.MeshIndexCount) * 0.2 - 0.1).Clamp01());
          stub.SetWorldScaling(DDC.dc, new Vector3(scale, scale, scale));
        }
      }
      RequestRepaint();
    }
    #endregion

    #region Splits

    /// <summary>
    /// Builds a frame on the plane, Z along the unit normal, X and Y from cross products, origin at
    /// the plane point nearest the world origin, and passes it to SplitProductIntoGrid.
    /// </summary>
    public Guid[] SplitProductIntoTwo(in Guid product, in Plane planeWorld)
    {
      var planeWide = planeWorld;
      var P = planeWide.Normal.Normalized;
      var D = new WideVector3(0, 1, 0);
      // World Y helps form X unless the normal lies within the 0.9 dot-product limit of Y, where
      // the cross product would be tiny; then world Z is used.
      if (Math.Abs(planeWide.Normal.Dot(D)) > 0.9)
        D = new WideVector3(0, 0, 1);
      var X = WideVector3.Cross(P, D).Normalized;
      var Y = WideVector3.Cross(X, P).Normalized;
      var centre = planeWide.PointNearestOrigin;
      Matrix44 localAxes = Matrix.Identity;
      localAxes.XDirection = X.Narrow;
      localAxes.YDirection = Y.Narrow;
      localAxes.ZDirection = P.Narrow;
      localAxes.Translation = centre.Narrow;
      return SplitProductIntoGrid(product, new float[] { }, new float[] { .5f }, localAxes, false, true, false);
    }

    /// <summary>
    /// The two lists run in parallel: splitOrMerge[i] belongs to products[i].
    /// </summary>
    public void GetSplitAndMergedProducts(IIfcProductRoot root, out List<Guid> products, out List<bool> splitOrMerge)
    {
      var splitDefs = root.SplitDefinitions;
      products = splitDefs.SplitAndMergedGuids(out bool[] splitsOrMerge).ToList();
      splitOrMerge = new List<bool>(splitsOrMerge);
    }

    /// <summary>
    /// Concatenates the per-root lists in AllRenderRoots order, keeping them aligned.
    /// </summary>
    public void GetSplitAndMergedProducts(out List<Guid> allProducts, out List<bool> allSplitOrMerge)
    {
      allProducts = new List<Guid>();
      allSplitOrMerge = new List<bool>();
      foreach (var renderRoot in Plan.AllRenderRoots)
      {
        GetSplitAndMergedProducts(renderRoot, out List<Guid> products, out List<bool> splitsOrMerges);
        allProducts.AddRange(products);
        allSplitOrMerge.AddRange(splitsOrMerges);
      }
    }

    /// <summary>
    /// Returns the Guids of the child nodes of a split product; an unknown or unsplit product gives
    /// an empty array.
    /// </summary>
    public Guid[] GetProductSplits(in Guid product)
    {
      var stubs = this.Plan.CombinedQuickLoads.GuidToProduct(product, Meshness.Yes) as IfcStub;
      if (stubs == null || !stubs.IsSplit)
      {
        return new Guid[] { };
      }
      return stubs.Nodes.Select(node => (node as IfcStub).GlobalId).ToArray();
    }

    public Guid GetParentOfSplitProduct(in Guid split)
    {
      // An unknown Guid comes back unchanged.
      var stub = this.Plan.CombinedQuickLoads.GuidToProduct(split, Meshness.Yes) as IfcStub;
      if (stub == null)
      {
        return split;
      }
      var parentStub = stub.Parent as IfcStub;
      // A product whose parent is not a split IfcStub is its own parent, so its own Guid comes
      // back.
      if (parentStub == null || !parentStub.IsSplit)
      {
        return split;
      }
      return parentStub.GlobalId;
    }

    /// <summary>
    /// A root with no merge for that Guid gives an empty array instead of null.
    /// </summary>
    public Guid[] GetMergedProductGuids(IIfcProductRoot root, in Guid merged_product)
    {
      return root.SplitDefinitions.MergedGuids(merged_product) ?? new Guid[] { };
    }

    /// <summary>
    /// Collects matches from every render root; roots that return null add nothing.
    /// </summary>
    public Guid[] GetMergedProductGuids(in Guid merged_product)
    {
      List<Guid> vals = new List<Guid>();
      foreach (var root in Plan.AllRenderRoots)
      {
        var stubs = root.SplitDefinitions.MergedGuids(merged_product);
        if (stubs != null)
        {
          vals.AddRange(stubs);
        }
      }
      return vals.ToArray();
    }

    public Guid[] GetSplitProductGuids(IIfcProductRoot root, in Guid split_product)
    {
      // A root with no split children for that Guid gives an empty array instead of null.
      return root.SplitDefinitions.SplitChildGuids(split_product) ?? new Guid[] { };
    }

    /// <summary>
    /// Collects split children from every render root; roots that return null add nothing.
    /// </summary>
    public Guid[] GetSplitProductGuids(in Guid split_product)
    {
      List<Guid> vals = new List<Guid>();
      foreach (var root in Plan.AllRenderRoots)
      {
        var stubs = root.SplitDefinitions.SplitChildGuids(split_product);
        if (stubs != null)
        {
          vals.AddRange(stubs);
        }
      }
      return vals.ToArray();
    }

    /// <summary>
    /// Each root is bound to this view before its splits are unapplied; the first failure stops the
    /// loop and gives false. With no roots the result is true.
    /// </summary>
    public bool ClearSplits()
    {
      bool ret = false;
      RunAccessingDC(() =>
      {
        foreach (var row in Plan.AllRenderRoots)
        {
          row.SplitDefinitions.DefsPlanView = this;
          if (!row.SplitDefinitions.UnapplyAll(this, true))
          {
            ret = false;
            return;
          }
        }
        ret = true;
      }, true);
      return ret;
    }

    /// <summary>
    /// Unlike ClearSplits, every root is tried even after a failure; the result is true only if
    /// LoadFromCloudMeta returned true for all of them.
    /// </summary>
    public bool LoadSplits()
    {
      bool ret = false;
      RunAccessingDC(() =>
      {
        try
        {
          bool OK = false;
          bool resave = false;
          foreach (var cloudModel in Plan.AllRenderRoots)
          {
            OK |= !cloudModel.SplitDefinitions.LoadFromCloudMeta(this, cloudModel.CloudModelStringID, out bool thisResaved);
            resave |= thisResaved;
          }
          ret = !OK;
        }
        catch
        {
          throw;
        }
      }, true);
      return ret;
    }

    /// <summary>
    /// Every root is saved; a single failing save makes the whole result false.
    /// </summary>
    public bool SaveSplits()
    {
      bool ret = false;
      RunAccessingDC(() =>
      {
        try
        {
          bool err = false;
          foreach (var cloudModel in Plan.AllRenderRoots)
          {
            err |= !cloudModel.SplitDefinitions.SaveToCloudMeta(cloudModel.CloudModelStringID, this);
          }
          ret = !err;
        }
        catch
        {
          throw;
        }
      }, true);
      return ret;
    }

    /// <summary>
    /// Returns false when there is no Plan, no root for the project ID, or no split definitions;
    /// otherwise it gives the UnapplyAll result.
    /// </summary>
    public bool ClearSplitsForModel(Guid cloudProjectID)
    {
      bool ret = false;
      RunAccessingDC(() =>
      {
        try
        {
          if (this.Plan == null)
          {
            ret = false;
            return;
          }
          var cloudModel = this.Plan.CombinedQuickLoads?.FindProductRoot(cloudProjectID);
          if (cloudModel == null)
          {
            ret = false;
            return;
          }
          var splits = cloudModel.SplitDefinitions;
          if (splits == null)
          {
            ret = false;
            return;
          }
          splits.DefsPlanView = this;
          ret = splits.UnapplyAll(this, true);
        }
        catch
        {
          throw;
        }
      }, true);
      return ret;
    }

    public bool LoadCloudSplitsForModel(Guid cloudProjectID, out bool resaveRecommended)
    {
      bool ret = false;
      // Lambdas cannot capture out parameters, so the resave hint goes through a local and is
      // copied out after RunAccessingDC returns.
      bool resaveRec = false;
      RunAccessingDC(() =>
      {
        resaveRec = false;
        try
        {
          var cloudModel = this.Plan.CombinedQuickLoads?.FindProductRoot(cloudProjectID);
          if (cloudModel == null)
          {
            ret = false;
            return;
          }
          var splits = cloudModel.SplitDefinitions;
          if (splits == null)
          {
            ret = false;
            return;
          }
          ret = splits.LoadFromCloudMeta(this, cloudModel.CloudModelStringID, out resaveRec);
        }
        catch (ReflectionTypeLoadException ex)
        {
          ex.DebugReflectionTypeLoadException();
          ret = false;
        }
        catch
        {
          throw;
        }
      }, true);
      resaveRecommended = resaveRec;
      return ret;
    }

    public bool SaveSplitsForModel(Guid cloudProjectID)
    {
      bool ret = false;
      RunAccessingDC(() =>
      {
        try
        {
          // Looks up only the root for this project ID; an unknown ID gives false.
          var cloudModel = this.Plan.CombinedQuickLoads?.FindProductRoot(cloudProjectID);
          if (cloudModel == null)
          {
            ret = false;
            return;
          }
          var splits = cloudModel.SplitDefinitions;
          if (splits == null)
          {
            ret = false;
            return;
          }
          ret = splits.SaveToCloudMeta(cloudModel.CloudModelStringID, this);
        }
        catch
        {
          throw;
        }
      }, true);
      return ret;
    }

    /// <summary>
    /// Storing writes the definitions and always returns false. Loading removes the splits now
    /// applied, reads the new ones and applies them, returning ApplyAll's result.
    /// </summary>
    public bool SerializeSplits(Archive ar, Guid cloudProjectID)
    {
      bool res = false;
      RunAccessingDC(() =>
      {
        try
        {
          var splits = this.Plan.CombinedQuickLoads.FindProductRoot(cloudProjectID).SplitDefinitions;
          if (ar.Storing)
          {
            splits.DefsPlanView = this;
            splits.Serialize(ar);
            res = false;
          }
          else
          {
            splits.UnapplyAll(this, true);
            splits.Serialize(ar);
            res = splits.ApplyAll(this, null);
          }
        }
        catch (Exception ex)
        {
          // Any exception, including a missing root for the ID, is shown to the user and gives
          // false.
          ShowException(ex);
          res = false;
        }
      }, true);
      return res;
    }

    /// <summary>
    /// Needs at least two of the Guids to resolve to IfcStubs, all from the same root; the rest are
    /// ignored.
    /// </summary>
    public bool CanMergeProducts(Guid[] mergeGuids)
    {
      var productsRoot = this.Plan.CombinedQuickLoads;
      var stubs = GuidsToProducts(mergeGuids, productsRoot).OfType<IfcStub>().ToList();
      if (stubs.Count() < 2)
      {
        return false;
      }
      return IfcStub.SameRoot(stubs, this.Plan);
    }

    public Guid? MergeProducts(Guid[] mergeGuids, bool unlessPointless)
    {
      Guid? ret = null;
      RunAccessingDC(() =>
      {
        var productsRoot = this.Plan.CombinedQuickLoads;
        if (!CanMergeProducts(mergeGuids))
        {
          ret = null;
          return;
        }
        // The parent is the smallest Guid among those that resolve to IfcStubs, so the same set
        // gives the same parent in any input order.
        var minGuid = mergeGuids.Where(guid => productsRoot.GuidToProduct(guid, Meshness.Yes) as IfcStub != null).Min();
        var mergeParent = new ProductSplitDefinition.Part(productsRoot.GuidToProduct(minGuid, Meshness.Yes) as IfcStub, null);
        var mergeDef = new ProductSplitDefinitionMerge(mergeParent, mergeGuids);
        mergeDef.SourceGuid = mergeParent.guid;
        // PushSplit may return null, and then the merge returns null; otherwise the first
        // resulting Guid is returned.
        ret = PushSplit(mergeDef, unlessPointless)?.FirstOrDefault();
      }, true);
      return ret;
    }

    #endregion

  }
}
}

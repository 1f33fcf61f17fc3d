/*
 * Groups project stubs into clusters by solar position, and gives the 3D view its user
 * clipping-plane API, its document and model loading paths, and its product and selection queries.
 * Clipping-plane calls either send a packet to Unity when one is attached, or change the portal's
 * plane storage inside RunAccessingDC and then raise the matching ClippingPlane event and request
 * a repaint. Loading goes through MakeRenderableDoc and EnsureView, which end in SetLoadedDoc, and
 * then hands the file or stream to BackgroundReadFile or BackgroundReadStream. Each load and save
 * method pauses GlobalTimer and resumes it in a finally block, so the timer restarts even when the
 * load throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Serialization;
using static Apex.DirectX;
using EmbeddableViewer;


namespace Apex
{
    /// <summary>
    /// Plan. This is like the root of a 3D view, typically viewing all or some of the model.
    /// </summary>
    public partial class Plan : Node
    {
        internal partial class ProjectClusters
        {
            /// <summary>
            /// Clusters in insertion order; NextCluster steps through them in this order, and
            /// OverlayClusters reduces the list to one entry.
            /// </summary>
            List<ProjectCluster> clusters = new List<ProjectCluster>();

            /// <summary>
            /// SkipWhile drops every cluster before current, and Skip(1) then drops current itself.
            /// If current is the last cluster or is not in the list, nothing is left, so
            /// DefaultCluster is returned.
            /// </summary>
            internal ProjectCluster NextCluster(ProjectCluster current)
            {
                return clusters.SkipWhile(cluster => cluster!=current).Skip(1).FirstOrDefault() ?? DefaultCluster;
            }

            /// <summary>
            /// Each cluster is cleared before the list is emptied, so clusters still referenced
            /// elsewhere (for example through ProjectData.Cluster) are left empty rather than
            /// holding stale projects.
            /// </summary>
            internal void Clear()
            {
                foreach(var cluster in clusters)
                    cluster.Clear();
                clusters.Clear();
            }

            /// <summary>
            /// Nearest cluster by squared distance, with a cap: only clusters whose squared
            /// distance is below 3.6e9, that is, a distance under 60000, can win. An empty list or
            /// no cluster in range gives null.
            /// </summary>
            internal ProjectCluster BestClusterFor(in WideVector3 solarPos)
            {
                double best = 3.6e9;
                ProjectCluster ret = null;
                foreach(var cluster in clusters)
                {
                    var dist = solarPos.DistanceSquared(cluster.SolarPosition);
                    // The comparison is strict, so of two equally near clusters the earlier one in
                    // the list is kept.
                    if(dist < best)
                    {
                        best = dist;
                        ret = cluster;
                    }
                }
                return ret;
            }


            /// <summary>
            /// Merges every other cluster into DefaultCluster through DumpInto, which is given the
            /// lookup. Afterwards the list holds only that one cluster, and it is added even if it
            /// was not in the list before.
            /// </summary>
            public ProjectCluster OverlayClusters(Dictionary<Node, ProjectData> projectsLookup)
            {
                // DefaultCluster is read once so that the filter and the final list both use the
                // same instance.
                var dest = DefaultCluster;
                foreach(var cluster in clusters.Where(cluster=>cluster != dest))
                    cluster.DumpInto(dest, projectsLookup);
                clusters.Clear();
                clusters.Add(dest);
                return dest;
            }


            /// <summary>
            /// Joins the nearest cluster in range, or starts a new cluster centred on solarPos when
            /// BestClusterFor finds none.
            /// </summary>
            public void AddProject(Node projectStub, in WideVector3 solarPos, Dictionary<Node, ProjectData> projectsLookup)
            {
                var destCluster = BestClusterFor(in solarPos);
                if(destCluster==null)
                    clusters.Add(destCluster = new ProjectCluster(in solarPos));
                destCluster.AddProject(projectStub);
                // The back-reference is only set when the stub already has an entry in the lookup.
                // Without one, RemoveProject cannot find the stub's cluster later.
                if(projectsLookup.TryGetValue(projectStub, out var projectData))
                    projectData.Cluster = destCluster;
            }

            public void RemoveProject(Node projectStub, Dictionary<Node, ProjectData> projectsLookup)
            {
                // Scans the lookup pairs to find the stub's recorded cluster. If there is no entry
                // or no cluster, nothing happens, and the lookup entry itself is left in place.
                var cluster = projectsLookup.Where(pair => pair.Key == projectStub).Select(pair => pair.Value.Cluster).FirstOrDefault();
                cluster?.RemoveProject(projectStub);
            }

            public void RemoveProjectsForRoot(MiviVan.IIfcProductRoot productRoot, Dictionary<Node, ProjectData> projectsLookup)
            {
                // ToArray takes a snapshot because the loop removes entries from the same
                // dictionary, and removing during enumeration would throw. Matching goes by each
                // key's nearest IIfcProductRoot ancestor.
                foreach(var pair in projectsLookup.Where(pair => pair.Key.GetAncestral<MiviVan.IIfcProductRoot>()==productRoot).ToArray())
                {
                    pair.Value.Cluster.RemoveProject(pair.Key);
                    projectsLookup.Remove(pair.Key);
                }
            }

            public void Trace() // for debugging cluster output
            {
                foreach(var cluster in clusters)
                {
                }
            }
        }

        [ClassInterface(ClassInterfaceType.None)]
        public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
        {
            /// <summary>
            /// I've never seen a card that doesn't do this, - could be NumMips - but NumMips might be limited to 6, Apex might expect 6.
            /// </summary>
            internal const int WorldUserClipPlanes = 6;

            /// <summary>
            /// ThreadStatic gives each thread its own copy of this static value.
            /// </summary>
            [ThreadStatic]
            static int liveHandles;

            private bool batchingGrowthSimulation;
            private HashSet<MiviVan.IfcStub> batchedGrowthStubs;
            private MiviVan.DisplayLists lazyStateChangeDisplayLists;
            private int batchNesting;


            public const float zoomCorrection = 27.87f;
            private bool freehandExtendLines;
            public Assembly EmbeddableAssembly;

            /// <summary>
            /// Each stencil flag is a distinct single bit (128, 1, 2, 4), so the flags can be
            /// combined in one stencil byte.
            /// </summary>
            const byte StencilBit_Lineless = 128;
            const byte StencilBit_Portal = 1;
            const byte StencilBit_BackFacing = 2;
            const byte StencilBit_Background = 4;

            internal Unity unity;
            public EmbeddableViewerControl EmbeddableViewerControl => this as EmbeddableViewerControl;

            private AppRootForm rootForm;
            private ViewPort3D.RenderMode renderMode = ViewPort3D.RenderMode.Normal;
            private bool showDebugText = false; // due to camera movement at mo
            [DontSerializeTest]
            private Plan plan;
            [DontSerializeTest]
            private DDC threadDDC;
            private Tool activeTool;
            private MeshWrapper coneMesh;
            private MeshWrapper revolvedThingyMesh;
            private MeshWrapper sphereMesh;
            private MeshWrapper closedCylinderMesh;
            private MeshWrapper openCylinderMesh;
            private MeasureManager measureManager;
            private AnimationManager animationManager;
            private SynchronizationContext mainSyncContext;
            MeshCollection signVolumeMeshes = null;
            DisplayList signVolumeDList = null;
            
            private bool disposed;
            [ThreadStatic] 
            public EventHandler CursorModeChanged;

            private GizmoPickAction cursorAction;
            private Cursor cursorToUse;
            private bool cursorRequiresDisposal;

            public EventHandler ReleasePin;

            [DontSerializeTest]
            Stack<PickInfo> pickStack = new Stack<PickInfo>();
            PickInfo mouseMovePick;

            /// <summary>
            /// Being static and ThreadStatic, each thread holds its own subscriber list for this
            /// handler.
            /// </summary>
            [ThreadStatic]
            public static EventHandler HandleDestroy;

            int wheelDelta;

            bool bulkHitTest;

            [DontSerializeTest]
            SnapshotType photoType = SnapshotType.None;
            [DontSerializeTest]
            string photoFileName = null;
            [DontSerializeTest]
            string photoMsg;
            /// <summary>
            /// BitmapCrossThreadshot, <see cref="Bitmap"/> is used only so it can be conveniently crossed between different threads (created in foreground, used in background)
            /// </summary>
            [DontSerializeTest]
            Bitmap lastGrabbedBitmap;

            internal bool providingVideoContent;

            public int ContextMenusActive = 0;
            

            BasicGrappleHookZoom grappleHook = null;
            public bool WheelRaiseLowerOrtho;
            [DontSerializeTest]
            bool interpolateFOV;
            [DontSerializeTest]
            float targetScale;

            
            /// <summary>
            /// Number of debug display lists that RenderProgress cycles through; its show index
            /// wraps modulo this count.
            /// </summary>
            const int debugDisplayLists = 2;

            [DontSerializeTest]
            DisplayList hudDisplayList;
            [DontSerializeTest]
            DisplayList tool3DDisplayList;

            [DontSerializeTest]
            int iDebugDisplayListBuild = 0;

            [DontSerializeTest]
            bool suppressOnRenderException;

            static DateTime? graphicsDLLTime;
            static DateTime? apiDLLTime;

            bool skyLoaded;

            [DontSerializeTest]
            Vector2 scrollPosOfMiddlePerspective;
            public WideVector3 TrackballPivotWorld;
            public WideVector2 TrackballPickPos;

            #region Clipping planes

            /// <summary>
            /// When Unity is attached, one packet carrying every id is delivered and local plane
            /// storage is not touched. Otherwise each id is removed from the portal on the DC side.
            /// </summary>
            public void DeleteClipPlanes(Guid[] ids)
            {
                if(Unity != null) {
                    new WritePacket(PacketCommand.ClippingPlaneDelete, PacketType.Question).Write(ids).Deliver(Unity, out Exception error);
                    return;
                }
                RunAccessingDC(() => {
                    foreach(var id in ids)
                        Plan.Portal.RemovePlaneDefByID(in id, false);
                }, true);
            }

            /// <summary>
            /// Single-id form of DeleteClipPlanes.
            /// </summary>
            public void DeleteClipPlane(Guid id) => DeleteClipPlanes(new[] { id });

            /// <summary>
            /// Makes the plane with the id, or moves it, to a*x + b*y + c*z + d = 0 in flipped
            /// solar coordinates (as GetClippingPlaneInfo gives them) and activates it. False when
            /// the clip planes cannot take it; a new plane is then dropped again.
            /// </summary>
            public bool DefineClippingPlane(Guid id, double a, double b, double c, double d, uint colour, bool visibleManipulator)
            {
                // The portal and the converted solar plane are taken before entering
                // RunAccessingDC, so the lambda only does storage and activation work.
                var portal = Plan.Portal;
                var solarPlane = FlippedSolarToSolar(new Plane(new WideVector3(a, b, c), d, false));
                bool ok = false;
                RunAccessingDC(() => {
                    var def = portal.planeStorage.GetPlaneDef(id) as PlaneDefAndCap;
                    // A stored definition that is not a PlaneDefAndCap also counts as missing
                    // here, and a new definition is created for the id.
                    bool added = def == null;
                    if(added) {
                        def = new PlaneDefAndCap(in id, colour, this);
                        portal.planeStorage.AddPlaneDef(def);
                    }
                    // The definition is switched off before its plane, colour and manipulator
                    // change, and TryActivate then decides whether it comes back on with the new
                    // values.
                    def.Active = false;
                    def.SolarPlane = solarPlane;
                    def.Recolour(colour, ColourUse.GroundDiffuse);
                    def.ShowManipulator = visibleManipulator;
                    ok = portal.TryActivate(dc, def);
                    // A new plane that cannot be activated is taken out of storage again and
                    // raises no event. An existing plane that fails stays stored but inactive, and
                    // still raises ClippingPlaneChanged.
                    if(!ok && added) {
                        portal.planeStorage.RemovePlaneDef(def, false, null);
                        return;
                    }
                    if(added)
                        OnClippingPlaneAdded(in id);
                    else
                        OnClippingPlaneChanged(in id);
                }, true);
                RequestRepaint();
                // ok is written inside the lambda, so this return depends on RunAccessingDC having
                // run the lambda by the time it returns.
                return ok;
            }

            /// <summary>
            /// Shows or hides a plane that is kept; false when there is no such plane or the clip
            /// planes cannot take it.
            /// </summary>
            public bool ActivateClipPlane(Guid id, bool activate)
            {
                // The definition is looked up before RunAccessingDC, and an unknown id returns
                // false without raising an event.
                var portal = Plan.Portal;
                var def = portal.planeStorage.GetPlaneDef(id);
                if(def == null)
                    return false;
                bool ok = true;
                RunAccessingDC(() => {
                    // Activating an already active plane skips TryActivate and returns true.
                    // Deactivating sets the flag first, and InitUserClipPlanes then rebuilds the
                    // device clip planes from the remaining active ones.
                    if(activate)
                        ok = def.Active || portal.TryActivate(dc, def);
                    else if(def.Active) {
                        def.Active = false;
                        ok = portal.InitUserClipPlanes(dc, true);
                    }
                }, true);
                // The Shown or Hidden event is raised whatever ok is, and also when the state did
                // not change, for example when hiding a plane that was already inactive.
                if(activate)
                    OnClippingPlaneShown(in id);
                else
                    OnClippingPlaneHidden(in id);
                RequestRepaint();
                return ok;
            }

            /// <summary>
            /// Delegates the inversion to plane storage on the DC side for the given id.
            /// </summary>
            public void InvertClippingPlane(Guid id) => RunAccessingDC(() => Plan.Portal.planeStorage.InvertClippingPlane(id, Plan.Portal), true);

            public bool SetClippingPlaneEquation(Guid id, double a, double b, double c, double d)
            {
                return false;
            }

            /// <summary>
            /// With Unity attached, the count and ids come from Unity's PlaneDefCache; otherwise
            /// they come from local plane storage. activeOnly limits both to active planes.
            /// </summary>
            public int GetClippingPlanes(out Guid[] planeIDs, bool activeOnly)
            {
                if(Unity != null)
                    return Unity.PlaneDefCache.GetClippingPlanes(out planeIDs, activeOnly);
                return Plan.Portal.planeStorage.GetClippingPlanes(out planeIDs, activeOnly);
            }

            /// <summary>
            /// Reads local plane storage only, with no Unity branch. The plane is converted back to
            /// flipped solar coordinates, so the a, b, c, d values match those DefineClippingPlane
            /// accepts.
            /// </summary>
            public bool GetClippingPlaneInfo(in Guid id, out double a, out double b, out double c, out double d, out uint colour, out bool manipulatorVisible, out bool active, out bool hasAnySolidCaps)
            {
                var def = Plan.Portal.planeStorage.GetPlaneDef(id);
                // An unknown id zeroes every output and returns false.
                if(def == null) {
                    a = b = c = d = 0d;
                    colour = 0u;
                    manipulatorVisible = false;
                    active = false;
                    hasAnySolidCaps = false;
                    return false;
                }
                var solarPlane = def.SolarPlane;
                var plane = SolarToFlippedSolar(in solarPlane);
                a = plane.Normal.X;
                b = plane.Normal.Y;
                c = plane.Normal.Z;
                d = plane.d;
                colour = def.Colour;
                active = def.Active;
                manipulatorVisible = def.ShowManipulator;
                hasAnySolidCaps = def.HasCaps;
                return true;
            }

            public void ShowClippingPlaneButtons(bool show)
            {
                // The button change is made through the DC inside RunAccessingDC.
                RunAccessingDC(() => dc.ShowClippingPlaneButtons(show), true);
            }

            /// <summary>
            /// Sets the two portal flags directly, outside RunAccessingDC and without a repaint.
            /// </summary>
            public void EnableClippingPlanes(bool planeEditingUI, bool colourClippedProductEdges)
            {
                var portal = Plan.Portal;
                portal.ShowUserClipTools = planeEditingUI;
                portal.DyeClipEdges = colourClippedProductEdges;
            }

            public void SetClippingPlaneInfo(in Guid id, uint colour, bool visibleManipulator)
            {
                if(Unity != null) {
                    new WritePacket(PacketCommand.ClippingPlaneSetInfo, PacketType.Question).Write(in id).Write(colour).Write(visibleManipulator).Deliver(Unity, out Exception error);
                    return;
                }
                var portal = Plan.Portal;
                var def = portal.planeStorage.GetPlaneDef(id) as PlaneDefAndCap;
                if(def == null)
                    return;
                // Only the low 24 bits of the colours are compared, so a change confined to the
                // top byte counts as no change. For example, 0x80FF0000 and 0xFFFF0000 both mask
                // to 0xFF0000, and the method then does nothing.
                if((def.Colour & 0xFFFFFFu) != (colour & 0xFFFFFFu) || def.ShowManipulator != visibleManipulator) {
                    RunAccessingDC(() => {
                        def.Recolour(colour, ColourUse.GroundDiffuse);
                        def.ShowManipulator = visibleManipulator;
                        // Plane edges are flagged for an update, and the change event is raised
                        // through the portal's PlanView rather than through this instance.
                        portal.RememberToUpdatePlaneEdges();
                        var defID = def.ID;
                        portal.PlanView.OnClippingPlaneChanged(in defID);
                    }, true);
                    RequestRepaint();
                }
            }

            public void GenerateClippingPlaneCap(in Guid id)
            {
                if(Unity != null) {
                    // In the Unity path the packet is sent as PacketType.Neither, and nothing is
                    // read back.
                    new WritePacket(PacketCommand.ClippingPlaneGeneratePlaneCap, PacketType.Neither).Write(in id).Deliver(Unity, out Exception error);
                    return;
                }
                // The cap is generated only if the id exists, but ClippingPlaneChanged is raised
                // in either case. This path does not use RunAccessingDC.
                Plan.Portal.planeStorage.GetPlaneDef(id)?.GenerateCap(this);
                OnClippingPlaneChanged(in id);
            }

            public void RemoveClippingPlaneCap(in Guid id)
            {
                if(Unity != null) {
                    new WritePacket(PacketCommand.ClippingPlaneRemovePlaneCap, PacketType.Neither).Write(in id).Deliver(Unity, out Exception error);
                    return;
                }
                var def = Plan.Portal.planeStorage.GetPlaneDef(id) as PlaneDefAndCap;
                // Nothing happens and no event is raised unless the plane exists and already has
                // caps.
                if(def != null && def.HasCaps) {
                    def.RemoveCap(this);
                    OnClippingPlaneChanged(in id);
                }
            }

            protected internal bool StartEditingClippingPlane(AlignCameraDOF mode, Guid planeID)
            {
                if(Unity != null) {
                    // In the Unity path the packet's reply is read as the bool that reports
                    // whether editing started.
                    new WritePacket(PacketCommand.ClippingPlaneStartEdit, PacketType.Question).Write(in planeID).Write((int)mode).Deliver(Unity, out Exception error).Read(out bool started);
                    return started;
                }
                // Editing is refused while an interactive split is in progress.
                if(FindInteractiveSplit() != null)
                    return false;
                bool ret = false;
                RunAccessingDC(() => {
                    ret = PlaneStorage.EditClippingPlane(mode, planeID, Plan.Portal);
                }, true);
                return ret;
            }

            /// <summary>
            /// Only sets the flag on the root passed in; other loaded models keep their caps.
            /// </summary>
            public void SuppressClippingPlaneCapForModel(MiviVan.IfcQuickLoad root)
            {
                root.SuppressClippingPlaneCaps = true;
            }

            protected internal event ClippingPlaneEventHandler ClippingPlaneAdded;
            protected internal event ClippingPlaneEventHandler ClippingPlaneDeleted;
            protected internal event ClippingPlaneEventHandler ClippingPlaneHidden;
            protected internal event ClippingPlaneEventHandler ClippingPlaneShown;
            protected internal event ClippingPlaneEventHandler ClippingPlaneChanged;
            protected internal event ClippingPlaneEventHandler ClippingPlaneSelected;
            protected internal event ClippingPlaneEventHandler ClippingPlaneManipulationEnded;

            /// <summary>
            /// The On... helpers take the guid by in, but the events receive it as an ordinary
            /// argument along with this view as sender. Each helper does nothing when the event has
            /// no subscribers.
            /// </summary>
            internal void OnClippingPlaneAdded(in Guid guid)
            {
                ClippingPlaneAdded?.Invoke(this, guid);
            }

            internal void OnClippingPlaneDeleted(in Guid guid)
            {
                ClippingPlaneDeleted?.Invoke(this, guid);
            }

            internal void OnClippingPlaneHidden(in Guid guid)
            {
                ClippingPlaneHidden?.Invoke(this, guid);
            }

            internal void OnClippingPlaneShown(in Guid guid)
            {
                ClippingPlaneShown?.Invoke(this, guid);
            }

            internal void OnClippingPlaneChanged(in Guid guid)
            {
                ClippingPlaneChanged?.Invoke(this, guid);
            }

            internal void OnClippingPlaneSelected(in Guid guid)
            {
                ClippingPlaneSelected?.Invoke(this, guid);
            }

            internal void OnClippingPlaneManipulationEnded(in Guid guid)
            {
                ClippingPlaneManipulationEnded?.Invoke(this, guid);
            }

            private void EndClipMode()
            {
                // Whether a click was pending is captured before RevertCursor and
                // DontWaitForClickAnyMore run, so the decision reflects the state the clip mode
                // was in.
                bool wasWaitingForClick = Plan.Portal.WaitingForClick != null;
                RevertCursor();
                DontWaitForClickAnyMore();
                CursorAction = GizmoPickAction.None;
                // ManipulationEnded is raised with Guid.Empty only when a click was being waited
                // for, and it is deferred through PlanePushTool.RunOnceOnTimer instead of being
                // raised immediately.
                if(wasWaitingForClick)
                    PlanePushTool.RunOnceOnTimer(() => OnClippingPlaneManipulationEnded(in Guid.Empty));
            }

            private void AddClipPlane(GizmoPickAction action)
            {
                // Does nothing while a split is interactive or another cursor action is running.
                // When all clip planes are in use, it shows the NO cursor instead of entering clip
                // mode.
                if(FindInteractiveSplit() != null || CursorAction != GizmoPickAction.None)
                    return;
                if(AllClipPlanesUsed) {
                    ShowNOCursor();
                    return;
                }
                Plan.Portal.ShowUserClipTools = true;
                // The interactive add always asks for an object-aligned plane.
                ChooseClipPlaneNext(PlaneType.ObjectAligned);
            }

            /// <summary>
            /// True once the portal has WorldUserClipPlanes (6) or more user clip planes.
            /// </summary>
            public bool AllClipPlanesUsed => Plan.Portal.UserClipPlaneCount >= WorldUserClipPlanes;

            public void ChooseClipPlaneNext(PlaneType style)
            {
                if(AllClipPlanesUsed)
                    return;
                // Marks the cursor action and shows the clip cursor, then registers a one-shot
                // handler for the next left click.
                CursorAction = GizmoPickAction.AddClipPlane;
                SetCursor(CompositeCursor(false, "clip.png"), true);
                StartFunctionOnNextLeftClick(pick => {
                    RevertCursor();
                    // PickToClippingPlane can return no value, for example when the pick gives no
                    // plane. In that case no plane is added, but EndClipMode still runs.
                    var plane = ClippingPlanesBoth.PickToClippingPlane(style, pick, Plan.Portal);
                    if(plane.HasValue) {
                        var value = plane.Value;
                        Plan.Portal.AddActivePlaneDefEtc(in value);
                        RequestRepaint();
                    }
                    EndClipMode();
                });
            }

            #endregion

            /// <summary>
            /// Assigns the plan to this view first, then ties the document to the given view and
            /// registers it with the root form. The path and fileName arguments are not used here.
            /// </summary>
            public void SetLoadedDoc(Document newdoc, string path, string fileName, Plan.View planView, Plan plan)
            {
                Plan = plan;
                newdoc.Parent = newdoc;
                newdoc.PlanControl = planView;
                RootForm.AddDoc(newdoc);
            }

            private void RenderProgress()
            {
                // Points the thread's DDC at this plan and resets the render targets before
                // clearing colour, depth and stencil.
                threadDDC.current = Plan;
                threadDDC.SetDefaultRenderTargets();
                dc.ClearCurrentRenderTarget(ColourExtensions.ARGB(System.Drawing.Color.White));
                dc.ClearDepthAndStencil(129, false);
                // The current slot is rendered in 2D with IDs suppressed. The index still advances
                // when the slot is empty, so with two lists the calls show 0, 1, 0, 1 and so on.
                if(debugDisplayList != null && debugDisplayList[iDebugDisplayListShow] != null) {
                    var shown = debugDisplayList[iDebugDisplayListShow];
                    shown.Set2DLens();
                    dc.RenderDisplayList(shown.PipeInto.ptr, 0u, RenderFlags.SuppressIDs, shown.State, 0);
                }
                iDebugDisplayListShow = (iDebugDisplayListShow + 1) % debugDisplayLists;
            }

            /// <summary>
            /// Top-level call from any user control, to load a document and its model into the foreground view.
            /// </summary>
            /// <param name="ifcFile"></param>
            /// <param name="cloudProjectID"></param>
            /// <param name="qbimFile"></param>
            /// <param name="control"></param>
            /// <param name="merge"></param>
            /// <returns></returns>
            public static async Task<bool> LoadIfcDocument(string ifcFile, string cloudProjectID, string qbimFile, IDisplayRootControl control, bool merge)
            {
                // Task.Delay(0) returns an already completed task, so this await does not yield.
                // The rest of the method runs on the calling thread, and the returned task is
                // already complete.
                await Task.Delay(0);

                try {
                    GlobalTimer.Pause(true);
                    // A null file only builds an empty renderable document and reports success.
                    // The finally block still resumes the timer.
                    if(ifcFile == null) {
                        MakeRenderableDoc(ifcFile, control, false);
                        return true;
                    }
                    Document mergedDocument = null;
                    Document newDoc;

                    // The extension is compared case-insensitively, so ".APEX" and ".apex" both
                    // take the saved-document path. A document that fails to load returns false.
                    if(string.Compare(".apex", Path.GetExtension(ifcFile), true) == 0) {
                        newDoc = Document.Load(ifcFile, false);
                        if(newDoc == null) {
                            return false;
                        }
                        // Quick-load nodes from the saved document are removed right after
                        // loading. With merge, the target becomes the document that holds the
                        // control's current plan.
                        newDoc.RemoveNodes(newDoc.Nodes.OfType<MiviVan.IfcQuickLoad>());
                        if(merge)
                            mergedDocument = (control as View).Plan.GetAncestral<Document>();

                        EnsureView(newDoc.Nodes.OfType<Plan>().FirstOrDefault(), ifcFile, control, newDoc);
                
                    } else {
                        // Painting is suppressed for non-.apex loads until the reader finishes or
                        // fails (the finally block resets it).
                        suppressPainting = true;

                        newDoc = MakeRenderableDoc(ifcFile, control, merge);
                    }
                    // In the merge path MakeRenderableDoc returns the existing document, so this
                    // renames that document after the new file.
                    newDoc.Name = Path.GetFileNameWithoutExtension(ifcFile);
                    var ddc = newDoc.PlanView.DDC;

                    // A missing dc is only reported in a message box; loading carries on.
                    if(ddc.dc != null) {
                        DirectX.General.ConsoleWriteLine("LoadIfcDocument(" + newDoc.Name + ", ...)");
                    } else {
                        MessageBox.Show("sync issue, " + newDoc.Name);
                    }

                    var reader = new BackgroundReadFile(ifcFile, qbimFile, newDoc, ddc, cloudProjectID);
                    bool ok = true;
                    // When the DC lives in a multithreaded apartment, reader.Start runs through
                    // RunAccessingDC and this thread waits for it. Otherwise it is called
                    // directly.
                    if(createDCInMultiThreadedApartment) {
                        Task<int> task = RunAccessingDC(() => ok = reader.Start(merge), false);
                        MessageBox.Show("doing something in the foreground");
                        task.Wait();
                    } else {
                        ok = reader.Start(merge);
                    }

                    // Only the saved-document merge sets mergedDocument. Because quick-load nodes
                    // were removed right after the load, the one found here was added since then.
                    if(mergedDocument != null) {
                        var ql = newDoc.Nodes.OfType<MiviVan.IfcQuickLoad>().First();
                        newDoc.RemoveNodes(new[] { ql });

                        var plan = mergedDocument.Nodes.OfType<Plan>().First();
                        // move the new merged document's ui to the front
                        control.RootForm.PlanView = plan.PlanView;
                        control.SetLoadedDoc(mergedDocument, null, "merged", plan.PlanView, plan);
                        plan.AddRenderRoot(ql);
                    }
                    return ok;
                } catch {
                    throw;
                } finally {
                    // Painting is re-enabled on every exit path, including the saved-document path
                    // that never suppressed it.
                    suppressPainting = false;
                    GlobalTimer.Pause(false);
                }
            }

            /// <summary>
            /// A null root is ignored. Measurements tied only to this root are deleted after
            /// visibilities are refreshed, and cluster entries are dropped, which also removes them
            /// from ProjectsLookup.
            /// </summary>
            protected internal void UnloadModel(MiviVan.IIfcProductRoot root)
            {
                if(root == null)
                    return;

                MeasurementManager.UpdateMeasurementVisibilities();
                MeasurementManager.DeleteMeasurementsSolelyFor(root);
                Plan.Clusters.RemoveProjectsForRoot(root, Plan.ProjectsLookup);

                // The root is shut down on the plan view's DDC before being disconnected and
                // removed from the combined quick loads and from the document. Its display lists
                // are shut down last, on this view's DDC, and a repaint is then requested.
                root.ShutDown(Plan.PlanView.DDC);
                (root as Node).DisconnectAndShatter();
                Plan.CombinedQuickLoads.RemoveNodes(new[] { (Node)root });
                Plan.GetAncestral<Document>().RemoveNodes(new[] { (Node)root });
                root.ShutDownDisplayLists(DDC);
                RequestRepaint();
            }

            /// <summary>
            /// With merge, no new view or plan is made: the document holding the root form's
            /// current plan is returned.
            /// </summary>
            private static Document MakeRenderableDoc(string title, IDisplayRootControl control, bool merge)
            {
                Plan plan;
                if(merge) {
                    plan = control.RootForm.PlanView.Plan;
                    return plan.GetAncestral<Document>();
                }

                // Otherwise a new A4 plan is placed in a new one-node document, which EnsureView
                // then shows.
                plan = new Plan { PaperSize = Plan.A4Paper };
                Document newdoc;
                newdoc = new Document { Nodes = new INode[] { plan } };
                EnsureView(plan, title, control, newdoc);
                return newdoc;
            }

            /// <summary>
            /// create a view for this viewer if there wasnt one created already.
            /// </summary>
            /// <param name="plan"></param>
            /// <param name="title"></param>
            /// <param name="control"></param>
            /// <param name="newdoc"></param>
            /// <returns></returns>
            private static bool EnsureView(Plan plan, string title, IDisplayRootControl control, Document newdoc)
            {
                Output?.Invoke("EnsureView", new EventArgs());
                Plan.View view = plan.PlanView;
                if(view != null)
                    return true;

                var viewerControl = control.RootForm.ShowView(ViewerType, plan);
                // A separate embeddable control contributes its inner Viewer. Otherwise the shown
                // control is used if it is a View, else the caller's control.
                if((viewerControl is EmbeddableViewerControl) && ((EmbeddableViewerControl)viewerControl).SeparateControl) {
                    view = ((EmbeddableViewerControl)viewerControl).Viewer;
                } else {
                    view = viewerControl as View ?? control as View;
                }
                control.RootForm.PlanView = view;

                if(view.dc == null) {
                    Output?.Invoke("EnsureView dc not ready", new EventArgs());
                } else {
                    DirectX.General.ConsoleWriteLine("mid LoadIfcDocument");
                }


                // This hands the document to the caller's control, and SetLoadedDoc sets that
                // control's Plan.
                control.SetLoadedDoc(newdoc, null, title, view, plan);

                Output?.Invoke("EnsureView Successful", new EventArgs());

                return true;
            }

            public event EventHandler SurfacePicked;
            public bool ProductSnapToGround { get; set; }

            public static event EventHandler Output;

            /// <summary>
            /// As with the other Output calls here, the message text is passed as the event's
            /// sender argument, prefixed with "&gt;&gt;&gt; ".
            /// </summary>
            public static void BBOutput(string s)
            {
                if(Output != null) {
                    Output?.Invoke(">>> " + s, new EventArgs());
                }
            }
            /// <summary>
            /// Prepends the current thread ID and forces a flush, otherwise it's on a delay...
            /// </summary>
            /// <param name="s">String to output</param>
            public static void ConsoleWriteLine(string s)
            {
                General.ConsoleWriteLine(s);
            }


            public bool ContextMenuEnabled
            {
                get { return contextMenuEnabled; }
                set { contextMenuEnabled = value; }
            }

            public virtual bool SaveAsGLB( string fileName, string modelID)
            {
                // modelID is matched against the combined quick loads. A model that is missing or
                // is not an IfcQuickLoad gives false.
                var model = Plan.CombinedQuickLoads.FindProductRootFromString(modelID);
                // Only an IfcQuickLoad model is exported, and the exporter is given the model
                // that was matched.
                if(model as MiviVan.IfcQuickLoad == null)
                    return false;
                var glbExport = new gltfExport((MiviVan.IfcQuickLoad)model, fileName, DDC.dc, true);
                return true;
            }

            public void LoadBIMCloudProject(string cloudProjectID, string securityToken, bool merge)
            {
                try {
                    GlobalTimer.Pause(true);
                    // The project ID is lower-cased before it is used with the backend.
                    cloudProjectID = cloudProjectID.ToLowerInvariant();

                    var backend = new MiviVan.Api.IO() {
                        SecurityToken = securityToken
                    };
                    bool hasQuickLoad = backend.HasQuickLoad(cloudProjectID);

                    using(var stream = new MemoryStream()) {
                        // A project with a quick load is fetched raw and loaded as a quick load.
                        // Otherwise the project stream is gzip-decompressed into a second memory
                        // stream, which is loaded as a normal node stream.
                        if(hasQuickLoad) {
                            backend.GetQuickLoad(cloudProjectID, stream);
                            LoadNodesFromStream(true, stream, cloudProjectID, merge);
                        } else {
                            backend.GetProjectStream(cloudProjectID, 60, stream);
                            using(var memoryStream = new System.IO.MemoryStream()) {
                                using(var gzipStream = new System.IO.Compression.GZipStream(stream, System.IO.Compression.CompressionMode.Decompress)) {
                                    gzipStream.CopyTo(memoryStream);
                                }
                                LoadNodesFromStream(false, memoryStream, cloudProjectID, merge);
                            }
                        }
                    }
                }
                finally {
                    GlobalTimer.Pause(false);
                }
            }

            public void LoadIfcBinary(string fileName, string projectID, bool merge, string qbimFileName)
            {
                try {
                    GlobalTimer.Pause(true);
                    // The file stream is passed with localBinary set to true, along with the
                    // optional qbim file name, and it is disposed once LoadNodesFromStream
                    // returns.
                    using(var IFCstream = MiviVan.IFCHandler.ReadFileStream(fileName)) {
                        LoadNodesFromStream(false, IFCstream, projectID, merge, true, qbimFileName);
                    }
                }
                finally {
                    GlobalTimer.Pause(false);
                }
            }

            public bool StreamedQuickSave(MiviVan.IIfcProductRoot renderRoot, System.IO.Stream streamOut)
            {
                try {
                    GlobalTimer.Pause(true);
                    // Solar offsets for the root are cleared before the quick save is written
                    // through this view's DDC.
                    Plan.ClearSolarOffsetsFor(renderRoot);
                    return DisplayList.SaveAsQuickSave(Plan.Portal, renderRoot, null, streamOut, this.DDC);
                }
                finally {
                    GlobalTimer.Pause(false);
                }
            }

            public bool LoadNodesFromStream(bool quickLoad, Stream stream, string cloudProjectID, bool merge, bool localBinary = false, string qbimFileName = null)
            {
                try {
                    GlobalTimer.Pause(true);

                    // A null stream pushes an error onto ErrorStack and returns its result; no
                    // document is created.
                    if(stream == null)
                        return ErrorStack.Push("No stream for LoadNodes()");
                    Output?.Invoke("LoadNodes: " + (stream?.Length ?? 0).ToString(), new EventArgs());

                    // Without merge a new renderable document is built first, with this view as
                    // the control. SetLoadedDoc then replaces Plan, so the reader below is given
                    // the new plan.
                    if(!merge) {
                        string name = quickLoad ? "Streamed QuickLoad" : "Streamed node load";
                        Document newdoc = MakeRenderableDoc(name, this, false);
                        newdoc.Name = name;
                    }

                    var s = new BackgroundReadStream(stream, Plan, DDC, quickLoad, cloudProjectID, localBinary, qbimFileName);
                    return s.Start(merge);
                }
                finally {
                    GlobalTimer.Pause(false);
                }
            }

            public IEnumerable<Node> GetSelectedNodes()
            {
                // The selected guids are mapped back to meshy product nodes through this view.
                Func<Node, bool> filter = SelectednessFilter(true);
                return ProductGuidExtensions.GuidsToMeshyProducts(GetAllProducts(filter), this, null);
            }

            public IEnumerable<Node> GetSelectedVisibleNodes()
            {
                Func<Node, bool> filter = SelectedAndVisibleFilter(true, true);
                return ProductGuidExtensions.GuidsToMeshyProducts(GetAllProducts(filter), this, null);
            }

            /// <summary>
            /// products is enumerated once through ToArray. Replacing the selection deselects the
            /// rest of the plan's document and reports that count; adding leaves the count at 0.
            /// The return value is the number of products passed in.
            /// </summary>
            public int SelectProducts(IEnumerable<INode> products, out int deselectCountThatOnlyWorksForReplacement, bool replaceExistingSelection = true)
            {
                Plan plan = Plan;
                var arr = products.ToArray();
                if(replaceExistingSelection && plan != null) {
                    Document document = plan.GetAncestral<Document>();
                    deselectCountThatOnlyWorksForReplacement = AppRootForm.SelectTheseDeselectingOthersGeneral(null, new INode[] { document }, null, arr);
                } else {
                    AppRootForm.SetSelectionOfProducts(arr, true);
                    deselectCountThatOnlyWorksForReplacement = 0;
                }

                return arr.Length;
            }

            /// <summary>
            /// Return the IFC and NW classifications for a given product by its guid.
            /// </summary>
            public void GetTypeStrings(in Guid product, out string ifcType, out string preferredType)
            {
                // An unmatched guid sets both outputs to null.
                Node node = ProductGuidExtensions.GuidsToMeshyProducts(new[] { product }, this, null).FirstOrDefault();
                if(node == null) {
                    ifcType = null;
                    preferredType = null;
                    return;
                }
                // Both strings come from a TextureUser built for the matched node.
                var user = new TextureLookupManager.TextureUser(node);
                ifcType = user.ClassString;
                preferredType = user.PredefinedTypeString;
            }

            #region IEnumerators and "Get" functions

            public IEnumerable<Node> GetMeshyProductsOfTextureUsers(HashSet<TextureLookupManager.TextureUser> textureUsers)
            {
                // Keeps only the products whose TextureUser equals one in the given set, using the
                // set's own equality.
                return ProductGuidExtensions.GuidsToMeshyProducts(GetAllProducts(
                    node => textureUsers.Contains(new TextureLookupManager.TextureUser(node))), this, null);
            }

            public HashSet<TextureLookupManager.TextureUser> GetAllTextureUsers()
            {
                var set = new HashSet<TextureLookupManager.TextureUser>();
                // With no plan an empty set is returned. Otherwise the HashSet keeps one entry for
                // each distinct TextureUser, however many products map to it.
                if(Plan == null) return set;
                foreach(var user in ProductGuidExtensions.GuidsToMeshyProducts(GetAllProducts(root: null), Plan.PlanView, null).Select(node => new TextureLookupManager.TextureUser(node)))
                    set.Add(user);
                return set;
            }

            /// <summary>
            /// Gets all the product guids currently managed by the view. (Shown, hidden, Selected, unselected etc).
            /// </summary>
            /// <returns>Guid array of managed products.</returns>
            public Guid[] GetAllProducts(Func<Node, bool> matchFilter)
            {
                // With no plan an empty array is returned. Otherwise the combined quick-load keys
                // are filtered.
                return Plan == null ? new Guid[0] : GetAllProducts(Plan.CombinedQuickLoads.Keys(), matchFilter);
            }

            /// <summary>
            /// Generic enumerator for product guid enumerables.
            /// </summary>
            /// <param name="unfilteredProducts">Guid enumerable</param>
            /// <param name="matchFilter">Lambda used to determine which guids to return.</param>
            /// <returns>Guid array</returns>
            public Guid[] GetAllProducts(IEnumerable<Guid> unfilteredProducts, Func<Node, bool> matchFilter)
            {
                // FilterGuids is called with a null third argument.
                return FilterGuids(unfilteredProducts, matchFilter, null);
            }

            /// <summary>
            /// Gets all product guids currently being managed by the View.
            /// </summary>
            /// <returns>Guid enumerable</returns>
            public Guid[] GetAllProducts(MiviVan.IIfcProductRoot root = null)
            {
                // A given root returns only its own keys. Without one, every key of the combined
                // quick loads is returned, or an empty array when there is no plan.
                if(root != null)
                    return root.Keys().ToArray();
                return Plan == null ? new Guid[0] : Plan.CombinedQuickLoads.Keys().ToArray();
            }
            #endregion

        }
    }
}

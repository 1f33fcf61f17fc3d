/*
 * Holds part of the plan view control: zoom, error display, drag handling, export, selection
 * events, cross-thread device-context access and the loaders that bring models in. SaveAsO2C and
 * SaveAsSTL pause the global timer around an export. RunAccessingDC and InvokeOrNot work as a
 * pair. While a waiting DC task runs on the exclusive scheduler, the STA caller pumps UI actions
 * that the task pushes onto a per-thread stack. The BackgroundRead types read an IFC file, a
 * quick-load (qbim) file, a stream or an already loaded .apex document. Start then builds display
 * layers, schema caches and a qbim cache, and moves the loaded meshes into the quick-load root.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using MiviVan;
using Microsoft.VisualBasic.CompilerServices;
using System.Threading.Tasks;

namespace Apex
{
    public partial class Plan : Node
    {
        public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
        {
            [ThreadStatic]
            static readonly long timerFrequency = System.Diagnostics.Stopwatch.Frequency;

            /// <summary>
            /// Set true by CommonInit and cleared either in Read's finally block or in Start's
            /// .apex branch.
            /// </summary>
            static Boolean loading = false;
            public static volatile bool suppressPainting = false;


            public static System.Type ViewerType = typeof(EmbeddableViewer.EmbeddableViewerControl);
            public static bool KeepSlowLoad = false;
            static Boolean debugKeysEnabled = false;
            static volatile int preventReentrancy = 0;

            static volatile bool alreadyPainting = false;
            static object paintingLock = new object();
            static float solverRot = 0f;
            /// <summary>
            /// When true, RunAccessingDC hands DC work from STA threads to the exclusive scheduler.
            /// Start also leaves the cursor alone in this mode.
            /// </summary>
            static bool createDCInMultiThreadedApartment = false;
            /// <summary>
            /// Work queued on ExclusiveScheduler runs one task at a time, so DC tasks started here
            /// never overlap each other.
            /// </summary>
            static readonly ConcurrentExclusiveSchedulerPair cesp = new ConcurrentExclusiveSchedulerPair();
            /// <summary>
            /// Raised only while a waiting RunAccessingDC call is pumping UI work. InvokeOrNot
            /// checks it so that the blocked STA thread runs UI actions itself instead of receiving
            /// them through Control.Invoke.
            /// </summary>
            static volatile int RunAccessingDCCount = 0;

            /// <summary>
            /// Until the camera is ready, the scale is parked in pendingCameraState and applied
            /// later. Otherwise it becomes both the user ortho scaling and the target scale, and
            /// the scroll position is recalculated before the repaint.
            /// </summary>
            public void SetOrthoZoom(System.Single scale)
            {
                if (!this.CameraReady())
                {
                    this.pendingCameraState.SetZoomEventually(scale);
                    return;
                }
                this.orthoState.userOrthoScaling = scale;
                this.interpolateFOV = false;
                this.targetScale = scale;
                this.orthoState.RecalcScrollPosOfMiddleOrtho(this.Plan);
                this.RequestRepaint();
            }

            /// <summary>
            /// Exposes the protected OnLoad so outside callers can raise the control's Load event
            /// on demand.
            /// </summary>
            public void CallOnLoad(EventArgs e)
            {
                this.OnLoad(e);
            }

            #region Class members

            /// <summary>
            /// Returns quietly for a null exception or when running in design mode, so nothing pops
            /// up inside a designer. Otherwise the exception goes to the MDI error box.
            /// </summary>
            public static void ShowException(Exception ex)
            {
                if (ex == null || IsDesignMode())
                {
                    return;
                }
                ApexMDI.ErrorBox(ex);
            }

            #endregion


            #region Events

            /// <summary>
            /// Every drag entering the control is offered as a copy. Because base is not called,
            /// DragEnter event handlers are not raised.
            /// </summary>
            protected override void OnDragEnter(DragEventArgs drgevent)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }

            protected override void OnDragOver(DragEventArgs drgevent)
            {
            }

            /// <summary>
            /// Unlike the other drag overrides, this one calls base, so DragDrop event handlers
            /// still run.
            /// </summary>
            protected override void OnDragDrop(DragEventArgs drgevent)
            {
                base.OnDragDrop(drgevent);
            }

            protected override void OnDragLeave(EventArgs e)
            {
            }


            #endregion


            #region Save

            private static string[] dimensionResources = { "corner.png", "edge.png", "face.png", "volume.png" };
            private static string[] missingComponents = null;

            /// <summary>
            /// The global timer is paused for the export and resumed in finally, even if the export
            /// throws. The result is whatever SaveCurrentViewAs reports.
            /// </summary>
            public virtual bool SaveAsO2C(string fileName)
            {

                try
                {
                    GlobalTimer.Pause(true);
                    return DisplayList.SaveCurrentViewAs(this.Plan.Portal, fileName, this.threadDDC,
                        DisplayList.ExportFormat.O2C, false);
                }
                finally
                {
                    GlobalTimer.Pause(false);
                }
            }

            /// <summary>
            /// With a Unity endpoint attached, the export is requested as a question packet
            /// carrying the file name, and the reply's bool is the result. Without one, the current
            /// view is written as STL locally. Either way the timer is paused and resumed around
            /// the work.
            /// </summary>
            public virtual bool SaveAsSTL(string fileName)
            {

                try
                {
                    GlobalTimer.Pause(true);
                    if (this.Unity != null)
                    {
                        bool success;
                        Exception exception;
                        new WritePacket(PacketCommand.SaveAsSTL, PacketType.Question)
                            .Write(fileName)
                            .Deliver(this.Unity, out exception)
                            .Read(out success);

                        return success;
                    }

                    return DisplayList.SaveCurrentViewAs(this.Plan.Portal, fileName, this.threadDDC,
                        DisplayList.ExportFormat.STL, false);
                }
                finally
                {
                    GlobalTimer.Pause(false);
                }
            }
            #endregion




            #region Selection


            static bool testedDesignModeYet = false;
            static bool designMode = false;

            /// <summary>
            /// A missing guid raises SelectionChange with a null sender, and a present guid is
            /// passed boxed as the sender. Each branch copies the delegate to a local before the
            /// null test, so a handler removed between the test and the call cannot cause a null
            /// call.
            /// </summary>
            public void AnnounceSelectionChange(Guid? guid)
            {
                if (!guid.HasValue)
                {
                    EventHandler selectionChangeEvent = this.SelectionChange;
                    if (selectionChangeEvent != null)
                    {

                        selectionChangeEvent(null, EventArgs.Empty);
                    }
                    return;
                }
                EventHandler selectionChangeEvent2 = this.SelectionChange;
                if (selectionChangeEvent2 != null)
                {
                    selectionChangeEvent2(guid.Value, EventArgs.Empty);
                }
            }

            #endregion

            #region Threading

            /// <summary>
            /// Win32 GetUpdateRect with no rectangle pointer returns nonzero when the window has an
            /// invalid region waiting to be painted. Reading Handle creates the window handle if it
            /// does not exist yet.
            /// </summary>
            public bool HasUpdateRect
            {
                get
                {
                    return Win32.GetUpdateRect(this.Handle, IntPtr.Zero, false) != 0;
                }
            }

            /// <summary>
            /// On the UI thread the action runs inline. Off it, the path depends on
            /// RunAccessingDCCount. While a waiting RunAccessingDC call is active, the action is
            /// pushed for that call's wait loop to run, and this thread blocks until it finishes.
            /// Otherwise Control.Invoke runs it synchronously.
            /// </summary>
            public void InvokeOrNot(Action action)
            {
                if (this.InvokeRequired)
                {
                    if (RunAccessingDCCount > 0)
                    {
                        PerSTAThreadData staData = PerSTAThreadData.Get;
                        staData.uiActions.Push(action);
                        // Wakes the WaitAny loop in RunAccessingDC on its index-1 handle.
                        staData.uiTaskPresentWaitHandle.Set();
                        staData.uiTaskFinishedWaitHandle.WaitOne();
                        // Re-arms the finished handle for the next action. If it stayed signalled,
                        // the next WaitOne would return before its own action had run.
                        staData.uiTaskFinishedWaitHandle.Reset();
                        return;
                    }
                    base.Invoke(new MethodInvoker(action));
                    return;
                }
                action();
            }

            /// <summary>
            /// Runs inline when the multi-threaded mode is off or the caller is not an STA thread,
            /// and returns null in those cases. From an STA thread in that mode, the action runs on
            /// the exclusive scheduler. With wait false, the task is returned straight away. With
            /// wait true, the caller blocks in a loop that also services UI actions, and null is
            /// returned.
            /// </summary>
            public static Task<int> RunAccessingDC(Action actionInvolvingDC, bool wait = true)
            {
                if (createDCInMultiThreadedApartment)
                {
                    Thread currentThread = Thread.CurrentThread;
                    if (currentThread.GetApartmentState() == ApartmentState.STA)
                    {
                        PerSTAThreadData staData = PerSTAThreadData.EnsurePerSTADataCreated(currentThread);
                        // A fresh manual-reset handle for each call, starting unsignalled. It is
                        // set only by the wrapped action.
                        EventWaitHandle mtaTaskFinishedWaitHandle = new EventWaitHandle(false, EventResetMode.ManualReset);
                        Func<int> runOnDCThread = () =>
                        {
                            try
                            {
                                actionInvolvingDC();
                            }
                            finally
                            {
                                // Setting the handle in finally ends the caller's wait loop even
                                // when the action throws.
                                mtaTaskFinishedWaitHandle.Set();
                            }
                            return 0;
                        };

                        if (wait)
                        {
                            PreventReentrancy(true);
                            // Only one waiting call may be active at a time. A second one, whether
                            // nested or concurrent, throws here.
                            if (Interlocked.Increment(ref RunAccessingDCCount) > 1)
                            {
                                throw new Exception("Oh dear");
                            }

                            Task.Factory.StartNew(runOnDCThread, CancellationToken.None, TaskCreationOptions.None, cesp.ExclusiveScheduler);

                            // Index 0 signals that the DC task is done, and index 1 signals that a
                            // UI action is queued. The value WaitAny returns selects the switch
                            // case.
                            WaitHandle[] handles = new WaitHandle[2];
                            handles[0] = mtaTaskFinishedWaitHandle;
                            handles[1] = staData.uiTaskPresentWaitHandle;

                            bool finished = false;
                            while (!finished)
                            {
                                // Example trace: the DC task calls InvokeOrNot(a). That pushes a
                                // and sets the present handle, so WaitAny returns 1 and this
                                // thread runs a and sets the finished handle. Later the task ends,
                                // sets the mta handle, WaitAny returns 0 and the loop exits.
                                switch (WaitHandle.WaitAny(handles))
                                {
                                    case 0:
                                        mtaTaskFinishedWaitHandle.Reset();
                                        finished = true;
                                        break;
                                    case 1:
                                        // Cleared before popping so that a later push re-signals
                                        // it, rather than leaving a stale signal behind.
                                        staData.uiTaskPresentWaitHandle.Reset();
                                        Action uiAction;
                                        if (staData.uiActions.TryPop(out uiAction))
                                        {
                                            uiAction();
                                            staData.uiTaskFinishedWaitHandle.Set();
                                        }
                                        else
                                        {
                                            // A signal with an empty stack means the push and the
                                            // set got out of step, so it is raised as an error
                                            // rather than ignored.
                                            throw new Exception("no stacked ui task but one is signalled");
                                        }
                                        break;
                                }
                            }

                            // Restores the count and reentrancy state on the normal exit path, so
                            // later InvokeOrNot calls fall back to Control.Invoke.
                            Interlocked.Decrement(ref RunAccessingDCCount);
                            PreventReentrancy(false);
                            return null;
                        }

                        // A non-waiting task leaves RunAccessingDCCount untouched, so any UI work
                        // it needs goes through Control.Invoke.
                        return Task.Factory.StartNew(runOnDCThread, CancellationToken.None, TaskCreationOptions.None, cesp.ExclusiveScheduler);
                    }

                    actionInvolvingDC();
                }
                else
                {
                    // Per-STA data is still registered, with a null thread, before the action runs
                    // inline on the calling thread.
                    PerSTAThreadData.EnsurePerSTADataCreated(null);
                    actionInvolvingDC();
                }
                return null;
            }

            /// <summary>
            /// Returns the thread handle stored in the current PerSTAThreadData.
            /// </summary>
            public IntPtr GetSTAThreadHandle()
            {
                return PerSTAThreadData.Get.ThreadHandle;
            }

            public static void CheckOnUIThread()
            {
            }

            public static void CheckOnDCThread()
            {
            }

            #endregion

            #region detecting hardware acceleration


            /// <summary>
            /// Passes the mouse-leave notification straight on to the device context.
            /// </summary>
            void NotifyDCMouseLeave()
            {
                this.dc.OnMouseLeave();
            }



            #endregion

            #region Device acceleration report

            static LodMode lodMode = LodMode.Normal;
            static bool gpuCapture = false;

            /// <summary>
            /// Base for the model loaders. A subclass constructor fills the source fields and then
            /// calls CommonInit. Start runs the whole load synchronously on the calling thread
            /// through Read, then the schema caches, EnsureQuickLoadAvailable and mesh transfer.
            /// Subclasses supply the source-specific loading and the quick/.apex tests.
            /// </summary>
            private abstract class BackgroundRead
            {
                #region Local data objects

                /// <summary>
                /// An empty name puts the qbim cache beside the source file. Otherwise the cache
                /// goes into the temporary quick-load folder under this name.
                /// </summary>
                protected string qbimFilename;
                protected string cloudProjectID;

                /// <summary>
                /// Created by CommonInit only when a device context exists.
                /// </summary>
                protected MiviVan.IFCHandler handler;
                AppRootForm mainThreadAppRoot;
                protected Plan mainThreadPlan;
                protected View mainThreadView;

                /// <summary>
                /// Set by LoadRootIFC on a slow load, or taken from the document for a .apex file.
                /// </summary>
                protected IfcFileSection fileSection;
                protected DDC ddc;
                /// <summary>
                /// The slow-load product root. Start uses it for display layers and caches, and as
                /// the source when the qbim cache is built.
                /// </summary>
                protected IfcFileProducts receivedFileProducts;

                #endregion

                #region Abstract Methods

                /// <summary>
                /// Given the slow-load root, produces the quick-load root and the display list that
                /// holds its meshes. Subclasses decide where the qbim file lives.
                /// </summary>
                protected abstract bool EnsureQuickLoadAvailable(out DisplayList loadedDisplayList, IfcFileProducts slowLoadRoot,
                    bool merge, out IfcQuickLoad quickLoadRoot);
                protected abstract bool LoadRootIFC(out IfcFileSection section);
                protected abstract bool LoadRootQBIM(out DisplayList loadedDisplayList, bool merge, out IfcQuickLoad quickLoad);
                protected abstract bool IsQuickLoad { get; }
                protected abstract bool IsDotApex { get; }

                #endregion

                #region IO

                /// <summary>
                /// A qbim is accepted only when its header version is at least 13 and neither its
                /// creation time nor its last-write time is earlier than the IFC file's. Example: a
                /// version-13 qbim written before the IFC was last saved returns false. Any
                /// exception, such as a missing file, also returns false.
                /// </summary>
                protected bool IsQBIMAcceptablyCurrent(string qbimFile, string ifc_file)
                {
                    try
                    {
                        bool ok = GetQbimVersion(qbimFile) >= 13;
                        if (ok)
                        {
                            FileInfo q = new FileInfo(qbimFile);
                            FileInfo i = new FileInfo(ifc_file);
                            if (q.CreationTime < i.CreationTime || q.LastWriteTime < i.LastWriteTime)
                            {
                                ok = false;
                            }
                        }
                        return ok;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                /// <summary>
                /// Reads the first two bytes as a little-endian unsigned 16-bit number. Example:
                /// bytes 0x0D, 0x00 give 13, and bytes 0x01, 0x02 give 1 + 512 = 513. An empty file
                /// leaves both bytes zero, giving version 0.
                /// </summary>
                private static int GetQbimVersion(string qbimFile)
                {
                    int ans;
                    using (FileStream fileStream = File.OpenRead(qbimFile))
                    {
                        byte[] verBytes = new byte[2];
                        fileStream.Read(verBytes, 0, verBytes.Length);
                        ans = (UInt16)(verBytes[0] + (verBytes[1] << 8));
                        fileStream.Close();
                    }
                    return ans;
                }

                #endregion

                #region Running the read

                /// <summary>
                /// With no device context, it returns right after storing ddc. Start then fails at
                /// its own dc check before touching the view or handler fields. Otherwise it marks
                /// loading, creates the IFC handler and captures the plan, its view and the root
                /// form.
                /// </summary>
                protected void CommonInit(Plan plan, DDC ddc)
                {
                    this.ddc = ddc;
                    if (ddc.dc == null) return;

                    DirectX.General.ConsoleWriteLine("read CommonInit");
                    View.loading = true;

                    handler = new MiviVan.IFCHandler();
                    mainThreadAppRoot = plan.PlanView.RootForm;
                    mainThreadView = plan.PlanView;

                    mainThreadPlan = plan;
                }

                #region Background Reading

                /// <summary>
                /// Returns false-style ErrorStack results on failure. The .apex branch uses
                /// products already in the document. The quick branch registers the loaded root and
                /// its layers. Every non-quick source, .apex included, then gets the schema caches
                /// and a qbim built or loaded from the slow products. Finally the
                /// hidden/transparent state is copied across, LODs are generated and the meshes
                /// move into the quick root.
                /// </summary>
                public bool Start(bool merge)
                {
                    if (View.Output != null)
                        View.Output("BackgroundRead.Start", new EventArgs());

                    if (ddc.dc == null)
                        return ErrorStack.Push("DirectX detection failed");

                    if (!merge)
                    {
                        // Ambient shadow is reset only for a fresh load: 0.5 on an accelerated
                        // device, 0 otherwise. A merge keeps the current value.
                        mainThreadView.AmbientShadow = ddc.dc.Accelerated ? 0.5f : 0;
                    }

                    IfcQuickLoad quickTestDeleteMe = null;
                    View theView = mainThreadView;
                    if (!View.createDCInMultiThreadedApartment)
                    {
                        // The cursor is changed only outside the multi-threaded DC mode, and each
                        // restore below uses the same guard.
                        Cursor.Current = theView.Cursor = Cursors.WaitCursor;
                    }

                    DisplayList loadedDisplayList = null;

                    DirectX.General.ConsoleWriteLine("Foreground read starting");

                    // A .apex document already holds its products, set up in the constructor, so
                    // no Read happens here. Only the view is attached and fitted, and loading is
                    // cleared by hand because Read's finally block does not run.
                    if (IsDotApex)
                    {
                        // we're loading a .apex file
                        DirectX.General.ConsoleWriteLine("IsDotApex branch");

                        this.mainThreadAppRoot.PlanView = mainThreadView;
                        mainThreadView.AutoFitPlan();

                        if (View.Output != null)
                            View.Output("IsDotApex branch Completed", new EventArgs());

                        View.loading = false;
                    }
                    else if (!Read(out loadedDisplayList, out receivedFileProducts, merge, out quickTestDeleteMe))
                    {
                        if (!View.createDCInMultiThreadedApartment)
                            theView.Cursor = Cursors.Arrow;
                        return ErrorStack.Push("Read failure");
                    }
                    else
                    {

                        // In JustUnity mode the quick root is neither registered for rendering nor
                        // given display layers.
                        if (this.IsQuickLoad && !this.mainThreadView.JustUnity)
                        {
                            this.mainThreadPlan.AddRenderRoot(quickTestDeleteMe);

                            // Only the version decides the flag passed on: version 6 gives false,
                            // version 7 and later give true.
                            if (quickTestDeleteMe.Version < 7)
                            {
                                this.mainThreadPlan.InitDisplayLayers(quickTestDeleteMe, false);
                            }
                            else
                            {
                                this.mainThreadPlan.InitDisplayLayers(quickTestDeleteMe, true);
                            }

                            DirectX.General.ConsoleWriteLine("Initted display layers QL");

                            if (View.Output != null)
                                View.Output("InitDisplayLayers QL Completed", new EventArgs());
                        }
                    }

                    DirectX.General.ConsoleWriteLine("Foreground read ended");

                    if (View.Output != null)
                        View.Output("Read Completed", new EventArgs());

                    // Runs for both slow IFC loads and .apex documents, since neither is a quick
                    // load.
                    if (!IsQuickLoad)
                    {

                        this.mainThreadPlan.InitDisplayLayers(this.receivedFileProducts, true);
                        DirectX.General.ConsoleWriteLine("Initted display layers.  cache ifc things...");

                        if (View.Output != null)
                            View.Output("InitDisplayLayers Completed", new EventArgs());

                        // First throws if the file section has no IfcFileData node.
                        IfcFileData fileData = this.fileSection.Nodes.OfType<IfcFileData>().First();

                        // Only the listed IFC2X3 and IFC4-family schemas get grid, relationship
                        // and material caching. Any other schema skips straight to reuse
                        // detection.
                        switch (this.receivedFileProducts.RootSchema)
                        {
                            case IfcFileSchema.gs.IFC2X3:
                                MiviVan.IFC2x3.IfcGrid.ConnectGridsToAxes(this.receivedFileProducts);
                                MiviVan.IFC2x3.IfcObjectDefinition.CacheRelationships(fileData, this.receivedFileProducts);
                                CacheImmaterialStyleItems(fileData);
                                MiviVan.IFC2x3.IfcObjectDefinition.CacheMaterials(fileData);
                                break;
                            case IfcFileSchema.gs.IFC4:
                            case IfcFileSchema.gs.IFC4X1:
                            case IfcFileSchema.gs.IFC4X2:
                            case IfcFileSchema.gs.IFC4x3_RC1:
                            case IfcFileSchema.gs.IFC4x3_RC2:
                            case IfcFileSchema.gs.IFC4x3_RC2Update:
                            case IfcFileSchema.gs.IFC4x3_RC3:
                            case IfcFileSchema.gs.IFC4x3_RC4:
                                MiviVan.IFC4.IfcGrid.ConnectGridsToAxes(this.receivedFileProducts);
                                MiviVan.IFC4.IfcObjectDefinition.CacheRelationships(fileData, this.receivedFileProducts);
                                MiviVan.IFC4.IfcCoordinateOperation.ConnectGeometricRepContextsToMapConversions(fileData);
                                fileData.TagToCurve = MiviVan.IFC4.IfcCurve.CacheCurveTags(fileData);
                                CacheImmaterialStyleItems(fileData);
                                MiviVan.IFC4.IfcObjectDefinition.CacheMaterials(fileData);
                                MiviVan.IFC4.IfcTessellatedFaceSet.CacheIndexedColourMaps(fileData);
                                break;
                        }

                        // Reusable representation maps are found before the qbim is built, and
                        // cleared only afterwards and only outside JustUnity mode.
                        List<IIfcRepresentationMap> reuses = MappedItemReuse.FindReusableMapItems(fileData);

                        if (!EnsureQuickLoadAvailable(out loadedDisplayList, merge, out quickTestDeleteMe))
                        {
                            return ErrorStack.Push("Failed to ensure quickload was available");
                        }
                        
                        if (!this.mainThreadView.JustUnity)
                        {
                            MappedItemReuse.ClearReusableMapItems(reuses);

                            // Carries hidden and transparent product states from the slow root
                            // into the quick root, so they survive the switch to the quick model.
                            CopyProductStateFromSlowToQuick(this.mainThreadPlan, this.receivedFileProducts, 
                                quickTestDeleteMe);

                            this.mainThreadPlan.UpdateDisplayLayerSummaries();
                        }
                    }

                    if (!this.mainThreadView.JustUnity)
                    {
                        this.mainThreadView.GenerateLodsForEverything(false, quickTestDeleteMe);

                        // An empty solid list is created when the quick root has none, because the
                        // next two lines write LateRenderThings into it and pipe meshes into it.
                        if (quickTestDeleteMe.SolidDisplayList == null)
                        {
                            quickTestDeleteMe.SolidDisplayList = new DisplayList(this.ddc, "empty solid",
                                new List<IWrapper<IntPtr>>(), DisplayState.Solid, null);
                        }

                        quickTestDeleteMe.SolidDisplayList.LateRenderThings = loadedDisplayList.LateRenderThings;  // transfer content
                        // Moves mesh ownership to the quick root's solid list and sets
                        // loadedDisplayList to null through ref.
                        TransferMeshesOwnership(ref loadedDisplayList, quickTestDeleteMe);

                        if (merge)
                        {
                            // Only a merge refreshes the portal's plane edges and loops at this
                            // point.
                            this.mainThreadView.plan.Portal.UpdatePlaneEdgesAndLoopsNow();
                        }
                    }

                    
                    // Runs on every successful path: opening elements are hidden in the embeddable
                    // viewer.
                    this.mainThreadView.EmbeddableViewerControl.ShowProductsOfType("IfcOpeningElement", false);

                    if (!View.createDCInMultiThreadedApartment)
                    {
                        theView.Cursor = Cursors.Arrow;
                    }

                    DirectX.General.ConsoleWriteLine("end of start");

                    return true;
                }

                /// <summary>
                /// A null old owner is a no-op. Otherwise the device context moves the meshes
                /// between the two display-list pipes, the old list is delisted from the DDC, and
                /// the caller's variable is set to null so the emptied list is not reused.
                /// </summary>
                void TransferMeshesOwnership(ref DisplayList oldOwner, IIfcProductRoot productRoot)
                {
                    if (oldOwner == null) return;
                    ddc.dc.TransferMeshesOwnership(oldOwner.PipeInto.ptr, productRoot.SolidDisplayList.PipeInto.ptr);
                    this.ddc.DelistDisplayList(oldOwner);
                    oldOwner = null;
                }

                /// <summary>
                /// Walks the slow root's meshed products and looks each key up in the quick root.
                /// Keys with no match there are skipped. A product both hidden and transparent
                /// lands in both lists, and both state changes share one DisplayLists accumulator.
                /// </summary>
                static void CopyProductStateFromSlowToQuick(Plan plan, IfcFileProducts sourceRoot, IfcQuickLoad destRoot)
                {
                    // Transfer IIfcHideable hidden and translucent states from source fileProducts to dest fileProducts
                    List<INode> hidden = new List<INode>();
                    List<INode> translucent = new List<INode>();
                    foreach (var pair in sourceRoot.Pairs(Meshness.Yes) /* looking for ones whose state isn't normal */)
                    {
                        // Products that are not IIfcHideable come out null from this cast.
                        var hideable = pair.Value as IIfcHideable;

                        if (hideable.IsHidden)
                        {
                            Node node = null;
                            if (destRoot.TryGet(pair.Key, out node, Meshness.Yes)) hidden.Add(node);
                        }

                        if (hideable.IsTransparent)
                        {
                            Node node = null;
                            if (destRoot.TryGet(pair.Key, out node, Meshness.Yes)) translucent.Add(node);
                        }
                    }

                    var lists = new DisplayLists();
                    plan.SetProductsState(hidden, plan.HideProduct, lists);
                    plan.SetProductsState(translucent, plan.TransparentProduct, lists);
                }

                /// <summary>
                /// not by class of object, by class of group
                /// =so only call after you have found all IfcFileGroupingByClass objects
                /// </summary>
                static void CacheImmaterialStyleItems(IfcFileData fileData)
                {
                    // First throws if the file data has no shared section, whereas a missing
                    // representation-items node just ends the method.
                    var itemsAndReps = fileData.Nodes.OfType<IfcFileShared>().First();
                    var items = itemsAndReps.Nodes.OfType<IfcFileRepresentationItems>().FirstOrDefault();

                    if (items == null) return;

                    // Selects groups whose contained type can be used as an IIfcStyledItem. Each
                    // styled item then writes a back-reference onto its target item, and items
                    // with no target are skipped.
                    var itemStyles = items.Nodes
                        .OfType<IfcFileGroupingByClass>()
                        .Where(group => typeof(IIfcStyledItem).IsAssignableFrom(group.ContainsType));
                    foreach (IfcFileGroupingByClass group in itemStyles)
                    {
                        foreach (IIfcStyledItem styled in group.Nodes)
                        {
                            if (styled.IItem != null) styled.IItem.StyledItem = styled;
                        }
                    }
                }

                /// <summary>
                /// Throws when no slow-load products were received. After the subclass produces the
                /// quick root, and outside JustUnity mode, the root gets the cloud model id and its
                /// GUID lookup. That happens before Start copies product state into it.
                /// </summary>
                bool EnsureQuickLoadAvailable(out DisplayList loadedDisplayList, bool merge, out IfcQuickLoad quickLoadRoot)
                {
                    if (receivedFileProducts == null)
                    {
                        throw new Exception("no source IfcFileProducts to create quickload with");
                    }

                    if (!EnsureQuickLoadAvailable(out loadedDisplayList, receivedFileProducts, merge, out quickLoadRoot))
                        return false;

                    if (!mainThreadView.JustUnity)
                    {
                        quickLoadRoot.CloudModelStringID = cloudProjectID;
                        quickLoadRoot.BuildGuidLookup();
                    }

                    return true;
                }

                /// <summary>
                /// Does nothing without a cloud project id. Otherwise it loads the cloud metadata
                /// and adds split-definition and product-data nodes if they are missing. The split
                /// definitions are swapped into the quick root and applied against the old ones,
                /// graphics data is updated from both roots, and the result is saved back.
                /// </summary>
                void UpdateMetaData(IIfcProductRoot slowLoadRoot, IfcQuickLoad quickLoadRoot)
                {
                    if (string.IsNullOrEmpty(cloudProjectID)) return;

                    MetaData data = MetaData.LoadFromCloud(cloudProjectID);

                    Plan.View view = mainThreadView;

                    var splits = data.GetDataNode<Apex.BIM.ProductSplitDefinitions>();
                    if (splits == null)
                    {
                        splits = new Apex.BIM.ProductSplitDefinitions();
                        data.AddNodes(splits);
                    }
                    var oldSplits = quickLoadRoot.SplitDefinitions;
                    quickLoadRoot.SplitDefinitions = splits;
                    splits.DefsPlanView = view;
                    splits.ApplyAll(view, oldSplits);

                    var pd = data.GetDataNode<ProductData>();
                    if (pd == null)
                    {
                        pd = new ProductData();
                        data.AddNodes(pd);
                    }
                    pd.UpdateGraphicsData(slowLoadRoot, quickLoadRoot);

                    data.SaveToCloud(cloudProjectID);
                }

                /// <summary>
                /// Saves the given split definitions to the cloud metadata for this project, with
                /// the main view.
                /// </summary>
                void UpdateMetaDataSplits(Apex.BIM.ProductSplitDefinitions newSplits)
                {
                    newSplits.SaveToCloudMeta(cloudProjectID, mainThreadView);
                }

                #region Reading of files

                /// <summary>
                /// The out values are reset first, so a failing or throwing read leaves them null.
                /// A quick read fills quickRoot and loadedDisplayList. A slow read fills
                /// fileProducts and adds the parsed section to the plan's ancestor Document.
                /// Exceptions are shown and pushed onto the error stack rather than rethrown.
                /// </summary>
                public bool Read(out DisplayList loadedDisplayList, out IfcFileProducts fileProducts, bool merge, out IfcQuickLoad quickRoot)
                {
                    fileProducts = null;
                    quickRoot = null;

                    mainThreadView.dc.ConsoleWriteLine("inside Read(obj)");
                    this.mainThreadAppRoot.PlanView = this.mainThreadView;
                    mainThreadView.AutoFitPlan();

                    loadedDisplayList = null;

                    try
                    {
                        if (IsQuickLoad)
                        {
                            if (View.Output != null) View.Output("Reading Quickload", new EventArgs());

                            if (!LoadRootQBIM(out loadedDisplayList, merge, out quickRoot))
                                return ErrorStack.Push("Load failed");

                            if (!this.mainThreadView.JustUnity)
                            {
                                quickRoot.CloudModelStringID = this.cloudProjectID;
                                quickRoot.BuildGuidLookup();
                            }
                        }
                        else
                        {
                            if (View.Output != null) View.Output("Reading IfcFileSection", new EventArgs());

                            if (!LoadRootIFC(out fileSection))
                                return ErrorStack.Push("Load failed");

                            // The product root is taken as IfcFileProducts, and its GUID lookup is
                            // built straight away.
                            IIfcProductRoot c = fileSection.ProductRoot();

                            fileProducts = c as IfcFileProducts;
                            fileProducts.BuildGuidLookup();

                            mainThreadPlan.GetAncestral<Document>().AddNodes(fileSection);

                        }

                        mainThreadView.dc.ConsoleWriteLine("back from branch");

                        Node a = this.mainThreadPlan.Parent;
                        // A parent with no children gets the plan as its only child.
                        if (a.Nodes.Length == 0) a.Nodes = new INode[] { this.mainThreadPlan };


                        
                        if (View.Output != null)
                            View.Output("Reading Completed", new EventArgs());

                        return true;
                    }
                    catch (Exception exception)
                    {
                        ShowException(exception);
                        return ErrorStack.Push(exception);
                    }
                    finally
                    {
                        // Loading is cleared and a missing viewport created whether the read
                        // succeeds, fails or throws: later steps such as exports and merges, and
                        // the view's picks, use Portal.
                        View.loading = false;
                        if (this.mainThreadPlan.Portal == null)
                            this.mainThreadPlan.Invoke(MSG.Command, Command.NewViewPort, null);
                    }
                }


                void SetDebugTextures()
                {
                    // This is left here as a kind of static tutorial for adding textures when you don't want to update your component lib.

                    TextureLookupManager manager = this.mainThreadView.TexAndColourManager;
                    manager.SetTexture("IfcWallStandardCase", "", "d:\\textures\\bubbles.jpg", TextureType.Sides, new Vector2(1f, 1f));
                    manager.SetTexture("IfcSlab", "ROOF", "d:\\textures\\SeamlessBrick05.jpg", TextureType.Top, new Vector2(6f, 20f));
                }

                #endregion



                #endregion

                #endregion
            }

            /// <summary>
            /// Loads from a path. The constructor can redirect ifcFile to a current cached qbim,
            /// which turns the load into a quick load.
            /// </summary>
            private class BackgroundReadFile : BackgroundRead
            {
                private string ifcFile;
                private string pbimFilename;

                /// <summary>
                /// Re-evaluated on every use, so it becomes true once the constructor swaps ifcFile
                /// to a cached .qbim path. The comparison ignores case.
                /// </summary>
                protected override bool IsQuickLoad => this.ifcFile.EndsWith(".qbim", System.StringComparison.CurrentCultureIgnoreCase);

                /// <summary>
                /// True only when the extension is exactly .apex, ignoring case.
                /// </summary>
                protected override bool IsDotApex => string.Compare(".apex", System.IO.Path.GetExtension(ifcFile), true) == 0;

                public BackgroundReadFile(string ifcFile, string qbimFilename, Document doc, DDC ddc, String projectID = null)
                {
                    this.ifcFile = ifcFile;
                    var plan = doc.Plan;
                    this.cloudProjectID = projectID;
                    this.qbimFilename = qbimFilename;
                    this.pbimFilename = qbimFilename;
                    // Evaluated before any qbim swap. For a .apex file, the products already in
                    // the document and their enclosing file section are reused.
                    receivedFileProducts = IsDotApex ? doc.LocateFileProducts() : null;
                    fileSection = receivedFileProducts?.GetAncestral<IfcFileSection>();

                    // Example: a qbimFilename of "a.ifc" becomes "a.qbim" in the temp quick-load
                    // folder. A current cache becomes the read source. A stale one is deleted, so
                    // EnsureQuickLoadAvailable will rebuild it.
                    if (!String.IsNullOrEmpty(qbimFilename))
                    {
                        string qpbim = TempFolders.GetQPBimPath() + qbimFilename;
                        qpbim = Path.ChangeExtension(qpbim, ".qbim");
                        if (File.Exists(qpbim))
                        {
                            if (IsQBIMAcceptablyCurrent(qpbim, ifcFile))
                            {
                                this.ifcFile = qpbim;
                            }
                            else
                            {
                                File.Delete(qpbim);
                            }
                        }
                    }

                    // Tests the original path argument, not the possibly swapped field. Any path
                    // containing "nocsg", in any case, turns CSG off. The flag is static on both
                    // schema classes, so it stays in force for later reads until something resets
                    // it.
                    bool csgEnabled = !ifcFile.ToLower().Contains("nocsg");
                    MiviVan.IFC4.IfcProduct.CSGEnabled = MiviVan.IFC2x3.IfcElement.CSGEnabled = csgEnabled;

                    CommonInit(plan, ddc);
                }

                #region Virtual Functions

                /// <summary>
                /// With an empty qbimFilename, "a.ifc" maps to "a.qbim" beside it. Otherwise the
                /// name is placed in the temp quick-load folder with a .qbim extension. A missing
                /// file is built from the slow root first. The qbim is then decompressed into the
                /// quick root and its display list, and the root is registered for rendering unless
                /// in JustUnity mode.
                /// </summary>
                protected override bool EnsureQuickLoadAvailable(out DisplayList loadedDisplayList, IfcFileProducts slowLoadRoot, bool merge,
                    out IfcQuickLoad quickLoadRoot)
                {
                    quickLoadRoot = null;
                    string qbim;

                    if (this.qbimFilename.Length == 0)
                    {
                        qbim = System.IO.Path.ChangeExtension(this.ifcFile, ".qbim");
                    }
                    else
                    {
                        qbim = TempFolders.GetQPBimPath() + qbimFilename;
                        qbim = System.IO.Path.ChangeExtension(qbim, ".qbim");
                    }

                    if (!File.Exists(qbim))
                    {
                        // The slow root's display lists exist only for the save. They are shut
                        // down again and the root is marked unbuilt.
                        slowLoadRoot.EnsureDisplayListsCreated(this.ddc);
                        bool saved = DisplayList.SaveAsQuickSave(this.mainThreadPlan.Portal, slowLoadRoot, qbim, this.ddc);
                        slowLoadRoot.ShutDownDisplayLists(this.ddc);
                        slowLoadRoot.Built = false;

                        if (!saved)
                        {
                            loadedDisplayList = null;
                            return
                                ErrorStack.Push(string.Format(Language.Lookup("CouldntCreateX"), (object)qbim));
                        }
                    }

                    using (FileStream fileStream = IFCHandler.ReadFileStream(qbim))
                    {
                        quickLoadRoot = DisplayList.DecompressFile(fileStream, this.ddc, null, this.mainThreadView, merge, this.cloudProjectID, out loadedDisplayList, qbim);
                    }

                    if (!this.mainThreadView.JustUnity)
                    {
                        this.mainThreadPlan.AddRenderRoot(quickLoadRoot);
                    }

                    return true;
                }

                /// <summary>
                /// The handler is given both the source path and the pbim name. A missing file is
                /// logged, reported through Output and pushed with a localized message. Out of
                /// memory frees the handler's memory and pushes a 32-bit or 64-bit hint, chosen by
                /// pointer size, before pushing the exception.
                /// </summary>
                protected override bool LoadRootIFC(out IfcFileSection section)
                {
                    section = null;
                    this.mainThreadView.dc.ConsoleWriteLine("slowload branch");

                    try
                    {
                        section = (IfcFileSection)this.handler.ReadFile(this.ifcFile, this.pbimFilename);
                        return true;
                    }
                    catch (FileNotFoundException)
                    {
                        this.ddc.dc.ConsoleWriteLine("File not found: " + this.ifcFile);

                        if (View.Output != null) View.Output("File not found: " + this.ifcFile, new EventArgs());
                        return ErrorStack.Push(Language.Lookup("FileNotFound") + ": " + this.ifcFile);
                    }
                    catch (OutOfMemoryException ex)
                    {
                        this.ddc.dc.ConsoleWriteLine("Out of memory");

                        if (View.Output != null) View.Output("Out of memory", EventArgs.Empty);
                        this.handler.FreeMemory();

                        if (IntPtr.Size == 4)
                        {
                            ErrorStack.Push(Language.Lookup("NotEnoughMem32"));
                        }
                        else
                        {
                            ErrorStack.Push(Language.Lookup("NotEnoughMem64"));
                        }
                        return ErrorStack.Push(ex);
                    }
                }

                /// <summary>
                /// Decompresses ifcFile, which is a .qbim path here, into the quick root and its
                /// display list. A missing file is logged, reported and pushed as an error. Other
                /// exceptions pass up to Read's catch.
                /// </summary>
                protected override bool LoadRootQBIM(out DisplayList loadedDisplayList, bool merge, out IfcQuickLoad quickLoad)
                {
                    this.mainThreadView.dc.ConsoleWriteLine("quickload branch");
                    quickLoad = null;

                    try
                    {
                        this.ddc.dc.ConsoleWriteLine(System.IO.Directory.GetCurrentDirectory());

                        using (FileStream fileStream = IFCHandler.ReadFileStream(this.ifcFile))
                        {
                            this.ddc.dc.ConsoleWriteLine("created fileStream");
                            quickLoad = DisplayList.DecompressFile(fileStream, this.ddc, null, this.mainThreadView, merge, this.cloudProjectID,
                                out loadedDisplayList, this.ifcFile);
                        }

                        return true;
                    }
                    catch (FileNotFoundException ex)
                    {
                        this.ddc.dc.ConsoleWriteLine("FileStream not found: " + ex.FileName);

                        if (View.Output != null) View.Output("File stream not found: " + this.ifcFile, new EventArgs());
                        loadedDisplayList = null;
                        return ErrorStack.Push("File Stream not found: " + this.ifcFile);
                    }
                }
                #endregion

            }

            private partial class BackgroundReadStream : BackgroundRead
            {
                /// <summary>
                /// The stream the loader reads from.
                /// </summary>
                private Stream ifcStream;
                /// <summary>
                /// Taken from the constructor and not derived from the data, so the caller decides
                /// between a quick load and a slow load.
                /// </summary>
                private bool streamIsQuickLoad;
                private bool isLocalBinary;

                protected override bool IsQuickLoad => this.streamIsQuickLoad;

                protected override bool IsDotApex => false;

                /// <summary>
                /// Streams always turn CSG back on for both schemas, whatever an earlier file read
                /// set. The caller states whether the stream is quick-load data. The constructor
                /// ends with CommonInit, like the file loader's.
                /// </summary>
                public BackgroundReadStream(Stream ifcStream, Plan plan, DDC ddc, bool quickLoadStream = true, String projectID = null,
                    bool isLocalBinary = false, string qbimFileName = null)
                {
                    this.cloudProjectID = projectID;
                    this.isLocalBinary = isLocalBinary;
                    this.streamIsQuickLoad = quickLoadStream;
                    this.qbimFilename = qbimFileName;
                    this.ifcStream = ifcStream;

                    bool csgEnabled = true;
                    MiviVan.IFC4.IfcProduct.CSGEnabled = MiviVan.IFC2x3.IfcElement.CSGEnabled = csgEnabled;

                    CommonInit(plan, ddc);
                }
            }

            #endregion
        }
    }
}

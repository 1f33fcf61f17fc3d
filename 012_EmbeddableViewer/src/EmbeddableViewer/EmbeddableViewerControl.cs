/*
 * Exposes the Apex plan view to COM hosts as an embeddable Windows Forms control. Most public
 * methods turn into a call on the inherited view; work that reaches the drawing context runs
 * inside RunAccessingDC, and its results are carried out through captured locals. Products are
 * named by Guids, or by encoded strings that DecodeGuids turns into Guids, and models by project
 * IDs looked up through Plan.CombinedQuickLoads. The first load that does not merge chains the
 * base view's selection, menu, measurement, clipping-plane and cursor events onto this control's
 * own events and name-based callbacks. State shared across calls includes the animation manager's
 * applied actions, the viewers gathered between BeginVideo and EndVideo, the paused-redraw flag
 * that WndProc reads, and the site position and time that place the sun.
 */
namespace EmbeddableViewer {
    using System;
    using Apex;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Security.Permissions;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Drawing;
    using System.Security;
    using System.Runtime.InteropServices;
    using System.Reflection;
    using Microsoft.Win32;


    /// <summary>
    /// The control is registered for COM with no class interface of its own, so hosts reach it
    /// through the AxCSActiveXCtrl and IObjectSafety interfaces it implements and receive events
    /// through AxCSActiveXCtrlEvents.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(AxCSActiveXCtrlEvents))]
    [Guid("786F7115-4198-452D-B21B-6C15E4C0DA84")]  
    [ApexResource(ClassID.EmbeddableViewer)]
    public class EmbeddableViewerControl : Apex.Plan.View, AxCSActiveXCtrl, IObjectSafety {

        #region webinstall check

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        public static void Register(Type t)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComUnregisterFunction]
        public static void Unregister(Type t) {
        }

        #endregion
        
        /// <summary>
        /// Static counter shared by every instance in the process; each constructor takes the next
        /// value under Interlocked, so concurrent creation still gives distinct numbers.
        /// </summary>
        static int controlSeq;
        /// <summary>
        /// This instance's sequence number, starting at 1 for the first control made, shown by
        /// ToString in square brackets.
        /// </summary>
        int controlNo;

        /// <summary>
        /// Static, so a single subscription hears about every control created in the process; the
        /// handler receives the new control both as sender and as its second argument.
        /// </summary>
        public static event ViewerReadyEventHandler ViewerReady;
        public delegate void ViewerReadyEventHandler(object sender, EmbeddableViewerControl control);

        /// <summary>
        /// Copying the event to a local first means the null check and the call see the same
        /// delegate, even if another thread unsubscribes in between.
        /// </summary>
        private void OnViewerReady() {
            ViewerReadyEventHandler handler = ViewerReady;
            if (handler != null) {
                handler(this, this);
            }
        }

        Dictionary<Guid, WideVector3> dictSiteObjectOrigins = new Dictionary<Guid, WideVector3>();

        /// <summary>
        /// Init must finish before ViewerReady fires, so subscribers get a control whose child
        /// controls, handlers and context menu already exist; a failure in Init is shown rather
        /// than thrown, so ViewerReady still fires.
        /// </summary>
        public EmbeddableViewerControl() {
            Init();
            OnViewerReady();
        }

        /// <summary>
        /// CodeBase is a URI, so its path part is still escaped; UnescapeDataString turns sequences
        /// such as %20 back into the characters they stand for, giving a plain file-system path.
        /// </summary>
        public static string AssemblyPath {
            get {
                UriBuilder escapedPath = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return System.Uri.UnescapeDataString(escapedPath.Path);
            }
        }

        /// <summary>
        /// Builds the designer children, takes the sequence number, hooks focus tracking and
        /// installs the context menu; any exception is passed to ShowException instead of escaping
        /// the constructor.
        /// </summary>
        [STAThread]
        private void Init() {
            try {
                InitializeComponent();

                EmbeddableAssembly = Assembly.GetCallingAssembly();
                // Interlocked.Increment returns the new value, so the first control gets 1, the
                // second 2, and so on.
                controlNo = System.Threading.Interlocked.Increment(ref controlSeq);
                // LostFocus and ControlAdded are hooked before any later child is added, so every
                // aggregated child gets focus handlers through CSActiveXCtrl_ControlAdded.
                this.LostFocus += this.CSActiveXCtrl_LostFocus;
                this.ControlAdded += this.CSActiveXCtrl_ControlAdded;

                ContextMenuStrip = new MiviVan.DynaForm.ContextMenu(this);

                // The control expects a single-threaded apartment; on any other apartment a
                // message box names the actual one, and Init then carries on.
                if(System.Threading.Thread.CurrentThread.GetApartmentState() != System.Threading.ApartmentState.STA) {
                    MessageBox.Show("Apartment " + System.Threading.Thread.CurrentThread.GetApartmentState().ToString());
                }
            } catch(Exception ex) {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Exceptions raised while the base view loads are shown through ShowException rather than
        /// reaching the host's message loop.
        /// </summary>
        protected override void OnLoad(EventArgs e) {
            try {
                base.OnLoad(e);
            } catch(Exception ex) {
                ShowException(ex);
            }
        }

        /// <summary>
        /// Fires whenever a child control is added, so each aggregated control reports focus
        /// changes through ValidationHandler; ActiveXOutput only traces this step when a listener
        /// is subscribed.
        /// </summary>
        private void CSActiveXCtrl_ControlAdded(object sender, ControlEventArgs e) {
            if(ActiveXOutput != null) {
                ActiveXOutput.Invoke("ActiveXCtrlHelper.WireUpHandlers...", new EventArgs());
            }
            // add handlers to focus aggregated controls
            ActiveXCtrlHelper.WireUpHandlers(e.Control, ValidationHandler);
        }

        /// <summary>
        /// Replays the Leave, Validating and Validated sequence of the outer control once the focus
        /// has left all of its inner controls.
        /// </summary>
        internal void ValidationHandler(object sender, EventArgs e) {
            // While any inner control still holds the focus, the control as a whole has not been
            // left, so nothing is raised.
            if(ContainsFocus)
                return;
                
            base.OnLeave(e);

            if(CausesValidation) {
                CancelEventArgs e1 = new CancelEventArgs();
                base.OnValidating(e1);
                // When a Validating handler cancels, the focus is returned to the active child and
                // Validated is not raised.
                if((e1.Cancel) && ActiveControl != null) {
                    // this won't set the focus if the focus was in an inner control
                    ActiveControl.Focus();
                    return;
                }
                base.OnValidated(e);
            }
        }

        /// <summary>
        /// Turns focus and child-click messages into OnEnter, disposes the control when its window
        /// is destroyed, and answers paint messages without drawing while redraws are paused;
        /// exceptions are shown through ShowException.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.UnmanagedCode)]
        protected override void WndProc(ref Message m){
            try {
                switch(m.Msg){
                    case Apex.WindowMessages.WM_SETFOCUS:
                        OnEnter(EventArgs.Empty);
                        break;
                            
                    case Apex.WindowMessages.WM_PARENTNOTIFY:
                        // A mouse button pressed on a child window arrives here as
                        // WM_PARENTNOTIFY; if the focus is not already inside, OnEnter is raised
                        // so the click counts as entering the control.
                        if(m.WParam.ToInt32() == Apex.WindowMessages.WM_LBUTTONDOWN || m.WParam.ToInt32() == Apex.WindowMessages.WM_RBUTTONDOWN)
                        {
                            if(!ContainsFocus)
                            {
                                OnEnter(EventArgs.Empty);
                            }
                        }
                        break;
                    case Apex.WindowMessages.WM_DESTROY:
                        // The window going away disposes the control; the IsDisposed and Disposing
                        // checks keep Dispose from being started a second time while it is already
                        // done or running.
                        if(!IsDisposed && ! Disposing) {
                            Dispose();
                        }
                        break;
                }
                // With redraws paused, WM_PAINT goes to the default window procedure, which
                // validates the update region without the view drawing, so Windows does not keep
                // sending the same paint message.
                if(redrawsPaused && m.Msg == Apex.WindowMessages.WM_PAINT) {
                    base.DefWndProc(ref m);
                    return;
                }
                base.WndProc(ref m);
            } catch(Exception ex) {
                ShowException(ex);
            }
        }

        private void CSActiveXCtrl_LostFocus(object sender, EventArgs e) {
            ActiveXCtrlHelper.HandleFocus(this);
        }

        /// <summary>
        /// COM hosts pass colours as OLE colour integers; the helper converts them to and from the
        /// Color the base control stores.
        /// </summary>
        public int ForeColor {
            get { return ActiveXCtrlHelper.GetOleColorFromColor(base.ForeColor); }
            set { base.ForeColor = ActiveXCtrlHelper.GetColorFromOleColor(value); }
        }

        public int BackColor {
            get { return ActiveXCtrlHelper.GetOleColorFromColor(base.BackColor); }
            set { base.BackColor = ActiveXCtrlHelper.GetColorFromOleColor(value); }
        }

        public new Size RenderSize {
            get { return base.RenderSize; }
        }

        /// <summary>
        /// The setter asks FloatPropertyChanging first; a handler that sets its ref Cancel argument
        /// to true keeps the old value.
        /// </summary>
        public float FloatProperty {
            get { return fField; }
            set {
                bool cancel = false;
                if(FloatPropertyChanging != null) {
                    FloatPropertyChanging(value, ref cancel);
                }
                if(!cancel) {
                    fField = value;
                }
            }
        }
        float fField;

        /// <summary>
        /// Decodes each encoded product ID and drops any that decode to Guid.Empty, so the result
        /// can be shorter than the input; a null array gives an empty one.
        /// </summary>
        public Guid[] DecodeGuids(string[] encodedGuids) {
            List<Guid> guidList = new List<Guid>();
            if(encodedGuids != null) {
                foreach(string encoded in encodedGuids) {
                    Guid decoded = MiviVan.IfcNode.DecodeIfcGuid(encoded);
                    if(!decoded.Equals(Guid.Empty)) {
                        guidList.Add(decoded);
                    }
                }
            }
            return guidList.ToArray();
        }

        /// <summary>
        /// Encodes each Guid, skipping Guid.Empty; a null array gives an empty one.
        /// </summary>
        public string[] EncodeGuids(Guid[] guids) {
            List<string> encodedList = new List<string>();
            if(guids != null) {
                foreach(Guid toEnc in guids) {
                    // EncodeGuid takes its argument by ref, and a foreach variable cannot be
                    // passed by ref, so the value is copied to a local first.
                    Guid guid = toEnc;
                    if(!guid.Equals(Guid.Empty)) {
                        string encoded = MiviVan.IfcNode.EncodeGuid(ref guid);
                        encodedList.Add(encoded);
                    }
                }
            }
            return encodedList.ToArray();
        }

        /// <summary>
        /// The Guid is a by-value parameter, so passing it by ref to the base only exposes this
        /// method's own copy.
        /// </summary>
        public void GetTypeStrings(Guid product, out string ifcType, out string preferredType) {
            base.GetTypeStrings(ref product, out ifcType, out preferredType);
        }

        /// <summary>
        /// Passes a null root; GetProductsInfo does the same when no model ID is given.
        /// </summary>
        public Guid[] GetAllProducts() {
            return base.GetAllProducts((MiviVan.IIfcProductRoot)null);
        }

        //Faulty docm (Inverted result not used so use exact if do not wants subtypes)
        public Guid[] GetProductsOfType(string[] ifcTypes, bool exact) {
            // The flag handed to the base is the inverse of exact, so exact=true sends false and
            // exact=false sends true.
            return base.GetProductsOfType(ifcTypes, !exact);
        }

        /// <summary>
        /// The union is computed by the static base method and uses no state of this control.
        /// </summary>
        public Guid[] FilterUnion(Guid[] productGuids, Guid[] otherGuids) {
            return Apex.Plan.View.FilterUnion(productGuids, otherGuids);
        }

        /// <summary>
        /// Minus and intersection share one base routine; true here selects the minus form, false
        /// in FilterIntersection selects intersection.
        /// </summary>
        public Guid[] FilterMinus(Guid[] productGuids, Guid[] unwantedGuids) {
            return base.FilterIntersectionOrMinus(productGuids, unwantedGuids, true);
        }

        public Guid[] FilterIntersection(Guid[] productGuids, Guid[] otherGuids) {
            return base.FilterIntersectionOrMinus(productGuids, otherGuids, false);
        }

        public Guid[] FilterByExactTypes(Guid[] productGuids, string[] typeNames, string[] subTypes) {
            return base.FilterByExactTypes(productGuids, typeNames, subTypes);
        }

        //Available domains:
        //Architectural, Electrical, HVAC, Equipment, Piping, Structural, DroppedCeilings, Stairs, Doors, Windows, CeilingFittings, FurnitureFittings, SanitaryFixtures, LightFixtures, Valves
        public Guid[] FilterByDomains(Guid[] productGuids, string[] domainNames) {
            return base.FilterByDomains(productGuids, domainNames);
        }

        public Guid[] FilterByContainment(Guid[] productGuids, Guid[] containerGuids) {
            return base.FilterByContainment(productGuids, containerGuids);
        }

        public Guid[] FilterBySelectedness(Guid[] productGuids, bool selected) {
            return base.FilterBySelectedness(productGuids, selected);
        }

        public Guid[] FilterByVisibility(Guid[] productGuids, bool wantHidden, bool wantTransparent, bool wantSolid) {
            return base.FilterByVisibility(productGuids, wantHidden, wantTransparent, wantSolid);
        }

        /// <summary>
        /// ModelFilter builds a predicate for the given cloud model, and want chooses whether
        /// products in that model are kept or removed.
        /// </summary>
        public Guid[] FilterByProject(Guid[] productGuids, Guid cloudModelGuid, bool want) {
            return base.FilterGuids(productGuids, base.ModelFilter(ref cloudModelGuid, want));
        }

        public Guid[] FilterByChildren(Guid[] productGuids, bool withChildren) {
            return base.FilterByChildren(productGuids, withChildren);
        }

        /// <summary>
        /// Resolves each Guid to its products whatever their meshing, adds every product in the
        /// subtree below each one, and returns the distinct IDs, so a product reached from two
        /// inputs appears once.
        /// </summary>
        public Guid[] GetProductsExpansion(Guid[] productGuids) {
            return productGuids.GuidsToProductsMeshInsensitive(this).Cast<MiviVan.IfcStub>().AddSubTrees().Select(stub => stub.GlobalId).Distinct().ToArray();
        }

        /// <summary>
        /// With containers set, each product is replaced by its parent (or kept when it has none)
        /// before the products are summarised, so the result moves one level up the tree;
        /// duplicates are removed at the end.
        /// </summary>
        public Guid[] GetProductsCollapse(Guid[] productGuids, bool containers) {
            IEnumerable<Node> products = productGuids.GuidsToProductsMeshInsensitive(this);
            if(containers) {
                products = products.Select(p => p.Parent ?? p);
            }
            return products.Cast<MiviVan.IfcStub>().SummaryProducts().Select(stub => stub.GlobalId).Distinct().ToArray();
        }

        public void KillTick() {
            base.KillTick();
        }

        #region Events
        /// <summary>
        /// Called by every non-merging load; the select and menu events each have their own
        /// once-only flag, and chainedEventsYet keeps the other forwarders from being attached
        /// twice.
        /// </summary>
        private void AddEvents() {
            if(!selectEventAdded) {
                InitializeSelectEvent();
            }
            if(!showMenuEventAdded) {
                InitializeShowMenuEvent();
            }
            // Each forwarder reads the public event inside the InvokeOrNot callback rather than
            // when it is attached, so handlers added after the first load are still reached.
            if(!chainedEventsYet) {
                base.SelectionPlacementChanged += delegate (object sender, EventArgs e) {
                    this.InvokeOrNot(() => {
                            if(this.SelectionPlacementChanged != null) {
                                SelectionPlacementChanged(sender, e);
                            }
                        });
                };
                base.MeasurementManager.MeasurementAdded += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.MeasurementAdded != null) {
                                MeasurementAdded(sender, g);
                            }
                        });
                };
                base.MeasurementManager.MeasurementsCleared += delegate (object sender, EventArgs e) {
                    this.InvokeOrNot(() => {
                            if(this.MeasurementsCleared != null) {
                                MeasurementsCleared(sender, e);
                            }
                        });
                };
                base.ClippingPlaneAdded += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneAdded != null) {
                                ClippingPlaneAdded(sender, g);
                            }
                        });
                };
                base.ClippingPlaneDeleted += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneDeleted != null) {
                                ClippingPlaneDeleted(sender, g);
                            }
                        });
                };
                base.ClippingPlaneHidden += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneHidden != null) {
                                ClippingPlaneHidden(sender, g);
                            }
                        });
                };
                base.ClippingPlaneShown += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneShown != null) {
                                ClippingPlaneShown(sender, g);
                            }
                        });
                };
                base.ClippingPlaneChanged += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneChanged != null) {
                                ClippingPlaneChanged(sender, g);
                            }
                        });
                };
                base.ClippingPlaneSelected += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneSelected != null) {
                                ClippingPlaneSelected(sender, g);
                            }
                        });
                };
                base.ClippingPlaneManipulationEnded += delegate (object sender, Guid g) {
                    this.InvokeOrNot(() => {
                            if(this.ClippingPlaneManipulationEnded != null) {
                                ClippingPlaneManipulationEnded(sender, g);
                            }
                        });
                };
                base.CursorModeChanged += delegate (object sender, EventArgs e) {
                    this.InvokeOrNot(() => {
                            if(this.CursorModeChanged != null) {
                                this.CursorModeChanged(sender, e);
                            }
                        });
                };
                this.chainedEventsYet = true;
            }
        }

        #endregion 
        
        #region file loading functions 
        private bool chainedEventsYet;
        /// <summary>
        /// A load without a project ID or quick-load file passes empty strings, not nulls, to the
        /// common loader.
        /// </summary>
        public void LoadIfcDocument(string ifcFile) {
            LoadModelGeneral(ifcFile, "", "");
        }

        public void LoadIfcDocument(string ifcFile, string cloudProjectID, string qbimFile) {
            LoadModelGeneral(ifcFile, cloudProjectID, qbimFile);
        }

        public bool LoadAdditionalModel(string ifcFile, string cloudProjectID, string qbimFile) {
            return LoadModelGeneral(ifcFile, cloudProjectID, qbimFile, true);
        }

        /// <summary>
        /// A merging load adds a model alongside those already shown; a plain load first chains
        /// events and clears portal wrappers. Both reach the static base loader with this control
        /// as the target view.
        /// </summary>
        bool LoadModelGeneral(string ifcFile, string cloudProjectID, string qbimFile, bool merge = false) {
            // When merging, a model already registered under the same project ID is not loaded
            // again, and true is returned straight away.
            if(merge) {
                var existing = Plan.CombinedQuickLoads.FindProductRootFromString(cloudProjectID);
                if(existing != null)
                    return true;
            } else {
                // Events are chained before the load starts, so notifications raised while loading
                // are forwarded too.
                AddEvents();
                DeletePortalWrappers(false);
            }
            var r = Apex.Plan.View.LoadIfcDocument(ifcFile, cloudProjectID, qbimFile, this, merge);
            var ret = r.Result;
            return true;
        }

        public void LoadIfcBinary(string fileName) {
            LoadIfcBinaryGeneral(fileName);
        }

        public void LoadIfcBinary(string fileName, string projectID) {
            LoadIfcBinaryGeneral(fileName, projectID);
        }

        public void LoadIfcBinary(string fileName, string projectID, string qbimFileName) {
            LoadIfcBinaryGeneral(fileName, projectID, qbimFileName);
        }

        public void LoadAdditionalIfcBinary(string fileName, string projectID) {
            LoadIfcBinaryGeneral(fileName, projectID, null, true);
        }

        public void LoadAdditionalIfcBinary(string fileName, string projectID, string qbimFileName) {
            LoadIfcBinaryGeneral(fileName, projectID, qbimFileName, true);
        }

        /// <summary>
        /// Same shape as the other loaders: events and portal wrappers are only handled for a plain
        /// load, and merge reaches the base loader unchanged.
        /// </summary>
        void LoadIfcBinaryGeneral(string fileName, string projectID = null, string qbimFileName = null, bool merge = false) {
            if(!merge) {
                AddEvents();
                DeletePortalWrappers(false);
            }
            base.LoadIfcBinary(fileName, projectID, merge, qbimFileName);
        }

        public void LoadBIMQ(Stream ifcStream) {
            LoadBIMQGeneral(ifcStream);
        }

        public void LoadBIMQ(Stream ifcStream, string projectID) {
            LoadBIMQGeneral(ifcStream, projectID);
        }

        public void LoadAdditionalBIMQ(Stream ifcStream, string projectID) {
            LoadBIMQGeneral(ifcStream, projectID, true);
        }

        /// <summary>
        /// The byte array is wrapped in a MemoryStream, so the same stream loader handles both
        /// forms.
        /// </summary>
        public void LoadBIMQFromBytes(byte[] ifcBytes, string projectID) {
            LoadBIMQGeneral(new MemoryStream(ifcBytes), projectID);
        }

        public void LoadBIMQFromBytes(byte[] ifcBytes) {
            LoadBIMQGeneral(new MemoryStream(ifcBytes));
        }

        /// <summary>
        /// The leading true argument to LoadNodesFromStream is the same for every BIMQ load; only
        /// the stream, project ID and merge flag vary.
        /// </summary>
        void LoadBIMQGeneral(Stream ifcStream, string projectID = null, bool merge = false) {
            if(!merge) {
                AddEvents();
                DeletePortalWrappers(false);
            }
            LoadNodesFromStream(true, ifcStream, projectID, merge);
        }

        public void LoadBIMCloudProject(string projectID, string securityToken) {
            LoadBIMCloudProjectGeneral(projectID, securityToken);
        }

        public void LoadAdditionalBIMCloudProject(string projectID, string securityToken) {
            LoadBIMCloudProjectGeneral(projectID, securityToken, true);
        }

        /// <summary>
        /// As in LoadModelGeneral, a merge for a project that is already loaded returns early
        /// without contacting the base loader.
        /// </summary>
        void LoadBIMCloudProjectGeneral(string projectID, string securityToken, bool merge = false) {
            if(merge) {
                var existing = Plan.CombinedQuickLoads.FindProductRootFromString(projectID);
                if(existing != null) return;
            } else {
                AddEvents();
                DeletePortalWrappers(false);
            }
            base.LoadBIMCloudProject(projectID, securityToken, merge);
        }

        /// <summary>
        /// A project ID that matches no loaded model is ignored.
        /// </summary>
        public void UnloadModel(string cloudProjectID) {
            var root = Plan.CombinedQuickLoads.FindProductRootFromString(cloudProjectID);
            if(root != null)
                base.UnloadModel(root);
        }

        /// <summary>
        /// Returns false when no model has this project ID; otherwise the result of
        /// StreamedQuickSave is returned.
        /// </summary>
        public bool SaveBIMQ(Stream ifcStream, string projectID) {
            var root = Plan.CombinedQuickLoads.FindProductRootFromString(projectID);
            if(root == null)
                return false;
            return StreamedQuickSave(root, ifcStream);
        }
        /// <summary>
        /// Without a project ID the model is only unambiguous when exactly one render root exists;
        /// with none, or two or more, false is returned and nothing is written.
        /// </summary>
        public bool SaveBIMQ(Stream ifcStream) {
            if(Plan.AllRenderRoots.Length != 1)
                return false;
            var root = Plan.AllRenderRoots.First();
            return StreamedQuickSave(root, ifcStream);
        }
        #endregion
        
        /// <summary>
        /// The result is set inside the RunAccessingDC callback and read after it returns, so the
        /// lambda captures a local rather than returning a value.
        /// </summary>
        public override bool SaveAsO2C(string fileName) {
            bool ok = false;

            RunAccessingDC(() => {
                    ok = base.SaveAsO2C(fileName);
                }, true);

            return ok;
        }

        public override bool SaveAsSTL(string fileName) {
            bool ok = false;

            RunAccessingDC(() => {
                    ok = base.SaveAsSTL(fileName);
                }, true);

            return ok;
        }

        public void ShowProducts(Guid[] guids, bool show) {
            RunAccessingDC(() => {
                    base.ShowProducts(guids, show);
                }, true);
        }

        public void SolidifyProducts(Guid[] guids, bool solid) {
            RunAccessingDC(() => {
                    base.SolidifyProducts(guids, solid);
                }, true);
        }

        /// <summary>
        /// C# lambdas cannot capture out parameters, so the results are written to locals inside
        /// RunAccessingDC and copied out afterwards.
        /// </summary>
        public new void GetProductVisibility(Guid guid, out bool visible, out bool solid) {
            bool gotvisible = false;
            bool gotsolid = false;

            RunAccessingDC(() => {
                    base.GetProductVisibility(in guid, out gotvisible, out gotsolid);
                }, true);

            visible = gotvisible;
            solid = gotsolid;
        }

        public void EnableGrowthSimulation(bool enable, float time) {
            RunAccessingDC(() => {
                    base.EnableGrowthSimulation(enable, time);
                }, true);
        }

        /// <summary>
        /// A growth factor built from one fraction is applied with the given direction; the timing
        /// overload below builds it from a start and end time instead.
        /// </summary>
        public void SetProductGrowthDirectionAndAmount(Guid[] guids, Vector3 direction, bool globalAxes, float fractionComplete) {
            RunAccessingDC(() => {
                    MiviVan.IfcStub.GrowthFactor factor = new MiviVan.IfcStub.GrowthFactor(fractionComplete);
                    SetGrowthSimulation(guids, direction, globalAxes, factor);
                }, true);
        }

        public void SetProductGrowthDirectionAndTiming(Guid[] guids, Vector3 direction, bool globalAxes, float tStart, float tEnd) {
            RunAccessingDC(() => {
                    MiviVan.IfcStub.GrowthFactor factor = new MiviVan.IfcStub.GrowthFactor(tStart, tEnd);
                    SetGrowthSimulation(guids, direction, globalAxes, factor);
                }, true);
        }

        public void BatchGrowthSimulationChanges(bool start) {
            RunAccessingDC(() => {
                    base.BatchGrowthSimulationChanges(start);
                }, true);
        }

        /// <summary>
        /// Encoded IDs that decode to Guid.Empty are dropped by DecodeGuids before the products are
        /// shown or hidden.
        /// </summary>
        public void ShowProducts(string[] encodedGuids, bool show) {
            ShowProducts(DecodeGuids(encodedGuids), show);
        }

        // Not ok with subtypes
        public void ShowProductsOfType(string ifcType, bool show) {
            base.ShowProductsOfType(ifcType, show);
        }

        public void SolidifyProducts(string[] encodedGuids, bool solid) {
            SolidifyProducts(DecodeGuids(encodedGuids), solid);
        }

        public void SolidifyProductsOfType(string ifcType, bool solid) {
            base.SolidifyProductsOfType(ifcType, solid);
        }

        public void ShowDebugText(bool show) {
            base.DebugText = show;
        }

        // Show recommended -- proper opaque sides
        public void ShowBackFaces(bool show) {
            base.ShowBackFaces(show);
        }

        /// <summary>
        /// The project ID is matched ignoring case, and every matching root that is an IfcQuickLoad
        /// is shown or hidden; roots of other types are skipped.
        /// </summary>
        public void ShowModel(string projectID, bool show) {
            foreach(var r in Plan.AllRenderRoots) {
                if(String.Equals(r.CloudModelStringID, projectID, StringComparison.CurrentCultureIgnoreCase)) {
                    var ifcQuick = r as MiviVan.IfcQuickLoad;
                    if(ifcQuick != null)
                        ifcQuick.Show = show;
                }
            }
        }

        /// <summary>
        /// The first root whose project ID matches decides the answer; false is returned when none
        /// matches or when the match is not an IfcQuickLoad.
        /// </summary>
        public Boolean IsModelShown(string projectID) {
            var ret = false;
            foreach(var r in Plan.AllRenderRoots) {
                if(String.Equals(r.CloudModelStringID, projectID, StringComparison.CurrentCultureIgnoreCase)) {
                    var ifcQuick = r as MiviVan.IfcQuickLoad;
                    if(ifcQuick == null)
                        break;

                    ret = ifcQuick.Show;
                    break;
                }
            }
            return ret;
        }

        // Can disable this from outside -- event will come up null when try to select from inside
        public void EnableSelectionChanges(bool enable) {
            base.SelectionChangesAllowed = enable;
        }

        // See GetSelectedNodes() to mirror
        public int SelectProducts(Guid[] guids) {
            int ret = 0;
            RunAccessingDC(() => {
                    ret = base.SelectProducts(guids.GuidsToMeshyProducts(this), out _);
                }, true);
            AnnounceSelectionChange(guids.FirstOrDefault());
            return ret;
        }

        public Guid[] GetSelectedProducts() {
            return GetSelectedNodes().ProductsToGuids().ToArray();
        }

        public override void SetSelectionMode(bool multiSelect) {
            base.SetSelectionMode(multiSelect);
        }

        /// <summary>
        /// Grouping stamps a product and all its descendants with selection-grouping bands that
        /// grow by one per level; ungrouping clears the bands of the whole group from its selection
        /// ancestor down.
        /// </summary>
        public void GroupForSelection(Guid productID, bool group) {
            var groupContents = new List<MiviVan.IfcStub>();
            Action<MiviVan.IfcStub, byte, byte> _setDepth = null;
            // Recursive, so it is declared as null first and assigned afterwards, letting the
            // lambda call itself; each visited stub is also added to groupContents.
            _setDepth = (stub, depth, depthDelta) => {
                    stub.SelectionGroupingBand = depth;
                    groupContents.Add(stub);
                    depth += depthDelta;
                    foreach(MiviVan.IfcStub child in stub.Nodes) {
                        _setDepth(child, depth, depthDelta);
                    }
                };
            
            // groupContents is cleared for each stub found, so the count checked below covers only
            // that stub's subtree.
            foreach(MiviVan.IfcStub stub in new Guid[] { productID }.GuidsToProductsMeshInsensitive(this).OfType<MiviVan.IfcStub>()) {
                groupContents.Clear();
                if(group) {
                    // Only a product not yet in a group starts one; with a root, two children and
                    // one grandchild the bands become 1, 2, 2 and 3, and four stubs are collected.
                    if(stub.SelectionGroupingBand == 0) {
                        _setDepth(stub, 1, 1);
                        // A product with no descendants would make a group of one, so its band is
                        // set back to 0; otherwise the whole group takes the selection state of
                        // the product.
                        if(groupContents.Count() < 2) {
                            stub.SelectionGroupingBand = 0;
                        } else {
                            AppRootForm.SetSelectionOfProducts(groupContents, stub.IsSelected);
                        }
                    }
                } else {
                    // Starting from the selection ancestor with depth 0 and step 0 sets every band
                    // in the group to 0.
                    var ascendant = stub.SelectionAncestor;
                    _setDepth(ascendant, 0, 0);
                }
            }
        }

        /// <summary>
        /// True when any stub found for the ID has a non-zero band.
        /// </summary>
        public bool IsProductGrouped(Guid productID) {
            return new Guid[] { productID }.GuidsToProductsMeshInsensitive(this).OfType<MiviVan.IfcStub>().Any(stub => (0 != stub.SelectionGroupingBand));
        }

        /// <summary>
        /// Falls back to the given ID when no stub or no selection ancestor is found, so an
        /// ungrouped or unknown product is its own group.
        /// </summary>
        public Guid GetProductGroup(Guid productID) {
            return new Guid[] { productID }.GuidsToProductsMeshInsensitive(this).OfType<MiviVan.IfcStub>().Select(stub => stub.SelectionAncestor).FirstOrDefault()?.GlobalId ?? productID;
        }

        /// <summary>
        /// Each product is mapped to its selection ancestor, and the helper removes duplicate
        /// ancestors before their IDs are returned.
        /// </summary>
        public Guid[] GetProductGroups(Guid[] productIDs) {
            return MiviVan.IfcStub.GetDedupedSelectionAncestors(productIDs.GuidsToProductsMeshInsensitive(this).OfType<MiviVan.IfcStub>()).Select(s => s.GlobalId).ToArray();
        }

        /// <summary>
        /// Returns null, not an empty array, when the product is not part of any group.
        /// </summary>
        public Guid[] GetSelectionGroupContents(Guid productID) {
            var stubs = new Guid[] { productID }.GuidsToProductsMeshInsensitive(this).OfType<MiviVan.IfcStub>().Where(stub => (0 < stub.SelectionGroupingBand)).ToArray();
            if (!stubs.Any())
                return null;
            return (stubs.SelectMany(stub => stub.GetSelectionLump())).ProductsToGuids().ToArray();
        }

        public int SelectProducts(string[] encodedGuids) {
            return SelectProducts(DecodeGuids(encodedGuids));
        }

        // Not ok with subtypes
        // has to exist in model, otherwise it will not be found 
        public void SelectProductsOfType(string ifcType) {
            // A single type is selected with exact matching, so its subtypes are left out.
            SelectProductsOfType(new[] { ifcType }, true);
        }

        // accepts multiple types, optionally with the specifier to only accept exact name match
        public void SelectProductsOfType(string[] ifcTypes, bool exact) {
            SelectProducts(GetProductsOfType(ifcTypes, exact));
        }

        /// <summary>
        /// Attaches the forwarder at most once; it passes the base event on to the SelectionChanged
        /// event and to the callback registered by name.
        /// </summary>
        private void InitializeSelectEvent() {
            if(selectEventAdded) return;
            
            base.SelectionChange +=
                delegate (object sender, EventArgs e) {
                    // The base passes the selected Guid as the sender; a boxed Guid unboxes
                    // through the Guid? cast, and any other sender, or null, gives Guid.Empty.
                    Guid guid = sender as Guid? ?? Guid.Empty;

                    this.InvokeOrNot(() => {
                            if(SelectionChanged != null) {
                                SelectionChanged(guid, e);
                            }
                            if(selectionChangedCallback != null) {
                                selectionChangedCallback.Invoke(new object[] { guid });
                            }
                        });
                };

            selectEventAdded = true;
        }
        bool selectEventAdded;
        Callback selectionChangedCallback;
        /// <summary>
        /// Replaces any earlier callback; the selected Guid is handed to it in a one-element
        /// argument array.
        /// </summary>
        public void SetSelectionChangedCallback(object callbackOwner, string callbackFnName) {
            selectionChangedCallback = new Callback(callbackOwner, callbackFnName);
        }
        /// <summary>
        /// Looks the SelectionChanged event up by reflection so the handler is added or removed
        /// through EventInfo rather than directly.
        /// </summary>
        public void AlterSelectionChangedEventHandling(EventHandler eventHandler, bool add) {
            System.Reflection.EventInfo myEvent = this.GetType().GetEvent("SelectionChanged");
            if(add) {
                myEvent.AddEventHandler(this, eventHandler);
            } else {
                myEvent.RemoveEventHandler(this, eventHandler);
            }
        }

        /// <summary>
        /// The flag is set directly on the drawing context, so a repaint is requested to show the
        /// change.
        /// </summary>
        public void UseModelColours(bool use) {
            base.DDC.dc.UseModelColours = use;
            base.RequestRepaint();
        }

        /// <summary>
        /// Colours by type without resetting existing overrides, since resetOverrides is passed as
        /// false.
        /// </summary>
        public void SetColourByType(string ifcType, string ifcPredefinedType, uint colour) {
            bool overrideFirst = false;
            SetTypeColour(ifcType, ifcPredefinedType, colour, overrideFirst);
        }

        /// <summary>
        /// SetTypeColour and SetTypeOpacity share one manager call; its last argument is false for
        /// a colour and true for an alpha value.
        /// </summary>
        public void SetTypeColour(string ifcType, string ifcPredefinedType, UInt32 rgb, bool resetOverrides) {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetMaterialRGBOrAlpha(ifcType, ifcPredefinedType, rgb, resetOverrides, false);
                }, true);
        }

        public void SetTypeOpacity(string ifcType, string ifcPredefinedType, byte opacity, bool resetOverrides) {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetMaterialRGBOrAlpha(ifcType, ifcPredefinedType, opacity, resetOverrides, true);
                }, true);
        }

        /// <summary>
        /// The override colour and the type's material colour are read separately, both for the
        /// ground diffuse use.
        /// </summary>
        public void GetProductColours(Guid productID, out UInt32 typeColour, out UInt32 overrideColour) {
            overrideColour = base.TexAndColourManager.GetOverrideRGB(in productID, ColourUse.GroundDiffuse);
            typeColour = base.TexAndColourManager.GetMaterialRGB(in productID, ColourUse.GroundDiffuse);
        }

        public void GetProductOpacities(Guid productID, out byte typeOpacity, out byte overrideOpacity) {
            overrideOpacity = base.TexAndColourManager.GetOverrideAlpha(in productID, ColourUse.GroundDiffuse);
            typeOpacity = base.TexAndColourManager.GetMaterialAlpha(ref productID);
        }

        public void SetOverrideColour(Guid[] guids, UInt32 rgb) {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetOverrideRGB(guids, rgb, ColourUse.GroundDiffuse);
                }, true);
        }

        public void SetOverrideOpacity(Guid[] guids, byte opacity) {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetOverrideAlpha(guids, opacity);
                }, true);
        }

        public void SetBackgroundColour(UInt32 rgb) {
            RunAccessingDC(() => {
                    base.SetBackgroundColour(rgb);
                }, true);
        }

        public UInt32 GetBackgroundColour() {
            return (UInt32) base.GetBackgroundColour();
        }

        public UInt32 GetOverrideColour(Guid guid) {
            return base.TexAndColourManager.GetOverrideRGB(in guid, ColourUse.GroundDiffuse);
        }

        public void SetColourByExample(string encodedGuid, UInt32 rgb) {
            Guid guid = MiviVan.IfcNode.DecodeIfcGuid(encodedGuid);
            SetColourByExample(guid, rgb);
        }

        /// <summary>
        /// Clearing is done by writing white as the override colour, so it uses the same path as
        /// SetOverrideColour.
        /// </summary>
        public void ClearOverrideColour(Guid guid) {
            SetOverrideColour(new Guid[] { guid }, Color.White.ARGB());
        }

        public void ClearAllOverrideColours() {
            SetOverrideColour(GetAllProducts(), Color.White.ARGB());
        }

        /// <summary>
        /// Clearing a type colour writes white through SetColourByType, so existing product
        /// overrides are kept.
        /// </summary>
        public void ClearColourByType(string ifcType, string ifcPredefinedType) {
            SetColourByType(ifcType, ifcPredefinedType, Color.White.ARGB());
        }

        /// <summary>
        /// An empty Guid makes this a no-op; otherwise the material colour is changed through the
        /// given product as the example.
        /// </summary>
        public void SetColourByExample(Guid guid, UInt32 rgb) {
            RunAccessingDC(() => {
                    if(!guid.Equals(Guid.Empty))
                        TexAndColourManager.SetMaterialRGB(in guid, rgb, ColourUse.GroundDiffuse);
                }, true);
        }

        public void ClearAllTypeColours() {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetMaterialRGBAll(Color.White.ARGB());
                }, true);
        }

        public void SetHighlightColour(UInt32 colour) {
            base.SetHighlightColour(colour);
        }

        /// <summary>
        /// The two repeat lengths are packed into a Vector2 and handed to the manager by ref as a
        /// diffuse texture.
        /// </summary>
        public void SetTexture(string ifcType, string ifcPredefinedType, string fileName, float xRepeatMetres, float yRepeatMetres) {
            Vector2 repeat = new Vector2(xRepeatMetres, yRepeatMetres);
            base.TexAndColourManager.SetTexture(ifcType, ifcPredefinedType, fileName, TextureType.Diffuse, ref repeat);
        }

        public void ClearTexture(string ifcType, string ifcPredefinedType) {
            //At the time of writing Ctrl+F on asax code does not show anywhere that the method with 2 less parameters is being called so it seems to not be used in webocxes, and adding those seems to have broken compatability with Velnoro.Viewer
            //(If those parameters are added and this is called without a texture being set, a blue outline is used instead of anything)
            SetTexture(ifcType, ifcPredefinedType, "", 1, 1);
        }

        public void ClearAllTextures() {
            base.TexAndColourManager.ClearAllTextures();
        }

        public void SetNormalMap(string ifcType, string ifcPredefinedType, string fileName, float xRepeatMetres, float yRepeatMetres) {
            Vector2 repeat = new Vector2(xRepeatMetres, yRepeatMetres);
            base.TexAndColourManager.SetTexture(ifcType, ifcPredefinedType, fileName, TextureType.Normal, ref repeat);
        }

        /// <summary>
        /// As with ClearTexture, clearing passes an empty file name with a repeat of 1 by 1.
        /// </summary>
        public void ClearNormalMap(string ifcType, string ifcPredefinedType) {
            SetNormalMap(ifcType, ifcPredefinedType, "", 1, 1);
        }

        public void ClearAllNormalMaps() {
            base.TexAndColourManager.ClearAllNormalMaps();
        }

        /// <summary>
        /// An encoded ID that decodes to Guid.Empty is ignored; otherwise the texture is set for
        /// the type of the example product.
        /// </summary>
        public void SetTextureByExample(string encodedGuid, string fileName, float xRepeatMetres, float yRepeatMetres) {
            Guid guid = MiviVan.IfcNode.DecodeIfcGuid(encodedGuid);
            if(!guid.Equals(Guid.Empty)) {
                Vector2 repeat = new Vector2(xRepeatMetres, yRepeatMetres);
                base.TexAndColourManager.SetTexture(ref guid, fileName, TextureType.Diffuse, ref repeat);
            }
                     
        }

        public void SetNormalMapByExample(string encodedGuid, string fileName, float xRepeatMetres, float yRepeatMetres) {
            Guid guid = MiviVan.IfcNode.DecodeIfcGuid(encodedGuid);
            if(!guid.Equals(Guid.Empty)) {
                Vector2 repeat = new Vector2(xRepeatMetres, yRepeatMetres);
                base.TexAndColourManager.SetTexture(ref guid, fileName, TextureType.Normal, ref repeat);
            }
        }

        public void SetPerspective(bool perspective) {
            base.PerspectiveWanted = perspective;
        }

        public bool GetPerspective() {
            // PerspectiveWanted is the requested mode, which GetPerspective returns.
            return base.PerspectiveWanted; // Don't go by how ortho it happens to be right now, user's intent is known
        }

        public void ResetCameraPosition() {
            base.ResetCameraPosition();
        }

        /// <summary>
        /// The float overload shows a message and then calls the four-argument double form with
        /// avoidOrthoClipping set to true, while the three-argument double overload passes false.
        /// </summary>
        public void SetCameraPosition(float x, float yUpwards, float z) {
            MessageBox.Show("Please pass doubles to SetCameraPosition()");
            SetCameraPosition(x, yUpwards, z, true);
        }

        /// <summary>
        /// The host's y-up coordinates are converted to world coordinates before the camera is
        /// placed.
        /// </summary>
        public void SetCameraPosition(Double x, Double yUpwards, Double z) {
            RunAccessingDC(() => {
                    // These are in a right-handed system which X is along the bottom of the screen, Z is to the left/back of the screen and Y is vertical from floor to ceiling of your presentation.
                    WideVector3 pos = base.FlippedSolarToWorld(x, yUpwards, z);

                    base.SetCameraWorldPos(pos, false);
                }, true);
        }

        public void SetCameraPosition(Double x, Double yUpwards, Double z, bool avoidOrthoClipping) {
            RunAccessingDC(() => {
                    // These are in a right-handed system which X is along the bottom of the screen, Z is to the left/back of the screen and Y is vertical from floor to ceiling of your presentation.
                    WideVector3 pos = base.FlippedSolarToWorld(x, yUpwards, z);

                    base.SetCameraWorldPos(pos, avoidOrthoClipping);
                }, true);
        }

        /// <summary>
        /// Shows a message, then reads the double values into a three-element array and narrows
        /// each to float.
        /// </summary>
        public void GetCameraPosition(out float x, out float yUpwards, out float z) {
            MessageBox.Show("Please pass doubles to GetCameraPosition()");
            double[] arr = new Double[3];
            GetCameraPosition(out arr[0], out arr[1], out arr[2]);
            x = (float)arr[0];
            yUpwards = (float)arr[1];
            z = (float)arr[2];
        }

        /// <summary>
        /// The inverse of SetCameraPosition: the world position is converted back to the host's
        /// y-up coordinates.
        /// </summary>
        public void GetCameraPosition(out Double x, out Double yUpwards, out Double z) {
            WideVector3 pos = base.GetCameraWorldPos();
            base.WorldToFlippedSolar(ref pos, out x, out yUpwards, out z);
        }

        /// <summary>
        /// Only facings 0 to 5 are accepted; any other value sets every output to zero and returns
        /// without asking the drawing context.
        /// </summary>
        public void GetCameraCubePlacement(Facing facing, out Double x, out Double yUpwards, out Double z, out float roll, out float pitch, out float yaw, out float orthoZoom) {
            int ifacing = (int)facing;
            if(ifacing<0 || ifacing>=6) {
                x = yUpwards = z =roll = pitch= yaw = orthoZoom = 0.0f;
                return;
            }

            Vector3 wpos = new Vector3();
            Vector3 rpy = new Vector3();
            float zm = 0.0f;
            // The context returns roll, pitch and yaw packed as Z, X and Y of one vector, in
            // radians; they are converted to degrees below.
            base.DDC.dc.GetCameraCubePlacement(ifacing, ref wpos, ref rpy, ref zm);
            base.WorldToFlippedSolar(ref wpos, out x, out yUpwards, out z);
            roll = AngleExtensions.RadiansToDegrees(rpy.Z);
            pitch = AngleExtensions.RadiansToDegrees(rpy.X);
            yaw = AngleExtensions.RadiansToDegrees(rpy.Y);
            orthoZoom = zm;
        }

        

        /// <summary>
        /// Shows a message, then widens the values to double and calls the double overload.
        /// </summary>
        public void RotateCameraToLookAt(float x, float yUpwards, float z) {
            MessageBox.Show("Please pass doubles to RotateCameraToLookAt()");
            RotateCameraToLookAt((double)x, (double)yUpwards, (double)z);
        }

        /// <summary>
        /// The point is converted without the flag that the other conversions leave at its default,
        /// and narrowed to a single-precision vector for the base call.
        /// </summary>
        public void RotateCameraToLookAt(Double x, Double yUpwards, Double z) {
            RunAccessingDC(() => {
                    // Mirrored on the X-axis
                    Vector3 world = base.FlippedSolarToWorld(x, yUpwards, z, false).Narrow;
                    base.RotateCameraToLookAt(world);
                }, true);
        }

        public void SetCameraAngles(float rollDegrees, float pitchDegrees, float yawDegrees) {
            RunAccessingDC(() => {
                    base.SetCameraAngles(rollDegrees, pitchDegrees, yawDegrees);
                }, true);
        }

        public void GetCameraAngles(out float rollDegrees, out float pitchDegrees, out float yawDegrees) {
            base.GetCameraAngles(out rollDegrees, out pitchDegrees, out yawDegrees);
        }

        /// <summary>
        /// GetZoom and SetZoom use the same factor, so they round-trip: SetZoom(2) stores 55.74 as
        /// the ortho zoom and GetZoom divides it back to 2.
        /// </summary>
        public float GetZoom() {
            return base.GetOrthoZoom() / 27.87f;
        }

        public void SetZoom(float scale) {
            base.SetOrthoZoom(scale * 27.87f);
        }

        public void DebugCamera() {
            base.DebugCamera();
        }

        /// <summary>
        /// Only the scale is applied; the centre arguments take no part in the call.
        /// </summary>
        public void SetZoomDetails(float centreX, float centreY, float scale) {
            RunAccessingDC(() => {
                    SetZoom(scale);
                }, true);
        }

        /// <summary>
        /// The centre is reported as 0.5, 0.5 whatever was passed to SetZoomDetails; the scale
        /// comes from GetZoom.
        /// </summary>
        public void GetZoomDetails(out float centreX, out float centreY, out float scale) {
            centreX = 0.5f;
            centreY = 0.5f;
            scale = GetZoom();
        }

        /// <summary>
        /// An empty Guid returns without turning the camera; otherwise the camera turns towards the
        /// product's centre in world space.
        /// </summary>
        public void RotateCameraToLookAt(Guid guid) {
            RunAccessingDC(() => {
                    if(guid.Equals(Guid.Empty))
                        return;
                    base.RotateCameraToLookAt(base.GetCentreWorld(ref guid));
                }, true);
        }

        /// <summary>
        /// Calls the full overload and discards the suggested position and zoom.
        /// </summary>
        public int GetSceneVisibilityFrom(
            Double x, Double yUpwards, Double z, float rollDegrees, float pitchDegrees, float yawDegrees, bool perspective, float orthoZoom) {
                WideVector3 tmp1=new WideVector3();
                float z1;
                return GetSceneVisibilityFrom(x, yUpwards, z, rollDegrees, pitchDegrees, yawDegrees, perspective, orthoZoom, out tmp1.X, out tmp1.Y, out tmp1.Z, out z1);
        }

        /// <summary>
        /// Out parameters cannot be captured by a lambda, so the base results go into locals and
        /// are copied out after RunAccessingDC returns; the double zoom suggestion is narrowed to
        /// float.
        /// </summary>
        public int GetSceneVisibilityFrom(
            Double x, Double yUpwards, Double z, float rollDegrees, float pitchDegrees, float yawDegrees, bool perspective, float orthoZoom,
            out Double suggestedX, out Double suggestedYUpwards, out Double suggestedZ, out float suggestedOrthoZoom) {
                int result=0;

                Double _suggestedX=0, _suggestedYUpwards=0, _suggestedZ=0;
                float _suggestedOrthoZoom=0;

                RunAccessingDC(() => {
                        Double _sOZ;
                        result = base.GetSceneVisibilityFrom(x, yUpwards, z, rollDegrees, pitchDegrees, yawDegrees, perspective, orthoZoom, out _suggestedX, out _suggestedYUpwards, out _suggestedZ, out _sOZ);
                        _suggestedOrthoZoom = (float) _sOZ;
                    }, true);

                suggestedX = _suggestedX;
                suggestedYUpwards = _suggestedYUpwards;
                suggestedZ = _suggestedZ;
                suggestedOrthoZoom = _suggestedOrthoZoom;
                return result;
        }

        public void ZoomInside(Guid guid) {
            base.ZoomInside(ref guid);
        }

        public void InvertOrbitControls(bool invertX, bool invertY) {
            base.InvertOrbitControls(invertX, invertY);
        }

        public void InvertPerspectiveSlideMouse(bool invertX, bool invertY) {
            base.InvertPerspectiveSlideMouse(invertX, invertY);
        }

        public void SetRotationSpeed(float speed) {
            base.SetRotationSpeed(speed);
        }

        /// <summary>
        /// The base method takes mode before button, so the arguments are passed in that order.
        /// </summary>
        public void SetMouseButtonMode(bool perspective, string button, string mode) {
            base.SetMouseButtonMode(perspective, mode, button);
        }

        public void SetMouseButtonMode(bool perspective, string button, string mode, string modifier) {
            base.SetMouseButtonMode(perspective, mode, button, modifier);
        }

        /// <summary>
        /// The behaviour is matched in lower case, so "Zoom" and "zoom" are the same; null or any
        /// other word returns without changing either setting.
        /// </summary>
        public void SetMouseWheelMode(bool perspective, string behaviour) {
            bool raiseLower;
            switch(behaviour?.ToLower()) {
                default: return;
                case "zoom":
                    raiseLower = false;
                    break;
                case "elevate":
                    raiseLower = true;
                    break;
            }
            // Perspective and orthographic views keep separate wheel settings, and only the one
            // named is changed.
            if(perspective) {
                base.WheelRaiseLowerPerspective = raiseLower;
            } else {
                base.WheelRaiseLowerOrtho = raiseLower;
            }
        }

        public void RotateCameraToLookAt(string encodedGuid) {
            Guid guid = MiviVan.IfcNode.DecodeIfcGuid(encodedGuid);
            RotateCameraToLookAt(guid);
        }

        public void ZoomInside(string encodedGuid) {
            Guid guid = MiviVan.IfcNode.DecodeIfcGuid(encodedGuid);
            base.ZoomInside(ref guid);
        }

        #region ShowMenu
        public event ShowMenuEventHandler ShowMenu;
        public delegate void ShowMenuEventHandler(object sender, EmbeddableViewerControl.ShowMenuEventArgs e);

        /// <summary>
        /// Derives from the base arguments so COM hosts see a type defined on this control.
        /// </summary>
        public class ShowMenuEventArgs : Apex.Plan.View.ShowMenuEventArgs {
        }

        /// <summary>
        /// Forwards the base view's menu request to the ShowMenu event and then to the named
        /// callback, each seeing the same argument object.
        /// </summary>
        private void InitializeShowMenuEvent() {
            if(showMenuEventAdded) 
                return;

            ((Apex.Plan.View)this).ShowMenu += delegate (object sender, Apex.Plan.View.ShowMenuEventArgs e) {
                    // The base arguments are copied into the derived type field by field, since
                    // the base object cannot be passed as the derived one.
                    var es = new EmbeddableViewerControl.ShowMenuEventArgs() {
                        X = e.X, Y = e.Y, Suppress = e.Suppress, ID = e.ID, IsProductID = e.IsProductID, IsClippingPlaneID = e.IsClippingPlaneID
                    };
                        
                    if(ShowMenu!=null)
                        ShowMenu(sender, es);

                    if(showMenuCallback!=null)
                        showMenuCallback.Invoke(new object[] { es });

                    // Copying Suppress back lets either the event handler or the callback stop the
                    // base view's menu from opening.
                    e.Suppress = es.Suppress;
                };

            showMenuEventAdded = true;
        }
        bool showMenuEventAdded;

        public void EnableMenu(bool enable) {
            base.EnableMenu(enable);
        }

        Callback showMenuCallback;
        /// <summary>
        /// An empty or null function name clears the callback, so SetShowMenuCallback(null, null)
        /// stops callbacks.
        /// </summary>
        public void SetShowMenuCallback(object callbackOwner, string callbackFnName) {
            if(string.IsNullOrEmpty(callbackFnName)) {
                showMenuCallback = null;
            } else {
                showMenuCallback = new Callback(callbackOwner, callbackFnName);
            }
        }

        public void AlterShowMenuEventHandling(object methodOwner, string methodname, bool add) {
            AlterEventHandling("ShowMenu", methodOwner, methodname, add);
        }

        //AlterEventHandling handles passing on to the View full object as EmbeddableViewerControl.ShowMenuEventArgs instead of just the EventArgs (which are extended)
        private void AlterEventHandling(string eventName, object methodOwner, string methodname, bool add) {
            System.Reflection.EventInfo myEvent = this.GetType().GetEvent(eventName);
            // The method is searched among instance members, public or not; a name that matches
            // overloaded methods makes GetMethod throw.
            System.Reflection.MethodInfo myDelegate = methodOwner.GetType().GetMethod(methodname, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
            // CreateDelegate throws when the method's signature does not fit the event's handler
            // type; removing works because a new delegate for the same target and method compares
            // equal to the one added.
            Delegate goodDelegate = Delegate.CreateDelegate(myEvent.EventHandlerType, methodOwner, myDelegate);
            if (add) {
                myEvent.AddEventHandler(this, goodDelegate);
            } else {
                myEvent.RemoveEventHandler(this, goodDelegate);
            }
        }

        #endregion ShowMenu

        #region Splitting

        /// <summary>
        /// Most splitting calls refuse while an interactive split is in progress, returning false
        /// or null without touching the model.
        /// </summary>
        public bool ClearSplits() {
            if(base.FindInteractiveSplit() != null)
                return false;
            return base.ClearSplits();
        }

        public bool LoadSplits() {
            if(base.FindInteractiveSplit() != null)
                return false;
            return base.LoadSplits();
        }

        public bool ClearSplitsForModel(Guid cloudProjectID) {
            if(base.FindInteractiveSplit() != null)
                return false;
            return base.ClearSplitsForModel(cloudProjectID);
        }

        /// <summary>
        /// The out flag is given false when an interactive split blocks the call; otherwise the
        /// base sets it.
        /// </summary>
        public bool LoadSplitsForModel(Guid cloudProjectID, out bool resaveRecommended) {
            if(base.FindInteractiveSplit() != null) {
                resaveRecommended = false;
                return false;
            }
            return base.LoadCloudSplitsForModel(cloudProjectID, out resaveRecommended);
        }

        public bool SaveSplitsForModel(Guid cloudProjectID) {
            if(base.FindInteractiveSplit() != null)
                return false;
            return base.SaveSplitsForModel(cloudProjectID);
        }

        public bool SaveSplits() {
            try {
                if(base.FindInteractiveSplit() != null) 
                    return false;
                return base.SaveSplits();
            } catch(Exception e) {
                throw (e);
            }
        }

        /// <summary>
        /// Writes a header of version 60 followed by the sentinel, then the splits for the given
        /// model.
        /// </summary>
        public void SaveSplitsToStream(Stream stream, Guid cloudProjectID) {
            Archive a = new Archive(stream, true, null);
            a.Version = 60;
            a.Serialize(ref a.Version);
            UInt32 sentinel = versionSentinel;
            a.Serialize(ref sentinel);
            base.SerializeSplits(a, cloudProjectID);
        }

        const uint versionSentinel=0xfedcba98;
        /// <summary>
        /// Reads the header written by SaveSplitsToStream; streams without it are read from their
        /// start with version 0.
        /// </summary>
        public bool LoadSplitsFromStream(Stream stream, Guid cloudProjectID) {       
            Archive a = new Archive(stream, false, null);

            // The starting position is kept so the reader can rewind if the header turns out to be
            // missing.
            long posn = stream.Position;

            a.Serialize(ref a.Version); 
            UInt32 sentinel = 0;
            a.Serialize(ref sentinel);

            // A sentinel that does not match means the first bytes were not a header; the stream
            // is rewound and version 0 tells SerializeSplits the version field is not real.
            if(sentinel != versionSentinel) {
                a.SeekFromStart(posn);
                a.Version = 0; // Mark that version number is bogus
            }

            return base.SerializeSplits(a, cloudProjectID);
        }

        public Guid[] GetProductSplits(Guid product) {
            // ReentrancyTest runs before the lookup, as it does in UndoSplitProduct and
            // FreehandSplitNonInteractive.
            base.ReentrancyTest();
            return base.GetProductSplits(ref product);
        }

        public Guid GetParentOfSplitProduct(Guid split) {
            return base.GetParentOfSplitProduct(ref split);
        }

        /// <summary>
        /// Returns null both as the result and as the marker array when the project ID names no
        /// loaded model; each marker pairs with the Guid at the same index.
        /// </summary>
        public Guid[] GetSplitAndMergedProducts(out bool[] split_or_merge, string projectID) {
            var root = base.Plan.CombinedQuickLoads.FindProductRootFromString(projectID);
            if(root == null) {
                split_or_merge = null;
                return null;
            }
            List<Guid> results;
            List<Boolean> markers;
            base.GetSplitAndMergedProducts(root, out results, out markers);
            split_or_merge = markers.ToArray();
            return results.ToArray();
        }

        public Guid[] GetSplitAndMergedProducts(out bool[] split_or_merge) {
            List<Guid> results;
            List<Boolean> markers;
            base.GetSplitAndMergedProducts(out results, out markers);
            split_or_merge = markers.ToArray();
            return results.ToArray();
        }

        public Guid[] GetMergedProductGuids(Guid merged_product, string projectID) {
            var root = base.Plan.CombinedQuickLoads.FindProductRootFromString(projectID);
            if(root == null)
                return null;
            return base.GetMergedProductGuids(root, ref merged_product);
        }
        public Guid[] GetMergedProductGuids(Guid merged_product) {
            return base.GetMergedProductGuids(ref merged_product);
        }

        public Guid[] GetSplitProductGuids(Guid split_product, string projectID) {
            var root = base.Plan.CombinedQuickLoads.FindProductRootFromString(projectID);
            if(root == null)
                return null;
            return base.GetSplitProductGuids(root, ref split_product);
        }

        public Guid[] GetSplitProductGuids(Guid split_product) {
            return base.GetSplitProductGuids(ref split_product);
        }

        /// <summary>
        /// Maps 0, 1 and 2 to the unit X, Y and Z vectors; any other number gives the zero vector,
        /// which the rotation helpers reject.
        /// </summary>
        private Vector3 AxisNo(int axisNo) {
            var axis = new Vector3();
            switch(axisNo) {
                case 0:
                    axis.X = 1;
                    break;
                case 1:
                    axis.Y = 1;
                    break;
                case 2:
                    axis.Z = 1;
                    break;
                default:
                    break;
            }
            return axis;
        }

        /// <summary>
        /// Builds a rotation whose X and Z axes follow the two directions given in the host's axes;
        /// false means one direction had zero length.
        /// </summary>
        private static bool RotationMatrixXZ(float split0X, float split0Y, float split0Z, float split1X, float split1Y, float split1Z, out Matrix44 rotationUserWorld) {
            rotationUserWorld = (Matrix44)Matrix.Identity;
            
            // Mirror Y axis for user internals
            Vector3 X = new Vector3(split0X, -split0Y, split0Z);
            Vector3 Z = new Vector3(split1X, -split1Y, split1Z);
            // A zero-length direction cannot be normalized, so the matrix is left as identity and
            // false is returned.
            if(X.LengthSquared == 0 || Z.LengthSquared == 0)
                return false;

            // X and Z will not be normalized on the flipped user axes
            X = X.Normalized;
            Z = Z.Normalized;
            rotationUserWorld.XDirection = X;
            rotationUserWorld.ZDirection = Z;

            // The two directions may not be perpendicular; RenormalizeFromXZ rebuilds an
            // orthonormal rotation from them, with the Y axis derived from X and Z.
            rotationUserWorld = (Matrix44)Matrix.RenormalizeFromXZ((Matrix)rotationUserWorld);
            return true;
        }

        /// <summary>
        /// Same as RotationMatrixXZ but the second direction sets the Y axis, and RenormalizeFromXY
        /// derives Z.
        /// </summary>
        private static bool RotationMatrixXY(float split0X, float split0Y, float split0Z, float split1X, float split1Y, float split1Z, out Matrix44 rotationUserWorld) {
            rotationUserWorld = (Matrix44)Matrix.Identity;
            
            // Mirror Y axis for user internals
            Vector3 X = new Vector3(split0X, -split0Y, split0Z);
            Vector3 Y = new Vector3(split1X, -split1Y, split1Z);
            if(X.LengthSquared == 0 || Y.LengthSquared == 0)
                return false;

            // X and Y will not be normalized on the flipped user axes
            X = X.Normalized;
            Y = Y.Normalized;
            rotationUserWorld.XDirection = X;
            rotationUserWorld.YDirection = Y;

            rotationUserWorld = (Matrix44)Matrix.RenormalizeFromXY((Matrix)rotationUserWorld);
            return true;
        }

        /// <summary>
        /// Cuts a product along a closed line given as x, y pairs in the plane of two of the
        /// product's axes, numbered 0, 1 and 2 for X, Y and Z.
        /// </summary>
        public Guid[] SplitProductLocal(Guid product, Double[] cutCoordinates, int split1Axis, int split2Axis) {
            Guid[] ret=null;
            RunAccessingDC(() => {
                    ret = doSplit();
                }, true);
            // The work is a local function so that its early returns leave only doSplit, while the
            // result is passed out through ret.
            return ret;
            Guid[] doSplit() {
				    if(base.FindInteractiveSplit() != null) 
                    return null;
            
                // 0, 1, 2 = X, Y, Z

                 if( split1Axis < 0 || split1Axis > 2 || split2Axis < 0 || split2Axis > 2 || split1Axis == split2Axis)
                    return null;

                Vector3 split0 = AxisNo(split1Axis);
                Vector3 split1 = AxisNo(split2Axis);

                MiviVan.IfcStub stub=null;

                // In the Solid and FocusTransparent CSG modes the product must be found, and its
                // axes are turned into world directions; in other modes the unit axes are used as
                // given.
                if(CSGTransparencyChoice == CSGTransparencies.Solid || CSGTransparencyChoice == CSGTransparencies.FocusTransparent) {
                    stub = base.Plan.CombinedQuickLoads.GuidToProduct(in product, MiviVan.Meshness.Yes) as MiviVan.IfcStub;
                    if(stub == null)
                        return null;
                }

                Guid[] result = null;
                if(stub!=null) {
                    // ApplyToVector with false turns the local axis into a world direction,
                    // leaving out the translation.
                    Apex.Vector3 splitWorld0 = (Apex.Vector3)stub.ObjectToWorldTransform.ApplyToVector(split0, false);
                    Apex.Vector3 splitWorld1 = (Apex.Vector3)stub.ObjectToWorldTransform.ApplyToVector(split1, false);
                
                    // The Y components are negated here and negated again in RotationMatrixXY, so
                    // the world directions reach the matrix with their Y as computed.
                    result = SplitProductInternal(product, cutCoordinates, splitWorld0.X, -splitWorld0.Y, splitWorld0.Z, splitWorld1.X, -splitWorld1.Y, splitWorld1.Z);
                } else {
                    result = SplitProductInternal(product, cutCoordinates, split0.X, split0.Y, split0.Z, split1.X, split1.Y, split1.Z);
                }

                return result;
            }
        }

        /// <summary>
        /// Splits the product along the closed cut line whose points (x, y pairs) lie in the plane
        /// of the two split directions, as a freehand split does.
        /// </summary>
        private Guid[] SplitProductInternal(Guid product, Double[] cutCoordinates, float split0X, float split0Y, float split0Z, float split1X, float split1Y, float split1Z) {
            // Builds the cut plane's rotation from the two directions; a zero-length direction
            // returns null before any cut points are read.
            if(!EmbeddableViewerControl.RotationMatrixXY(split0X, split0Y, split0Z, split1X, split1Y, split1Z, out Matrix44 rotationUserWorld))
                return null;
            var cuts = new List<WideVector2>();
            // Coordinates are taken in pairs, so {0, 0, 1, 0, 1, 1} gives three points; an odd
            // last value has no partner and is skipped.
            for(int i = 0; i + 1 < cutCoordinates.Length; i += 2)
                cuts.Add(new WideVector2(cutCoordinates[i], cutCoordinates[i + 1]));
            return base.FreehandSplitProduct(product, cuts, rotationUserWorld, false, true);
        }

        /// <summary>
        /// Turns part counts into split fractions, then hands them to the fraction overload that
        /// takes axis numbers.
        /// </summary>
        public Guid[] SplitProduct(Guid product, int split1Parts, int split2Parts, int split1Axis, int split2Axis) {
            
			if(base.FindInteractiveSplit() != null) 
                return null;

            float[] cuts1 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts);
            float[] cuts2 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split2Parts);

            return SplitProduct(product, cuts1, cuts2, split1Axis, split2Axis);
        }

        public Guid[] SplitProduct(Guid product, Single[] cuts1, Single[] cuts2, int split1Axis, int split2Axis) {
            Guid[] ret=null;
            RunAccessingDC(() => {
                    ret = doSplit();
                }, true);
            return ret;
            Guid[] doSplit() {
				    if(base.FindInteractiveSplit() != null) 
                    return null;

                // 0, 1, 2 = X, Y, Z
                if( split1Axis < 0 || split1Axis > 2 || split2Axis < 0 || split2Axis > 2 || split1Axis == split2Axis)
                    return null;

                Vector3 split0 = AxisNo(split1Axis);
                Vector3 split1 = AxisNo(split2Axis);
            
                return SplitProduct(product, cuts1, cuts2, split0.X, split0.Y, split0.Z, split1.X, split1.Y, split1.Z);
            }
        }

        /// <summary>
        /// Splits the product into a grid whose two cut directions are given as vectors in the
        /// host's axes; at least one of the two fraction lists must keep a value after sanitising.
        /// </summary>
        public Guid[] SplitProduct(Guid product, Single[] cuts1, Single[] cuts2, float split1X, float split1Y, float split1Z, float split2X, float split2Y, float split2Z) {
            Guid[] ret=null;
            RunAccessingDC(() => {
                    ret = doSplit();
                }, true);
            return ret;
            Guid[] doSplit() {
				 
                if(base.FindInteractiveSplit() != null) 
                    return null;

                // There has to be at least one split, otherwise why call the method?
                if (Apex.BIM.ProductSplitDefinitionGrid.SanitizeFractions(cuts1).Length < 1 && Apex.BIM.ProductSplitDefinitionGrid.SanitizeFractions(cuts2).Length < 1)
                    return null;

			Matrix44 orientation;
                // The first direction becomes the grid's X axis and the second its Z axis; a
                // zero-length direction returns null.
                if(!EmbeddableViewerControl.RotationMatrixXZ(split1X, split1Y, split1Z, split2X, split2Y, split2Z, out orientation))
					return null;
            
				return this.SplitProductIntoGrid(product, cuts1, cuts2, orientation, false, false, true);
            }
        }

        /// <summary>
        /// Unlike the axis-numbered overload above, part counts without axes go to
        /// SplitProductLocal, which cuts in the product's own frame.
        /// </summary>
        public Guid[] SplitProduct(Guid product, int split1Parts, int split2Parts) {
            
            if(base.FindInteractiveSplit() != null) 
                return null;

            float[] cuts1 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts);
            float[] cuts2 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split2Parts);

            return SplitProductLocal(product, cuts1, cuts2);
        }

        public Guid[] SplitProductLocal(Guid product, Single[] cuts1, Single[] cuts2) {
            Guid[] ret=null;
            RunAccessingDC(() => {
                    ret = doSplit();
                }, true);
            return ret;
            Guid[] doSplit() {
				    if(base.FindInteractiveSplit() != null) 
                    return null;

                // SplitStub handles the product's local frame itself, so no orientation is built
                // here.
                return SplitStub(product, cuts1, cuts2, true, false);
            }
        }

        public Guid[] SplitProductLocal(Guid product, int split1Parts, int split2Parts, int split1Axis, int split2Axis) {

            if(base.FindInteractiveSplit() != null) 
                return null;

            float[] cuts1 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts);
            float[] cuts2 = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split2Parts);

            return SplitProductLocal(product, cuts1, cuts2, split1Axis, split2Axis);
        }

        /// <summary>
        /// Like the axis-numbered SplitProduct, but the axes are the product's own, so the product
        /// must be found as a meshed stub before the orientation can be built.
        /// </summary>
        public Guid[] SplitProductLocal(Guid product, float[] split1Fractions, float[] split2Fractions, int split1Axis, int split2Axis) {
            Guid[] res=null;
            RunAccessingDC(() => {
                    res = doSplit();
                }, true);
            return res;
            Guid[] doSplit() {
				    if(base.FindInteractiveSplit() != null) 
                    return null;

                // 0, 1, 2 = X, Y, Z

                 if( split1Axis < 0 || split1Axis > 2 || split2Axis < 0 || split2Axis > 2 || split1Axis == split2Axis)
                    return null;

                // There has to be at least one split, otherwise why call the method?
                if(Apex.BIM.ProductSplitDefinitionGrid.SanitizeFractions(split1Fractions).Length < 1 && Apex.BIM.ProductSplitDefinitionGrid.SanitizeFractions(split2Fractions).Length < 1)
                    return null;

                MiviVan.IfcStub stub = base.Plan.CombinedQuickLoads.GuidToProduct(ref product, MiviVan.Meshness.Yes) as MiviVan.IfcStub;
                if(stub == null)
                    return null;
                Vector3 split0 = AxisNo(split1Axis);
                Vector3 split1 = AxisNo(split2Axis);

                Matrix44 orientation;
                if(!EmbeddableViewerControl.RotationMatrixXZ(split0.X, split0.Y, split0.Z, split1.X, split1.Y, split1.Z, out orientation))
                    return null;

                // The axis rotation is followed by a 90 degree turn about X and then by the
                // product's object-to-world transform, which carries the grid from the product's
                // frame into the world.
                orientation = (Matrix44)((Matrix)orientation * Matrix.IdRotateX(90.0f.DegreesToRadians()) * (Matrix)stub.ObjectToWorldTransform);
                    
                return base.SplitProductIntoGrid(product, split1Fractions, split2Fractions, orientation, true, false, true);
            }
        }

        /// <summary>
        /// Cuts the product with other products; eOffset chooses where the cut sits, and values
        /// above Post are refused.
        /// </summary>
        public Guid[] SplitProductWithProducts(Guid product, Guid[] splitterProducts, byte eOffset) {
            Guid[] res=null;
            RunAccessingDC(() => {
                    res = doIt();
                }, true);
            return res;
            Guid[] doIt() {
                if(base.FindInteractiveSplit() != null) 
                    return null;

                if(eOffset > (int)Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Post)
                    return null;

                // Middle is the default, so any accepted value other than Pre or Post cuts in the
                // middle.
                Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment eOffsetCopy = Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Middle;
                if(eOffset == (int)Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Pre)
                    eOffsetCopy = Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Pre;
                if(eOffset == (int)Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Post)
                    eOffsetCopy = Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment.Post;

                var productToSplit = base.Plan.CombinedQuickLoads.GuidToProduct(ref product, MiviVan.Meshness.Yes) as MiviVan.IfcStub;
                if(productToSplit==null)
                    return null;

                // The splitter IDs are resolved to meshed products before the base split runs.
                var splitters = splitterProducts.GuidsToMeshyProducts(this);

                return SplitProductWithProducts(productToSplit, splitters, eOffsetCopy, false);
            }
        }

        /// <summary>
        /// The result and the unified product are set inside the callback; when an interactive
        /// split blocks the call, false and Guid.Empty are returned.
        /// </summary>
        public bool UndoSplitProduct(Guid subProduct, out Guid unifiedProduct) {
            base.ReentrancyTest();
            Guid _unifiedProduct = Guid.Empty;
            bool ret = false;
            RunAccessingDC(() => {
				    if(base.FindInteractiveSplit() != null) {
                    _unifiedProduct=Guid.Empty;
                    ret = false;
                    return;
                }
                
                ret = base.UndoSplitProduct(subProduct, out _unifiedProduct);
                }, true);
            unifiedProduct = _unifiedProduct;
            return ret;
        }

        public bool CanMergeProducts(Guid[] mergeGuids) {
            if(FindInteractiveSplit() != null) 
                return false;

            return base.CanMergeProducts(mergeGuids);
        }

        // Returns: the merged product -- only one right now because the subproducts you pass in are meant to be the ones that you want to merge into one product -- unlike Splitting.
        // If you pass in some subproducts and some merged products, the subproducts and overlying merged products will all be merged into one product.
        public bool MergeSplitProducts(Guid[] subProducts, out Guid mergedProduct) {
            // Locals carry the results out of RunAccessingDC, since the out parameter cannot be
            // captured.
            Guid _mergedProduct=Guid.Empty;
            bool ret=false;

            RunAccessingDC(() => {
                    if(base.FindInteractiveSplit() != null) {
                        _mergedProduct=Guid.Empty;
                        ret = false;
                        return;
                    }

                    // A null result from the base merge means nothing was merged, and Guid.Empty
                    // with false is returned.
                    var mergeRet = base.MergeProducts(subProducts, false);

                    if(mergeRet==null) {
                        _mergedProduct=Guid.Empty;
                        ret = false;
                    } else {
                        _mergedProduct = mergeRet.Value;
                        ret=true;
                    }
                }, true);

            mergedProduct = _mergedProduct;
            return ret;
        }

		// This is a way to reverse a split
		public Guid[] UnmergeProduct(Guid mergedProduct) {
            // Returns null while an interactive split is in progress; a product that cannot be
            // found or unmerged comes back as a one-element array holding its own ID.
            Guid[] ret=null;

            RunAccessingDC(() => {
                if(base.FindInteractiveSplit() != null) {
                    ret=null;
                    return;
                }

                var stub = base.Plan.CombinedQuickLoads.GuidToProduct(ref mergedProduct, MiviVan.Meshness.Yes) as MiviVan.IfcStub;
                if(stub==null) {
                    ret=new Guid[] { mergedProduct };
                    return;
                }

                Guid[] splits;
                if(!stub.SplitDefinitions.Unmerge(stub, out splits)) {
                    ret=new Guid[] { mergedProduct };
                    return;
                }

                ret = splits;
            }, true);

            return ret;
        }
        
        /// <summary>
        /// The product is resolved as a meshed stub and handed to the base to start an interactive
        /// split.
        /// </summary>
        public void ManualSplit(Guid product) {
            RunAccessingDC(() => {
                    var stub = base.Plan.CombinedQuickLoads.GuidToProduct(ref product, MiviVan.Meshness.Yes) as MiviVan.IfcStub;
                    base.ManualSplit(stub);
                }, true);
        }

        /// <summary>
        /// ApplyManualSplit and ApplyInteractiveSplit make the same base call and return the Guids
        /// it produces.
        /// </summary>
        public Guid[] ApplyManualSplit() {
            Guid[] ret=null;
            RunAccessingDC(() => {
                    ret = base.ApplyInteractiveSplit();
                }, true);
            return ret;
        }

        public void CancelManualSplit() {
            RunAccessingDC(() => {
                    base.CancelInteractiveSplit();
                }, true);
        }

        public void SetManualSplitFractions(float[] split1Fractions, float[] split2Fractions) {
            base.SetManualSplitFractions(split1Fractions, split2Fractions);
        }

        /// <summary>
        /// Part counts become default fractions; if either comes back null, the current manual
        /// split fractions are left as they were.
        /// </summary>
        public void SetManualSplitParts(int split1Parts, int split2Parts) {
            var split1Fractions = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts);
            var split2Fractions = Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split2Parts);
            if(split1Fractions == null || split2Fractions == null) {
                return;
            }
            base.SetManualSplitFractions(split1Fractions, split2Fractions);
        }

        /// <summary>
        /// Splits the products along the given cut points straight away, with extend passed through
        /// to the base.
        /// </summary>
        public void FreehandSplitNonInteractive(Guid[] productGuids, WideVector2 [] cutPoints, bool extend) {
            base.ReentrancyTest();

            RunAccessingDC(() => {
                    base.FreehandSplitNonInteractive(productGuids, cutPoints, extend);
                }, true);
            
        }

        public void FreehandSplit(Guid[] productGuids) {
            RunAccessingDC(() => {
                    base.FreehandSplit(productGuids);
                }, true);
        }

        public void FreehandSetCompletion(bool extend) {
            base.FreeHandExtendLines = extend;
        }

        /// <summary>
        /// Only a freehand interactive split can be aligned; any other split, or none, makes this a
        /// no-op.
        /// </summary>
        public void AlignFreehandSplitWithCamera() {
            RunAccessingDC(() => {
                    Apex.BIM.ProductSplitDefinitionFreehand split = base.FindInteractiveSplit() as Apex.BIM.ProductSplitDefinitionFreehand;
                    if(split == null)
                        return;
                    split.AlignWithCamera(this);
                }, true);
        }

        public event EventHandler EndSurfacePick;
        /// <summary>
        /// Starts aligning the freehand split with a surface the user picks, and raises
        /// EndSurfacePick once the pick arrives.
        /// </summary>
        public void AlignFreehandSplitWithSurface(bool unroll) {
            EventHandler done = null;
            // The handler removes itself after the first pick, so each call raises EndSurfacePick
            // at most once; it is declared as null first so the lambda can refer to itself.
            done = (sender, args) => {
                if(EndSurfacePick!=null)
                    EndSurfacePick(sender, args);
                base.SurfacePicked -= done;
            };
            // The handler is attached before the alignment starts, so a pick made during the call
            // is not missed.
            base.SurfacePicked += done;
            RunAccessingDC(() => {
                    base.AlignFreehandSplitWithSurface(unroll);
                }, true);
        }

		public Guid[] ApplyInteractiveSplit() {
			Guid[] ret=null;
			RunAccessingDC(() => {
					ret = base.ApplyInteractiveSplit();
				}, true);
			return ret;
		}

        public void CancelInteractiveSplit() {
            RunAccessingDC(() => {
                    base.CancelInteractiveSplit();
                }, true);
        }

        /// <summary>
        /// The result is set inside the callback and returned after RunAccessingDC finishes.
        /// </summary>
        public bool PartitionFreehandSplitResults(Guid[] freehandSplitProducts) {
            bool ok = false;
            RunAccessingDC(() => {
                    ok = base.PartitionFreehandSplitResults(freehandSplitProducts);
                }, true);
            return ok;
        }
		#endregion
		
        #region Video
        
        /// <summary>
        /// Builds the drawing context's list of video compressors and returns the count it reports;
        /// the indexes used by the calls below refer to this list.
        /// </summary>
        public int CreateCompressorList() {
            int ret=0;
            RunAccessingDC(() => {
                    ret = base.DDC.dc.CreateCompressorList();
                }, true);
            return ret;
        }

        public void ShowCompressorConfigurationDialog(IntPtr parentWindow) {
            RunAccessingDC(() => {
                    base.DDC.dc.ShowCompressorConfigurationDialog(parentWindow);
                }, true);
        }

        // Pass in an index and use the return value plus the ordering that's implied to configure your index into
        //  any compressors you obtain.
        public bool GetCompressorInfo(int index, out string name, out int caps, out int keyFrameRate, out int PFramesPerKey, out double quality, out bool hasDialog) {
            // Locals start with neutral values and take the results inside the callback, since out
            // parameters cannot be captured by the lambda.
            bool ret=false;
            string _name="";
            int _caps=0;
            int _keyFrameRate=0;
            int _PFramesPerKey=0;
            double _quality=0.0;
            bool _hasDialog=false;
            RunAccessingDC(() => {
                    ret = base.DDC.dc.GetCompressorInfo(index, out _name, out _caps, out _keyFrameRate, out _PFramesPerKey, out _quality, out _hasDialog);
                }, true);
            name = _name;
            caps = _caps;
            keyFrameRate = _keyFrameRate;
            PFramesPerKey = _PFramesPerKey;
            quality = _quality;
            hasDialog = _hasDialog;
            return ret;
        }

        /// <summary>
        /// Returns null when GetCompressorInfo fails for the index.
        /// </summary>
        public string GetCompressorName(int index) {
            string name;
            int caps;
            int keyFrameRate;
            int PFramesPerKey;
            double quality;
            bool hasDialog;
            if(GetCompressorInfo(index, out name, out caps, out keyFrameRate, out PFramesPerKey, out quality, out hasDialog)) {
                return name;
            }
            return null;
        }

        // This will raise an exception if called twice, better to call DeleteCompressorList() to free stuff first.
        public bool UseCompressor(int index, int nKeyFrameRate, int nPFramesPerKey, double nQuality) {
            // Before the compressor is chosen, its name decides whether registry values under the
            // current user are set for the two codec families matched by name.
            bool ret = false;
            RunAccessingDC(() => {
                    string name = GetCompressorName(index);
                    if(name != null) {
                        // The name is compared in lower case, so any capitalisation of the codec
                        // name matches.
                        if(name.ToLower().Contains("xvid")) {
                            Registry.SetValue("HKEY_CURRENT_USER\\Software\\GNU\\XviD", "display_status", 0);
                        }
                        if(name.ToLower().Contains("x264")) {
                            Registry.SetValue("HKEY_CURRENT_USER\\Software\\GNU\\x264", "zerolatency", 1);
                            Registry.SetValue("HKEY_CURRENT_USER\\Software\\GNU\\x264vfw64", "zerolatency", 1);
                        }
                    }
                    ret = base.DDC.dc.UseCompressor(index, nKeyFrameRate, nPFramesPerKey, nQuality);
                }, true);
            return ret;
        }

        public void DeleteCompressorList() {
            RunAccessingDC(() => {
                    base.DDC.dc.DeleteCompressorList();
                }, true);
        }

        /// <summary>
        /// Starts a video file; call BeginFrame, then AddModelToFrame, DrawControl or CueStill, and
        /// EndFrame for each frame, and finish with EndVideo.
        /// </summary>
        public int BeginVideo(string sFileName, int width, int height, int millisecondsPerFrame) {
            int ret=0;
            RunAccessingDC(() => {
                    // The list of viewers drawn into frames is created afresh for each video, and
                    // AddModelToFrame and EndVideo both rely on it.
                    this.modelsUsed = new List<EmbeddableViewerControl>();

                    // Odd sizes are raised by one to the next even number, so a width of 641
                    // becomes 642.
                    if((width&1) == 1)
                        ++width;
                    if((height&1) == 1)
                        ++height;

                    ret = base.DDC.dc.BeginVideo(sFileName, width, height, millisecondsPerFrame);
                }, true);
            return ret;
        }

        public IntPtr BeginFrame() {
            IntPtr ret=IntPtr.Zero;
            RunAccessingDC(() => {
                    ret = base.DDC.dc.BeginFrame();
                }, true);
            return ret;
        }

        /// <summary>
        /// Only EmbeddableViewerControl sinks are drawn; any other sink returns without effect.
        /// </summary>
        public void AddModelToFrame(IDCSink viewer, int nLeft, int nTop, int nWidth, int nHeight) {
            EmbeddableViewerControl evc = viewer as EmbeddableViewerControl;
            if(evc == null)
                return;

            // The viewer's window handle is read before entering RunAccessingDC, then passed to
            // the context with a zero final handle.
            IntPtr viewerHandle = evc.Handle;
            RunAccessingDC(() => {
                    // Each viewer is added once, however many frames it is drawn into, so EndVideo
                    // restores each only once.
                    if(!modelsUsed.Contains(viewer))
                        modelsUsed.Add(evc);
                    base.DDC.dc.AddModelToFrame(this, viewer, viewerHandle, nLeft, nTop, nWidth, nHeight, IntPtr.Zero);
                }, true);
        }

        List<EmbeddableViewerControl> modelsUsed;

        public void DrawControl(IntPtr hdc, IntPtr hWndControl, int left, int top) {
            RunAccessingDC(() => {
                    base.DDC.dc.DrawControl(hdc, hWndControl, left, top);
                }, true);
        }

        public void CueStill(string sFileName) {
            RunAccessingDC(() => {
                    base.DDC.dc.CueStill(sFileName);
                }, true);
        }

        public void EndFrame() {
            RunAccessingDC(() => {
                    base.DDC.dc.EndFrame();
                }, true);
        }

        /// <summary>
        /// Restores each viewer drawn into the video to its own client size and requests a repaint
        /// before the context finishes the file; modelsUsed must have been set up by BeginVideo.
        /// </summary>
        public void EndVideo() {
            foreach(var c in this.modelsUsed) {
                var this_evc = c as EmbeddableViewerControl;
                this_evc.ChangeSizeTo(this_evc.ClientSize, false);
                this_evc.RequestRepaint();
            }

            RunAccessingDC(() => {
                    base.DDC.dc.EndVideo();
                }, true);
        }

        #endregion

        #region Quantities
        
        /// <summary>
        /// Resets the statistics options with both flags false, so no quantities are generated.
        /// </summary>
        public void GenerateNoQuantities() {
            StatsOptions.Reset(false, false);
        }

        public void GenerateAllQuantities(bool individuate) {
            StatsOptions.Reset(true, individuate);
        }

        /// <summary>
        /// Starts from all quantities individuated by product type, then turns off annotation
        /// geometry, the quantities of three product types, and large aggregate statistics.
        /// </summary>
        public void GenerateRecommendedQuantities() {
            GenerateAllQuantities(true);
            StatsOptions.EnableGeometryForProductType("annotation", false);
            foreach(string ignore in new string[] { "reinforcingbar", "reinforcingmesh", "space" }) {
                EnablePerProductTypeQuantities(ignore, false, false, false);
            }
            StatsOptions.GenerateLargeAggregateStats = false;
        }

        public bool EnablePerProductTypeQuantities(string productTypeOrNull, bool gross, bool net, bool boundingBoxes) {
            return StatsOptions.EnablePerProductTypeQuantities(productTypeOrNull, gross, net, boundingBoxes);
        }

        public bool EnableGeometryForProductType(string productType, bool enable) {
            return StatsOptions.EnableGeometryForProductType(productType, enable);
        }

        // The way that quantities bootstrap is by accessing timings. The first access triggers creation of separate timed
        //  areas if individuation is set.
        // Calling methods that don't correspond with the options being set deselects this bootstrapping behaviour 
        //  for the duration of the time you don't.
        public void GetQuantityTimingNames(out string[] names) {
            StatsOptions.GetStatsAreaNames(out names);
        }

        public void GetQuantityTimingsSummary(out Int64[] msecs) {
            StatsOptions.GetSummaryTimings(out msecs);
        }

        // Will return false if productType not not known or was not individuated -- i.e. per-product-type quantities are not enabled.
        public bool GetQuantityTimings(string productTypeOrNull, out Int64[] msecs) {
            return StatsOptions.GetIndividuatedTimings(productTypeOrNull, out msecs);
        }

        public void GetPossibleProductTypes(out string[] names) {
            names = TypeExtensions.AllShortProductTypeNames();
        }

        public void EnableStatsGeneration() {
            GenerateAllQuantities(false);
        }

        /// <summary>
        /// Clears every quantity option first, then turns on only the kinds requested; gross, net
        /// and bounding-box flags go to the default options instance.
        /// </summary>
        public void EnableQuantityCalculations(bool grossQuantities, bool netQuantities, bool boundingBoxQuantities, bool largeAggregateQuantities) {
            GenerateNoQuantities();
            StatsOptions StatsOptsControl = Apex.StatsOptions.DefaultOptions;
            StatsOptsControl.GenerateGrossStats = grossQuantities;
            StatsOptsControl.GenerateNetStats = netQuantities;
            StatsOptsControl.GenerateBoundingBoxStats = boundingBoxQuantities;
            StatsOptions.GenerateLargeAggregateStats = largeAggregateQuantities;
        }

        /// <summary>
        /// True only when the product is found both as a meshed and as a non-meshed stub; with no
        /// combined loads both checks give false.
        /// </summary>
        public bool AggregateAndNonAggregate(Guid productID) {
            return 
                (Plan.CombinedQuickLoads?.GuidToProduct(ref productID, MiviVan.Meshness.Yes) is MiviVan.IfcStub)
                && (Plan.CombinedQuickLoads?.GuidToProduct(ref productID, MiviVan.Meshness.No) is MiviVan.IfcStub);
        }

        /// <summary>
        /// Finds the product and fills in any quantities it is still missing before returning it;
        /// null means no such product.
        /// </summary>
        protected MiviVan.IfcStub FindQuantities(Guid productID, bool? forceMeshy = null) {
            var product = FindProductForQuantities(productID, forceMeshy);
            if(product == null)
                return null;
            
            var renderContext = new RenderContext(this.DDC, this);
            product.FindMissingQuantities(renderContext, product.StatsID);
            return product;
        }

        /// <summary>
        /// forceMeshy true asks for the meshed product, false for the non-meshed one, and null
        /// tries meshed first and falls back to non-meshed.
        /// </summary>
        private MiviVan.IfcStub FindProductForQuantities(Guid productID, bool? forceMeshy = null) {
            MiviVan.IfcStub product;
            if(forceMeshy.HasValue) {
                var meshy = forceMeshy.Value ? MiviVan.Meshness.Yes : MiviVan.Meshness.No;
                product = Plan.CombinedQuickLoads?.GuidToProduct(ref productID, meshy) as MiviVan.IfcStub;
            } else {
                // Meshy causes them to show if showing meshed version, but not if only showing portal versions, which is what we want -- otherwise get aggregate name
                //   quantities upon selecting
                product = Plan.CombinedQuickLoads?.GuidToProduct(ref productID, MiviVan.Meshness.Yes) as MiviVan.IfcStub
                    ?? Plan.CombinedQuickLoads?.GuidToProduct(ref productID, MiviVan.Meshness.No) as MiviVan.IfcStub;
            }
            return product;
        }

        /// <summary>
        /// Both volumes start at zero, which is what the caller gets back when the product is not
        /// found.
        /// </summary>
        public void GetVolumes(Guid productID, out float grossVolumeM3, out float netVolumeM3) {
            grossVolumeM3 = 0.0f;
            netVolumeM3 = 0.0f;
            var product = FindQuantities(productID);
            if(product == null)
                return;
            
            grossVolumeM3 = product.Stats.GrossVolume;
            netVolumeM3 = product.Stats.NetVolume;
        }

        /// <summary>
        /// The larger of the horizontal and forward net areas is returned, so a slab with 20 m2
        /// across and 0.5 m2 forward reports 20.
        /// </summary>
        public float GetArea(Guid productID) {
            var product = FindQuantities(productID);
            if(product == null)
                return 0.0f;
            return Math.Max(product.Stats.HorizontalNetArea, product.Stats.ForwardNetArea);
        }

        /// <summary>
        /// Zero is returned when the product is not found.
        /// </summary>
        public int CountQuantities(Guid productID) {
            var product = FindQuantities(productID);
            return product?.Stats.CountQuantities(product.ProductsRoot, this) ?? 0;
        }

        public int GetQuantities(Guid productID, out string[] names, out float[] values, out int[] dimensions, out bool[] inherited) {
            return GetQuantities(productID, null, out names, out values, out dimensions, out inherited);
        }

        public float GetQuantity(Guid productID, string name) {
            var product = FindQuantities(productID);
            return product?.Stats.GetQuantity(name, product.ProductsRoot, this) ?? 0.0f;
        }

        public int GetQuantities(Guid productID, bool aggregate, out string[] names, out float[] values, out int[] dimensions, out bool[] inherited) {
            return GetQuantities(productID, (bool?)aggregate, out names, out values, out dimensions, out inherited);
        }

        /// <summary>
        /// aggregate true asks for the non-meshed product and false for the meshed one; without a
        /// value the meshed-first lookup is used.
        /// </summary>
        private int GetQuantities(Guid productID, bool? aggregate, out string[] names, out float[] values, out int[] dimensions, out bool[] inherited) {
            var product = FindQuantities(productID, aggregate.HasValue ? !aggregate : (bool?)null);
            if(product == null) {
                names = null;
                values = null;
                dimensions = null;
                inherited = null;
                return 0;
            }
            // The model's simulated model-to-world matrix is passed when the product root is a
            // quick-load model; otherwise the identity matrix is used.
            return product.Stats.GetQuantities(out names, out values, out dimensions, out inherited, product.ProductsRoot, this, (product.ProductsRoot as MiviVan.IfcQuickLoad)?.SimulatedModelToWorld ?? WideMatrix43.Identity);
        }

        #endregion

        #region Actions

        public event EventHandler SelectionPlacementChanged;

        /// <summary>
        /// Creates an action with a new Guid whose start and end both equal the product's current
        /// placement; when the product is not found, actionID is Guid.Empty and nothing is added.
        /// </summary>
        public void CreateAction(Guid siteObjectID, out Guid actionID) {
            var stub = base.GuidToPreferablyAggregateProduct(ref siteObjectID);
            if(stub == null) {
                actionID = Guid.Empty;
                return;
            }
            var currentHomePos = stub.ObjectToWorldTransform.Wide;
            var list = base.AnimationManager.appliedactions;
            var act = new AppliedAction() {
                Identity = Guid.NewGuid(),
                Type =  AppliedAction.ActionType.MoveFlatOnInclinedPath,
                Name = "New Action",
                SiteObjectID = siteObjectID,
                StartO2W = currentHomePos,
                EndO2W = currentHomePos
            };
            actionID = act.Identity;
            list.Add(act);
        }

        /// <summary>
        /// Adds an action with the caller's ID and matrices without checking whether that ID is
        /// already in the list.
        /// </summary>
        public void LoadAction(in Guid actionID, Guid siteObjectID, string name, WideMatrix43 startPosSolar, WideMatrix43 endPosSolar) {
            var list = base.AnimationManager.appliedactions;
            var act = new AppliedAction() {
                Identity = actionID,
                Type =  AppliedAction.ActionType.MoveFlatOnInclinedPath,
                Name = name,
                SiteObjectID = siteObjectID,
                StartO2W = startPosSolar,
                EndO2W = endPosSolar
            };
            list.Add(act);
        }

        /// <summary>
        /// Rebuilds an object-to-world matrix from three Guids; in the compressed opaque form the
        /// translation is held in solar coordinates and is moved into world coordinates through the
        /// product's cluster.
        /// </summary>
        private WideMatrix43 O2WFromPlacementGuids(Guid[] guids, MiviVan.IfcStub stub) {
            WideMatrix43 o2w;
            if(WideMatrix43.IsOpaqueCompressed(guids)) {
                var ww = new WideMatrix43(guids);
                o2w = new WideMatrix43() {
                    XDirection = ww.XDirection,
                    YDirection = ww.YDirection,
                    ZDirection = ww.ZDirection,
                    Translation = stub.ProductsRoot.Cluster.SolarToWorld(ww.Translation)
                };
            } else {
                o2w = new WideMatrix43(guids);
            }
            return o2w;
        }

        /// <summary>
        /// Unlike the matrix overload, this one updates an existing action with the same ID in
        /// place and only adds when none exists; a product that cannot be found leaves the list
        /// unchanged.
        /// </summary>
        public void LoadAction(in Guid actionID, Guid siteObjectID, string name, 
            Guid asID, Guid bsID, Guid csID, Guid aeID, Guid beID, Guid ceID)
        {
            var stub = base.GuidToPreferablyAggregateProduct(ref siteObjectID);
            if(stub == null) {
                return;
            }
          
            var startGuids = new Guid [] { asID, bsID, csID };
            var endGuids = new Guid [] { aeID, beID, ceID };

            var i1 = O2WFromPlacementGuids(startGuids, stub);
            var i2 = O2WFromPlacementGuids(endGuids, stub);   
           
            var list = base.AnimationManager.appliedactions;
            
            // we want to see if we already have an action with the same Id, so we want to get a lookup, 
            // but if we don't we need to create a new one
            bool createNew = false;
            
            var act = list.GetAt(actionID);
            if (act == null)
            {
                act = new AppliedAction();
                createNew = true;
            }
            
            // set the relevant properties
            act.Identity = actionID;
            act.Type =  AppliedAction.ActionType.MoveFlatOnInclinedPath;
            act.Name = name;
            act.SiteObjectID = siteObjectID;
            act.StartO2W = i1;
            act.EndO2W = i2;
            
            // only create if the act is new
            if (createNew)
            {
                list.Add(act);
            }
        }

        /// <summary>
        /// Removes the action with this ID from the animation manager's list.
        /// </summary>
        public void DeleteAction(Guid actionID) {
            base.AnimationManager.appliedactions.Remove(actionID);
        }

        public void DeleteAllActions() {
            base.AnimationManager.appliedactions.Clear();
        }

        /// <summary>
        /// bSetStart chooses whether the product's current placement replaces the action's start or
        /// its end.
        /// </summary>
        public void ActionUseCurrentPosition(Guid actionID, bool bSetStart = true)
        {
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            Guid productID = act.SiteObjectID;   
            
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
			if(stub == null) {
			  return;
			}
			var currentHomePos = stub.ObjectToWorldTransform.Wide;
			
			if(bSetStart)
			{
			    act.StartO2W = currentHomePos;    			    
            }
            else
            {
                act.EndO2W = currentHomePos;    
            }
            
        }
        
        /// <summary>
        /// Each placement matrix is returned as three Guids in opaque form, start first then end,
        /// in the same order LoadAction accepts them.
        /// </summary>
        public bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name, 
            out Guid asID, out Guid bsID, out Guid csID, out Guid aeID, out Guid beID, out Guid ceID)
        {
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            siteObjectID = act.SiteObjectID;
            name = act.Name;
            
            var startPosGuids =  act.StartO2W.GetOpaque(true);
            var endPosGuids = act.EndO2W.GetOpaque(true);
            asID = startPosGuids[0];
            bsID = startPosGuids[1];
            csID = startPosGuids[2];
            aeID = endPosGuids[0];
            beID = endPosGuids[1];
            ceID = endPosGuids[2];
            
            return true;
        }

        /// <summary>
        /// Returns the stored start and end matrices as they are.
        /// </summary>
        public bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name, out WideMatrix43 stPos, out WideMatrix43 endPos)
        {
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            siteObjectID = act.SiteObjectID;
            name = act.Name;
            stPos = act.StartO2W;
            endPos =  act.EndO2W;
            
            
            return true;
        }

        /// <summary>
        /// Fills three parallel arrays from the action list, so the same index gives one action's
        /// ID, product and name.
        /// </summary>
        public void GetAppliedActions(out Guid[] actionIDs, out Guid[] productIDs, out string[] names) {
            var acs = base.AnimationManager.appliedactions.GetAppliedActions();
            List<Guid> actIDs = new List<Guid>();
            List<Guid> prodIDs = new List<Guid>();
            List<String> nms = new List<String>();

            foreach(var ac in acs)
            {
                actIDs.Add(ac.Identity);
                prodIDs.Add(ac.SiteObjectID);
                nms.Add(ac.Name);
            }
            actionIDs = actIDs.ToArray();
            productIDs = prodIDs.ToArray();
            names = nms.ToArray();
        }
        
        /// <summary>
        /// Only actions found for this product are listed, as parallel ID and name arrays.
        /// </summary>
        public void GetAppliedActionsForObject(in Guid productID, out Guid[] actionIDs, out string[] names) {
            var acs = base.AnimationManager.appliedactions.GetAtForModel(productID);
            List<Guid> actIDs = new List<Guid>();
            List<String> nms = new List<String>();

            foreach(var ac in acs)
            {
                actIDs.Add(ac.Identity);
                nms.Add(ac.Name);
            }
            actionIDs = actIDs.ToArray();
            names = nms.ToArray();
        }

        /// <summary>
        /// Animates one action in place from start to end while showing the wait cursor, then
        /// restores the previous cursor; the product is left at the end placement.
        /// </summary>
        public void PreviewAction(Guid actionID) {
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            if(act == null)
                return;

            const int SLEEPTIME = 40;
            //step through from 0 to 1 at intervals and update the positon

            System.Windows.Forms.Cursor cur = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            // Twenty-one steps from fraction 0 to 1 in steps of 0.05, each lasting at least 40 ms,
            // so a preview takes at least 840 ms.
            for(int step=0; step<101;step+=5) {
                var nowtime = DateTime.UtcNow;
                float fraction = step/100.0f;
                WideMatrix43 placement = act.GetPositionMatrixAtFraction(fraction);
                SetSiteObjectToWorld(act.SiteObjectID, placement);
                base.Invalidate();

                // Pumping messages before and after the wait lets the invalidated view repaint
                // while this loop holds the UI thread.
                System.Windows.Forms.Application.DoEvents();

                // The time already spent on the step is subtracted, so a step that took 15 ms
                // waits another 25 ms; a step over 40 ms does not wait.
                var eta = DateTime.UtcNow-nowtime;
                var sleeptime = SLEEPTIME - (int) eta.TotalMilliseconds;
                if(sleeptime > 0) {
                    System.Threading.Tasks.Task.Delay(sleeptime).Wait();
                }

                System.Windows.Forms.Application.DoEvents();
            }

            System.Windows.Forms.Cursor.Current = cur;
        }
       
        /// <summary>
        /// Plays several actions together, one step at a time, so their products move in step.
        /// </summary>
        public void PreviewActionMultiSync(Guid[] actionIDs) {
            var axs = base.AnimationManager.appliedactions;

            if(actionIDs == null || actionIDs.Length<1)
                return;

            const int SLEEPTIME = 40;

            System.Guid actionID;
            System.Collections.ArrayList siteObjectIDList = new System.Collections.ArrayList();
            System.Collections.ArrayList actionIDList = new System.Collections.ArrayList();
            {
                AppliedAction act = null;
                // Only the first action for each product is kept, so two actions moving the same
                // product do not fight over its placement.
                for(int i=0; i<actionIDs.Length; i++) {
                    actionID = actionIDs[i];
                    act = axs.GetAt(actionID);
                    if(act != null 
                        && siteObjectIDList.Contains(act.SiteObjectID)==false) {
                        actionIDList.Add(act.Identity);
                        siteObjectIDList.Add(act.SiteObjectID);
                    }
                }
            }

            System.Windows.Forms.Cursor cur = System.Windows.Forms.Cursor.Current;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            //step thru from 0 to 100% at intervals and update the positions
            for(int step=0; step<101;step+=5) {
                var nowtime = DateTime.UtcNow;
                float fraction = step/100.0f;
                AppliedAction act = null;
                // Actions are looked up again on every step, and an action removed meanwhile is
                // skipped.
                for(int i=0; i<actionIDList.Count; i++) {
                    actionID = (System.Guid)actionIDList[i];
                    act = axs.GetAt(actionID);
                    if(act != null) {
                        var placement = act.GetPositionMatrixAtFraction(fraction);
                        SetSiteObjectToWorld(act.SiteObjectID, placement);
                        base.Invalidate();                   
                    }
                }

                System.Windows.Forms.Application.DoEvents();

                var eta = DateTime.UtcNow-nowtime;
                var sleeptime = SLEEPTIME - (int) eta.TotalMilliseconds;
                if(sleeptime > 0) {
                    System.Threading.Tasks.Task.Delay(sleeptime).Wait();
                }

                System.Windows.Forms.Application.DoEvents();

                System.Windows.Forms.Cursor.Current = cur;
            }
        }
        #endregion Actions

        /// <summary>
        /// An unknown action ID is ignored.
        /// </summary>
        public void RenameAction(Guid actionID, string name){
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            if(act!=null)
            {
                act.Name = name;
            }
        }

        /// <summary>
        /// bToStart true puts the product at the action's start placement, false at its end; the
        /// view is invalidated and messages are pumped so the change shows at once.
        /// </summary>
        public void GoToStartAction(Guid actionID, bool bToStart){
        
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            if(act!=null) {
                WideMatrix43 wMat;
                if(bToStart) {
                    wMat = act.StartO2W;
                } else {
                    wMat = act.EndO2W;
                }
                
                SetSiteObjectToWorld(act.SiteObjectID, wMat);   
                
                base.Invalidate();
                Application.DoEvents();        
            }                 
        }
        
        /// <summary>
        /// Moves the first product in guids to the action's placement at fractionComplete; nothing
        /// happens when the action or the product cannot be found.
        /// </summary>
        public void MoveProduct(Guid[] guids, float fractionComplete, Guid actionID) {
            var productID = guids[0];
            int multiplier = Convert.ToInt32(fractionComplete*100d);
            if(multiplier < 0) multiplier = 0;
            if(multiplier > 100) multiplier = 100;
            var act = base.AnimationManager.appliedactions.GetAt(actionID);

            if (act == null)
                return;
            
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                return;
            }

            // apply the action

            var startPosSolar = stub.ObjectToWorldTransform.Wide;
            
            var placement = Apex.WideMatrix43.Identity;
            // A SetHomeToCurrent action returns without moving anything, and a
            // MoveFlatOnInclinedPath action takes its placement at the given fraction.
            switch(act.Type) {
                case Apex.AppliedAction.ActionType.SetHomeToCurrent: return;
                case Apex.AppliedAction.ActionType.MoveFlatOnInclinedPath:
                    placement = act.GetPositionMatrixAtFraction(fractionComplete);
                    break;
            }
                       
            SetSiteObjectToWorld(productID, placement);                                        
        }
        
         /// <summary>
         /// Copies the axes and translation into a new wide matrix, narrows it to single precision
         /// and hands it to the product.
         /// </summary>
         public void SetSiteObjectToWorld(Guid productID, Apex.WideMatrix43 objToSolar) {            
             var stub = base.GuidToPreferablyAggregateProduct(ref productID);
             if(stub == null) {
                 return;
             }
             
             var wMat = new Apex.WideMatrix43() {
                   XDirection = objToSolar.XDirection,
                   YDirection = objToSolar.YDirection,
                   ZDirection = objToSolar.ZDirection,
                   Translation = objToSolar.Translation
             };
             
            Matrix44 narrow = wMat.Narrow;
            stub.SetO2WAndO2MViaAPI(ref narrow);                 
        }

        /// <summary>
        /// Stores the product's current placement as the action's start.
        /// </summary>
        public void ActionSetCurrent(Guid actionID) {
            var act = base.AnimationManager.appliedactions.GetAt(actionID);
            Guid productID = act.SiteObjectID;
            
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                actionID = Guid.Empty;
                return;
            }
            var currentPos = stub.ObjectToWorldTransform.Wide;

            //store the  current pos in the startPos
            act.StartO2W = currentPos;
        }

        /// <summary>
        /// The inverse of SetProductPlacement: the placement's translation is taken from world to
        /// solar coordinates and the matrix is packed into three Guids; false and three empty Guids
        /// mean no product.
        /// </summary>
        public bool GetProductPlacement(Guid productID, out Guid a, out Guid b, out Guid c) {
            
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                a = b = c = Guid.Empty;
                return false;
            }
            
            WideMatrix43 curr = stub.ObjectToWorldTransform.Wide;
            curr.Translation = stub.ProductsRoot.Cluster.WorldToSolar(ref curr.Translation);
            var parts = curr.GetOpaque(true);
            a = parts[0]; 
            b = parts[1]; 
            c = parts[2];
            return true;
        }

        /// <summary>
        /// Unpacks the three Guids through O2WFromPlacementGuids and applies the result to the
        /// product.
        /// </summary>
        public void SetProductPlacement(Guid productID, Guid a, Guid b, Guid c) {
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if (stub == null)
                return;
            var guids = new Guid[]{ a, b, c };
            WideMatrix43 o2w = O2WFromPlacementGuids(guids,stub);
            Matrix44 narrow = o2w.Narrow;
            stub.SetO2WAndO2MViaAPI(ref narrow);
        }

        /// <summary>
        /// No scaling from the base gives a factor of 1 on each axis and false.
        /// </summary>
        public bool GetProductScaling(Guid productID, out float xWorld, out float yWorld, out float zWorld) {
            var ret = base.GetProductScaling(ref productID);
            if(!ret.HasValue) {
                xWorld = yWorld = zWorld = 1.0f;
                return false;
            }
            xWorld = ret.Value.X;
            yWorld = ret.Value.Y;
            zWorld = ret.Value.Z;
            return true;
        }

        public void SetProductScaling(Guid productID, float xWorld, float yWorld, float zWorld) {
            var scaling = new Vector3(xWorld, yWorld, zWorld);
            base.SetProductScaling(ref productID, ref scaling);
        }

        /// <summary>
        /// An ID with no product found is ignored; otherwise the product is placed automatically.
        /// </summary>
        public void AutoPlaceProduct(Guid productID) {
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                return;
            }
            base.AutoPlaceProduct(stub, true);
        }

        public void AutoPlaceModel(string modelID) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if(model == null) {
                return;
            }
            base.AutoPlaceModel(model);
        }


        #region Cursor Management

        public event EventHandler CursorModeChanged;
        #endregion Cursor Management

        #region Clipping Planes

        /// <summary>
        /// Shared signature for every clipping-plane event; id names the plane concerned.
        /// </summary>
        public delegate void ClippingPlaneEventHandler(object sender, Guid id);

        public event ClippingPlaneEventHandler ClippingPlaneAdded;

        public event ClippingPlaneEventHandler ClippingPlaneDeleted;

        public event ClippingPlaneEventHandler ClippingPlaneHidden;

        public event ClippingPlaneEventHandler ClippingPlaneShown;

        public event ClippingPlaneEventHandler ClippingPlaneChanged;

        public event ClippingPlaneEventHandler ClippingPlaneSelected;

        public event ClippingPlaneEventHandler ClippingPlaneManipulationEnded;

        public void ShowClippingPlaneButtons(bool show) {
            base.ShowClippingPlaneButtons(show);
        }

        /// <summary>
        /// ZValueAligned shares 0 with Horizontal, and CameraAlignedVertical is 5, following
        /// YValueAligned at 4.
        /// </summary>
        public enum PlaneType {
            Horizontal, ObjectAlignedVertical, ObjectAligned, XValueAligned, YValueAligned,
            ZValueAligned = Horizontal,
            CameraAlignedVertical = 5
        }

        /// <summary>
        /// Converts by number, so each value must have the same number in Apex.Plan.PlaneType;
        /// ZValueAligned arrives as 0, the same as Horizontal.
        /// </summary>
        Apex.Plan.PlaneType ConvertPlaneType(PlaneType type) {
            return (Apex.Plan.PlaneType) Enum.ToObject(typeof(Apex.Plan.PlaneType), (int)type);
        }

        /// <summary>
        /// Returns false when every clipping plane is in use; otherwise the next click defines a
        /// plane of the chosen style.
        /// </summary>
        public bool CreateClippingPlaneFromClick(PlaneType style) {
            if(base.AllClipPlanesUsed)
                return false;

            base.ChooseClipPlaneNext(ConvertPlaneType(style));
           
            return true;
        }

        public void CancelCursorMode() {
            base.CancelCursorAction();
        }

        public Apex.CursorMode GetCurrentCursorMode() {
            return base.GetCurrentCursorMode();
        }

        /// <summary>
        /// The four plane coefficients, colour and manipulator flag go to the base unchanged.
        /// </summary>
        public bool DefineClippingPlane(System.Guid id, double a, double b, double c, double d, uint colour, bool visibleManipulator) {
            return base.DefineClippingPlane(id, a, b, c, d, colour, visibleManipulator);
        }  

        public void DeleteClippingPlane(System.Guid id) {
            base.DeleteClipPlane(id);
        }

        public bool ActivateClippingPlane(System.Guid id, bool activate) {
            return base.ActivateClipPlane(id, activate);
        }
 
        public int GetClippingPlanes(out System.Guid[] planeIDs, bool activeOnly) {
            return base.GetClippingPlanes(out planeIDs, activeOnly);
        }

        public bool GetClippingPlaneInfo(System.Guid id, out double a, out double b, out double c, out double d, out uint colour, out bool manipulatorVisible, out bool active, out bool hasCap) {
            return base.GetClippingPlaneInfo(id, out a, out b, out c, out d, out colour, out manipulatorVisible, out active, out hasCap);
        }

        public void SetClippingPlaneInfo(System.Guid id, uint colour, bool visibleManipulator) {
            base.SetClippingPlaneInfo(ref id, colour, visibleManipulator);
        }

        public void GenerateClippingPlaneCap(Guid id) {
            base.GenerateClippingPlaneCap(ref id);
        }

        public void RemoveClippingPlaneCap(Guid id) {
            base.RemoveClippingPlaneCap(ref id);
        }

        public void InvertClippingPlane(Guid id) {
            base.InvertClippingPlane(id);
        }

        public void EnableClippingPlanes(bool planeEditingUI, bool colourClippedProductEdges) {
            base.EnableClippingPlanes(planeEditingUI, colourClippedProductEdges);
        }

        public void SuppressClippingPlaneCapForModel(string modelID) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if(model == null)
                return;
            base.SuppressClippingPlaneCapForModel(model);
        }

        /// <summary>
        /// The three editing starts differ only in which camera freedom, slant, turn or push, they
        /// pass to StartEditingClippingPlane.
        /// </summary>
        public bool StartSlantingClippingPlane(Guid id) {
            return base.StartEditingClippingPlane(Apex.AlignCameraDOF.PlaneSlant, id);
        }

        public bool StartTurningClippingPlane(Guid id) {
            return base.StartEditingClippingPlane(Apex.AlignCameraDOF.PlaneTurn, id);
        }

        public bool StartPullingClippingPlane(Guid id) {
            return base.StartEditingClippingPlane(Apex.AlignCameraDOF.PlanePush, id);
        }
        #endregion

        #region Open Inventor Trial

        public void SetOIT(bool set) {
            base.SetOIT(set);
        }

        public void SetFocusDotSize(float radiusMultiplier) {
            base.FocusDotUserScaling = radiusMultiplier;
        }

        public bool EnoughDirectXComponentsInstalled() {
            return Apex.Plan.View.EnoughComponentsInstalled();
        }
        #endregion

        #region Images
        public bool SaveImage(string fileName) {
            return base.SaveImage(fileName);
        }

        public bool SaveImage(string fileName, int pixelsWidth, int pixelsHigh) {
            return base.SaveImage(fileName, pixelsWidth, pixelsHigh);
        }

        public System.Drawing.Image GetImage() {
            return base.GetImage();
        }

        public System.Drawing.Image GetImage(int pixelsWide, int pixelsHigh) {
            return base.GetImage(pixelsWide, pixelsHigh, 1);
        }

        public System.Drawing.Image GetImage(int pixelsWide, int pixelsHigh, double scale) {
            return base.GetImage(pixelsWide, pixelsHigh, scale);
        }
        #endregion

        #region Rendering Quality
        public float GetAmbientShadowQuality() {
            return base.GetAmbientShadowQuality();
        }

        public void SetAmbientShadowQuality(float quality) {
            base.SetAmbientShadowQuality(quality);
        }

        public int GetMultiSamplingQuality() {
            return base.GetMultiSamplingQuality();
        }

        public void SetMultiSamplingQuality(int quality) {
            base.SetMultiSamplingQuality(quality);
        }

        // Byte to avoid weirdness with int possibility of negatives
        public void SetRefreshRate(byte framesPerSecond) {
            base.SetRefreshRate(framesPerSecond);
        }
        #endregion

        #region Models
        public void ClearModels() {
            base.ClearModels();
        }

        // Keep for backwards compatability
        public void ClearModel() {
            ClearModels();
        }


        /// <summary>
        /// Returns false when no quick-load model has this ID; otherwise the offset and angle are
        /// handed to the model with the plan.
        /// </summary>
        public bool SetModelAlignment(string modelID, double x, double y, double z, double angleDegrees) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if(model == null) {
                return false;
            }

            var offset = new WideVector3(x, y, z);
            model.SetAlignmentAdjustment(base.Plan, offset, angleDegrees);
            return true;
        }

        /// <summary>
        /// All outputs are zero when the model is not found; otherwise the model's adjustment tuple
        /// is unpacked into them.
        /// </summary>
        public bool GetModelAlignment(string modelID, out double x, out double y, out double z, out double angleDegrees) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if (model == null) {
                x = y = z = angleDegrees = 0.0;
                return false;
            }
            (WideVector3 pos, double angle) = model.GetAlignmentAdjustment(base.Plan);
            angleDegrees = angle;
            x = pos.X;
            y = pos.Y;
            z = pos.Z;

            return true;
        }
        
        public void RemoveModelSeparations() {
            base.Plan.OverlayClusters();
        }
        
        /// <summary>
        /// Returns Guid.Empty when the model is missing or no project product is found.
        /// </summary>
        public System.Guid GetModelRootProduct(string modelID) {
            return GetModelRootProduct(base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad)?.GlobalId ?? Guid.Empty;
        }

        /// <summary>
        /// Walks down the tree while each level has exactly one IfcStub child and returns the first
        /// one that represents the project; a level with none or several stops the walk with null.
        /// </summary>
        static MiviVan.IfcStub GetModelRootProduct(MiviVan.IfcQuickLoad model) {
            if(model == null)
                return null;
            Node next = model;
            for( ; ; ) {
                var nodes = next.Nodes.OfType<MiviVan.IfcStub>().ToArray();
                if(nodes.Length != 1)
                    break;
                if(nodes[0].RepresentsProject)
                    return nodes[0];
                next = nodes[0];
            }
            return null;
        }

        /// <summary>
        /// Builds a copy of the model under the new ID, adds it to the plan, rebuilds and repaints
        /// it, then lists the product IDs the two models share.
        /// </summary>
        public bool DuplicateModel(string originalModelID, string newModelID, out System.Guid[] ambiguousProductIDs) {
            var originalModel = base.Plan.CombinedQuickLoads.FindProductRootFromString(originalModelID) as MiviVan.IfcQuickLoad;
            if(originalModel == null) {
                ambiguousProductIDs = null;
                return false;
            }

            var newModel = new MiviVan.IfcQuickLoad(originalModel, newModelID, base.Plan);
            base.Plan.AddRenderRoot(newModel);
            newModel.CauseRebuild();
            base.RequestRepaint();

            var ret = new List<Guid>();
            originalModel.AddAmbiguities(newModel, null, ret);
            ambiguousProductIDs = ret.ToArray();
            return true;
        }

        public bool DuplicateProduct(Guid originalProductID, Guid newProductID) {
            return this.DuplicateProductInModel(originalProductID, newProductID, null);
        }

        /// <summary>
        /// Copies a product and its children under a new ID, into its own model when no destination
        /// is named, and attaches the copy below the destination's project product, or the model
        /// itself when there is none.
        /// </summary>
        public bool DuplicateProductInModel(Guid originalProductID, Guid newProductID, string destinationModelID) {
            if(originalProductID == newProductID)
                return false;

            var originalProduct = base.Plan.CombinedQuickLoads.Locate(ref originalProductID, MiviVan.Meshness.DontCare) as MiviVan.IfcQuickLoad;
            if(originalProduct==null)
                return false;

            MiviVan.IfcQuickLoad destinationProduct=null;
            if(String.IsNullOrEmpty(destinationModelID)) {
                destinationProduct = originalProduct;
            }
            else {
                destinationProduct = base.Plan.CombinedQuickLoads.FindProductRootFromString(destinationModelID) as MiviVan.IfcQuickLoad;
                if(destinationProduct == null)
                    return false;
            }

            var originalIfcStub = originalProduct.GuidToProducts(originalProductID, MiviVan.Meshness.DontCare).Cast<MiviVan.IfcStub>().SummaryProducts().FirstOrDefault();
            if(originalIfcStub==null)
                return false;

            DisplayList destinationDisplayList = null;
            // Only a copy into another model pipes into that model's solid display list; within
            // one model null is passed.
            if(destinationProduct != originalProduct)
                destinationDisplayList = destinationProduct.SolidDisplayList.PipeInto;

            var newIfcStub = new MiviVan.IfcStub(ref newProductID);
            destinationProduct.CopyProductRecursive(Plan, originalIfcStub, newIfcStub, destinationDisplayList, true);

            // The copy is linked both ways: added to the root's nodes and given the root as
            // parent.
            Node destinationRoot = (Node)GetModelRootProduct(destinationProduct) ?? destinationProduct;
            destinationRoot.AddNodes(new MiviVan.IfcStub[] { newIfcStub });
            newIfcStub.Parent = destinationRoot;

            originalProduct.CauseRebuild();
            base.RequestRepaint();

            return true;
        }

        /// <summary>
        /// Resolves the Guids to products whatever their meshing and deletes them through the base.
        /// </summary>
        public void DeleteProducts(Guid[] productGuids)
        {

            var res = productGuids.GuidsToProductsMeshInsensitive(this).Cast<MiviVan.IfcStub>();
            base.DeleteProducts(res);
        }
        #endregion

        #region Products
        public void SetProductSnap(bool snap) {
            base.ProductSnapToGround = snap;
        }

        public void OffsetProduct(Guid productID, Apex.StackDirection direction, float gapMetres) {
            base.OffsetProduct(ref productID, direction, gapMetres);
        }

        /// <summary>
        /// A product is reported face-on when diagonal stacking names are not appropriate for it.
        /// </summary>
        public bool ProductFaceOn(Guid productID) {
            return !DiagonalStackingNamesAppropriate(ref productID);
        }

        public void ScaleByComplexity() {
            RunAccessingDC(() => {
                    base.ScaleByComplexity();
                }, true);
        }
        #endregion

        #region Performance Control
        /// <summary>
        /// start begins a batch of product state changes and false ends it, all inside
        /// RunAccessingDC.
        /// </summary>
        public void BatchProductStateChanges(bool start) {
            RunAccessingDC(() => {
                    base.BatchProductStateChanges(start);
                }, true);
            return;
        }
        #endregion

        #region Multiple Models
        /// <summary>
        /// Compares every pair of loaded models and lists the product IDs they share; false is
        /// returned when a model appears more than once among the render roots.
        /// </summary>
        public bool GetAmbiguousProductIDs(out string[] projectIDs, out System.Guid[] ambiguousProductIDs) {
            var arr = base.Plan.AllRenderRoots.Cast<MiviVan.IfcQuickLoad>().OrderBy(r => r.CloudModelGuid).ToArray();
            // Distinct removes repeats of the same root, so a smaller count means a root was
            // listed twice.
            if(arr.Distinct().Count() < arr.Length) {
                // The same object is in here multiple times, can't have that!
                projectIDs = null;
                ambiguousProductIDs = null;
                return false;
            }

            var projs = new List<string>();
            var ambigs = new List<Guid>();
            int count = arr.Length;
            // Each pair is compared once, so three models give the pairs (0,1), (0,2) and (1,2).
            for(int i = 0; i < count; ++i) {
                for(int j = i + 1; j < count; ++j) {
                    arr[i].AddAmbiguities(arr[j], projs, ambigs);
                }
            }
            projectIDs = projs.ToArray();
            ambiguousProductIDs = ambigs.ToArray();
            return true;
        }

        /// <summary>
        /// An unknown project ID is ignored; otherwise the model swaps the product's Guid for the
        /// new one.
        /// </summary>
        public void ReplaceProductID(string projectID, Guid oldProductID, Guid newProductID) {
            var root = base.Plan.CombinedQuickLoads.FindProductRootFromString(projectID) as MiviVan.IfcQuickLoad;
            if(root == null)
                return;

            root.ReplaceProductGuid(ref oldProductID, ref newProductID);
        }

        /// <summary>
        /// Guid.Empty is returned when the product is not found or its parent is not an IfcStub.
        /// </summary>
        public Guid GetParent(Guid productID) {
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                return Guid.Empty;
            }
            var parentStub = stub.Parent as MiviVan.IfcStub;
            if(parentStub == null) {
                return Guid.Empty;
            }
            return parentStub.GlobalId;
        }

        /// <summary>
        /// The storey is preferred, then the building; Guid.Empty when the product has neither.
        /// </summary>
        public Guid GetRelativeProduct(Guid productID) {
            var stub = base.GuidToPreferablyAggregateProduct(ref productID);
            if(stub == null) {
                return Guid.Empty;
            }
            var relativeStub = stub.Storey ?? stub.Building;
            if(relativeStub == null) {
                return Guid.Empty;
            }
            return relativeStub.GlobalId;
        }

        #endregion

        #region Drawing mode

        public void SetCartoonMode(bool showShapeDiscontinuities, bool showProductDiscontinuities) {
            base.SetCartoonMode(showShapeDiscontinuities, showProductDiscontinuities);
        }

        /// <summary>
        /// The host's delegate is wrapped in a lambda because it cannot be assigned to the Apex
        /// translator's delegate type directly.
        /// </summary>
        public void SetTranslator(Translator translate) {
            Apex.Language.Translator = (s) => translate(s); // For now, implicit conversion won't work
        }

        public delegate string Translator(string textIn);
        #endregion

        #region CSG
        public void EnableCSG(bool enable) {
            base.EnableCSG(enable);
        }
        #endregion

        #region Measurements
        public void ShowMeasurementButtons(bool showAddButtons, bool showClearButton) {
            base.ShowMeasurementButtons(showAddButtons, showClearButton);
        }
        
        public void ClearAllMeasurements() {
            base.ClearAllMeasurements();
        }

        public delegate void MeasurementAddedEventHandler(object sender, Guid id);

        public event MeasurementAddedEventHandler MeasurementAdded;

        public event EventHandler MeasurementsCleared;

        public bool SaveModelMeasurementsToStream(System.IO.Stream stream, string modelID) {
            return base.SaveModelMeasurementsToStream(stream, modelID);
        }

        public bool LoadModelMeasurementsFromStream(System.IO.Stream stream, string modelID) {
            return base.LoadModelMeasurementsFromStream(stream, modelID);
        }

        public int GetModelMeasurements(string modelID, out System.Guid[] id, out string[] label, out double[] distance, out byte[] dimensions) {
            return base.GetModelMeasurements(modelID, out id, out label, out distance, out dimensions);
        }

        public void DeleteMeasurement(System.Guid id) {
            base.DeleteMeasurement(id);
        }

        public void SetMeasurementLabel(System.Guid id, string label) {
            base.SetMeasurementLabel(id, label);
        }

        public void ZoomToMeasurement(System.Guid id, bool preferSavedAngle) {
            base.ZoomToMeasurement(id, preferSavedAngle);
        }

        public void ShowMeasurements(Guid[] ids, bool show) {
            base.ShowMeasurements(ids, show);
        }

        /// <summary>
        /// 0 to 3 each start a measurement tool; any other value does nothing.
        /// </summary>
        public void SetMeasurementDimension(int dimension) {
            switch(dimension) {
                case 0: // Horizontal
                    base.OnGizmoButtonClick(GizmoPickAction.MeasureCorner);
                    return;
                case 1: // Vertical
                    base.OnGizmoButtonClick(GizmoPickAction.MeasureEdge);
                    return;
                case 2: // Floorspace
                    base.OnGizmoButtonClick(GizmoPickAction.MeasureFace);
                    return;
                case 3: // Footprint
                    base.OnGizmoButtonClick(GizmoPickAction.MeasureMesh);
                    return;
            }
        }


        /// <summary>
        /// Both flags true, or both false, start a free measurement; exactly one flag starts the
        /// horizontal or the vertical tool.
        /// </summary>
        public void StartMeasurement(bool horizontal, bool vertical)
            { //indicate axes skew
            if (horizontal == vertical) {
                base.OnGizmoButtonClick(GizmoPickAction.MeasureFree); // both == neither
                return;
            }
            if (horizontal) {
                base.OnGizmoButtonClick(GizmoPickAction.MeasureHoriz);
            } else { // Just vertical
                base.OnGizmoButtonClick(GizmoPickAction.MeasureVert);
            }

        }

        #endregion

        #region Grids
        /// <summary>
        /// An unknown model gives empty arrays and 0, not nulls.
        /// </summary>
        public int GetGrids(string modelID, out System.Guid[] gridGuids, out string[] names) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if(model == null) {
                gridGuids = new Guid[] {};
                names = new string[] {};
                return 0;
            }
            return base.GetGrids(model, out gridGuids, out names);
        }

        public void ShowGrid(System.Guid gridGuid, bool show) {
            base.ShowLateThing(gridGuid, show);
        }

        public void ShowAbstractProduct(Guid guid, bool show) {
            base.ShowLateThing(guid, show);
        }

        /// <summary>
        /// Alignments are late things of the LateAlignment type; an unknown model gives an empty
        /// array and 0.
        /// </summary>
        public int GetAlignments(string modelID, out System.Guid[] alignmentGuids) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            if(model == null) {
                alignmentGuids = new Guid[] { };
                return 0;
            }
            return base.GetLateThings<MiviVan.LateAlignment>(model, out alignmentGuids);
        }

        #endregion
            
        #region Tracing
        /// <summary>
        /// Static trace output shared by every control; CSActiveXCtrl_ControlAdded only writes to
        /// it when something is subscribed.
        /// </summary>
        public static event EventHandler ActiveXOutput;

        #endregion
        public event EventHandler SelectionChanged;

        //Support settable float
        public event FloatPropertyChangingEventHandler FloatPropertyChanging;
        /// <summary>
        /// Hidden from COM, so the event's delegate with a ref parameter is not exported.
        /// </summary>
        [ComVisible(false)]
        public delegate void FloatPropertyChangingEventHandler(float NewValue, ref bool Cancel);

        #region Members of the newer interface

        /// <summary>
        /// False: this control is the viewer itself rather than the host of a separate one.
        /// </summary>
        public bool SeparateControl => false;

        /// <summary>
        /// The view is the control itself, so Viewer and this are the same object.
        /// </summary>
        public Apex.Plan.View Viewer => this;

        SplitContainer splitContainer;

        /// <summary>
        /// Room for the side viewer's window (Panel1) at the left of the view, made the first time
        /// a viewer mode asks for it; it takes neither room nor the focus from the view until a mode
        /// sizes it.
        /// </summary>
        public SplitContainer SplitContainer {
            // Created on first access, docked left with zero width and disabled, and added to the
            // controls once.
            get {
                if(splitContainer == null) {
                    splitContainer = new SplitContainer { Dock = DockStyle.Left, Width = 0, Enabled = false };
                    Controls.Add(splitContainer);
                }
                return splitContainer;
            }
        }

        /// <summary>
        /// Casts to IDCSink so the call reaches the sink-based overload rather than itself.
        /// </summary>
        public void AddModelToFrame(EmbeddableViewerControl viewer, int left, int top, int width, int height) {
            AddModelToFrame((IDCSink)viewer, left, top, width, height);
        }

        public void DeleteClippingPlanes(Guid[] ids) {
            base.DeleteClipPlanes(ids);
        }

        /// <summary>
        /// Positions in flipped solar coordinates (y upwards) and angles (radians, x then y then z)
        /// of the action's start and end.
        /// </summary>
        public bool GetActionDetails(Guid actionID, out Guid siteObjectID, out string name,
            out double xst, out double yst, out double zst, out double xstang, out double ystang, out double zstang,
            out double xen, out double yen, out double zen, out double xenang, out double yenang, out double zenang) {
            // Start and end translations are turned from solar into flipped solar coordinates, and
            // each rotation is taken from the matrix's decomposition and turned into X, Y and Z
            // angles.
            var ok = GetActionDetails(actionID, out siteObjectID, out name, out WideMatrix43 stPos, out WideMatrix43 endPos);
            var st = base.SolarToFlippedSolar(stPos.Translation);
            var en = base.SolarToFlippedSolar(endPos.Translation);
            stPos.Decompose(out _, out WideVector4 stRotation, out _);
            endPos.Decompose(out _, out WideVector4 endRotation, out _);
            var stAngles = stRotation.GetQuaternionAnglesXYZ();
            var enAngles = endRotation.GetQuaternionAnglesXYZ();
            xst = st.X; yst = st.Y; zst = st.Z;
            xen = en.X; yen = en.Y; zen = en.Z;
            xstang = stAngles.X; ystang = stAngles.Y; zstang = stAngles.Z;
            xenang = enAngles.X; yenang = enAngles.Y; zenang = enAngles.Z;
            return ok;
        }

        /// <summary>
        /// Each unit falls back to 1 when the model is not found, so a caller still gets metres,
        /// square metres and cubic metres.
        /// </summary>
        public void GetModelUnits(string modelID, out double lengthUnitInMetres, out double areaUnitInM2, out double volumeUnitInM3) {
            var model = base.Plan.CombinedQuickLoads.FindProductRootFromString(modelID) as MiviVan.IfcQuickLoad;
            lengthUnitInMetres = model?.LengthUnitInMetres ?? 1;
            areaUnitInM2 = model?.AreaUnitInM2 ?? 1;
            volumeUnitInM3 = model?.VolumeUnitInM3 ?? 1;
        }

        /// <summary>
        /// Pattern2D sets two dimensions; every other mode sets three.
        /// </summary>
        public void SetPatternMode(PatternMode mode) {
            base.PatternDimensionality = mode == PatternMode.Pattern2D ? 2 : 3;
        }

        public void SetPatternScale(PatternMode mode, float scale) {
            RunAccessingDC(() => {
                    if(mode == PatternMode.Pattern2D)
                        base.PatternScale2 = scale;
                    else
                        base.PatternScale3 = scale;
                }, true);
        }

        public float GetPatternScale(PatternMode mode) {
            return mode == PatternMode.Pattern2D ? base.PatternScale2 : base.PatternScale3;
        }

        /// <summary>
        /// The colour is written inside RunAccessingDC; a repaint is only requested when apply is
        /// true.
        /// </summary>
        public void SetProductColour(Guid[] products, uint colour, ColourUse purpose, bool apply) {
            RunAccessingDC(() => {
                    base.TexAndColourManager.SetOverrideRGB(products, colour, purpose);
                }, true);
            if(apply)
                base.RequestRepaint();
        }

        public uint GetProductColour(Guid product, ColourUse purpose) {
            return base.TexAndColourManager.GetOverrideRGB(in product, purpose);
        }

        public void SetProductPattern(Guid[] products, int iPattern, bool apply) {
            RunAccessingDC(() => {
                    base.SetProductPattern(products.GuidsToMeshyProducts(this).OfType<MiviVan.IfcStub>(), iPattern, apply);
                }, true);
            if(apply)
                base.RequestRepaint();
        }

        /// <summary>
        /// A product without an override, or not found, reports the no-pattern value.
        /// </summary>
        public int GetProductPattern(Guid product) {
            var stub = new[] { product }.GuidsToMeshyProducts(this).OfType<MiviVan.IfcStub>().FirstOrDefault();
            return stub?.PatternOverride ?? (int)TextureLookupManager.GetNoPattern();
        }

        /// <summary>
        /// With no model ID every product is listed; the selected IDs go into a HashSet so each
        /// product's check is a hash lookup.
        /// </summary>
        public void GetProductsInfo(out ProductInfo[] productInfos, string cloudModelID = null) {
            var model = cloudModelID == null ? null : base.Plan.CombinedQuickLoads.FindProductRootFromString(cloudModelID);
            var selected = new HashSet<Guid>(GetSelectedProducts());
            productInfos = base.GetAllProducts(model).Select(guid => {
                    GetProductVisibility(guid, out bool visible, out bool solid);
                    return new ProductInfo { Guid = guid, OverrideColour = GetOverrideColour(guid), Visible = visible, Solid = solid, Selected = selected.Contains(guid) };
                }).ToArray();
        }

        /// <summary>
        /// Both arrays are as long as the input, index for index; a product that cannot be found
        /// reports zero for both.
        /// </summary>
        public void GetProductVolumesAndAreas(Guid[] productIDs, out float[] netVolumesM3, out float[] netAreasM2) {
            netVolumesM3 = new float[productIDs.Length];
            netAreasM2 = new float[productIDs.Length];
            for(int i = 0; i < productIDs.Length; i++) {
                GetVolumes(productIDs[i], out _, out netVolumesM3[i]);
                netAreasM2[i] = GetArea(productIDs[i]);
            }
        }

        /// <summary>
        /// An in parameter cannot be captured by a lambda, so the direction is copied to a local
        /// first; a null growth factor is passed.
        /// </summary>
        public void SetProductGrowthDirection(Guid[] guids, in Vector3 direction, bool globalAxes) {
            var dir = direction;
            RunAccessingDC(() => {
                    SetGrowthSimulation(guids, dir, globalAxes, null);
                }, true);
        }

        /// <summary>
        /// Passes no direction and only a growth factor, so the direction already set is not given
        /// again.
        /// </summary>
        public void SetProductGrowthAmount(Guid[] guids, float fractionComplete) {
            RunAccessingDC(() => {
                    SetGrowthSimulation(guids, null, false, new MiviVan.IfcStub.GrowthFactor(fractionComplete));
                }, true);
        }

        public void SetProductGrowthTiming(Guid[] productIDs, float tStart, float tEnd) {
            RunAccessingDC(() => {
                    SetGrowthSimulation(productIDs, null, false, new MiviVan.IfcStub.GrowthFactor(tStart, tEnd));
                }, true);
        }

        public Guid[] SplitProductLocal(Guid product, int split1Parts, int split2Parts) {
            return SplitProductLocal(product, Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts), Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(split2Parts));
        }

        /// <summary>
        /// A repaint is requested whether or not the skybox loaded, and the load result is
        /// returned.
        /// </summary>
        public bool LoadSky(string directory) {
            bool ok = false;
            RunAccessingDC(() => {
                    ok = base.DDC.dc.LoadSkybox(directory);
                }, true);
            base.RequestRepaint();
            return ok;
        }

        public bool IsUnityViewer() {
            return base.JustUnity;
        }

        public void QuitUnity() {
            base.Unity?.CloseOrKill();
        }

        /// <summary>
        /// Read by WndProc; while true, paint messages are answered without drawing.
        /// </summary>
        bool redrawsPaused;

        /// <summary>
        /// While paused the control's paint messages are answered without drawing.
        /// </summary>
        public void PauseRedraws(bool pause) {
            // Resuming asks for a repaint so the view catches up on what it skipped.
            redrawsPaused = pause;
            if(!pause)
                base.RequestRepaint();
        }

        /// <summary>
        /// A hibernating control is hidden and draws nothing until it wakes.
        /// </summary>
        public void Hibernate(bool hibernate) {
            // Redraws stop before the control is hidden, and on waking the repaint is requested
            // before it is shown again.
            PauseRedraws(hibernate);
            Visible = !hibernate;
        }

        /// <summary>
        /// Site position and time that PlaceSun reads; the azimuth offset is stored in radians.
        /// </summary>
        double latitudeNorth, longitudeEast, extraAzimuthRadians;
        DateTime simulationTime = DateTime.Now;

        /// <summary>
        /// The extra azimuth is turned into radians, so 90 degrees becomes pi/2, and the sun is
        /// placed again; the elevation argument is not read.
        /// </summary>
        public void SetGeoPosition(double latitudeNorth, double longitudeEast, double elevationMetres, double extraAzimuthDegreesClockwise) {
            this.latitudeNorth = latitudeNorth;
            this.longitudeEast = longitudeEast;
            extraAzimuthRadians = extraAzimuthDegreesClockwise * Math.PI / 180;
            PlaceSun();
        }

        /// <summary>
        /// Storing the time places the sun again at once.
        /// </summary>
        public void SetSimulationTime(DateTime localDateTime) {
            simulationTime = localDateTime;
            PlaceSun();
        }

        /// <summary>
        /// Points the sun from the site's latitude and longitude at the simulation time: its
        /// azimuth (clockwise from north, turned by the site's extra azimuth) and its elevation,
        /// from the declination of the day and the hour angle of the solar time.
        /// </summary>
        void PlaceSun() {
            // Multiplying degrees by rad gives radians.
            double rad = Math.PI / 180;
            // Declination in radians: day 172 gives about 23.44 degrees, and day 81 gives sin(2
            // pi) = 0.
            double declination = 23.44 * rad * Math.Sin(2 * Math.PI * (284 + simulationTime.DayOfYear) / 365.0);
            // Local time is corrected by the offset from the nearest multiple of 15 degrees of
            // longitude: at 10 degrees east that is -5 degrees, so 12:00 becomes about 11:40 solar
            // time.
            double solarHours = simulationTime.TimeOfDay.TotalHours + (longitudeEast - 15 * Math.Round(longitudeEast / 15)) / 15;
            // The hour angle is 15 degrees per hour from solar noon, negative in the morning and
            // positive in the afternoon; in the example above it is -5 degrees.
            double hourAngle = 15 * rad * (solarHours - 12);
            double latitude = latitudeNorth * rad;
            // On the equator at an equinox at solar noon, latitude, declination and hour angle are
            // all 0, so the elevation is asin(1), 90 degrees.
            double elevation = Math.Asin(Math.Sin(latitude) * Math.Sin(declination) + Math.Cos(latitude) * Math.Cos(declination) * Math.Cos(hourAngle));
            double cosAzimuth = (Math.Sin(declination) - Math.Sin(elevation) * Math.Sin(latitude)) / (Math.Cos(elevation) * Math.Cos(latitude));
            // Rounding can push the cosine just past 1 or -1, where Acos would give NaN, so it is
            // clamped first.
            double azimuth = Math.Acos(Math.Max(-1, Math.Min(1, cosAzimuth)));
            // Acos only gives 0 to pi, measured from north through east, so afternoon hour angles
            // are mirrored onto the west side.
            if(hourAngle > 0)
                azimuth = 2 * Math.PI - azimuth;
            // The site's extra azimuth turns the sun on top of the computed direction.
            base.Plan.Portal.sunAngle = azimuth + extraAzimuthRadians;
            base.Plan.Portal.sunTilt = elevation;
            base.RequestRepaint();
        }

        public void ShowShadows(bool show) {
            base.Plan.Portal.UpdateShadows = show;
        }

        /// <summary>
        /// Returns the host's call stack for error reports.
        /// </summary>
        public delegate string StackRetrieverFn();

        /// <summary>
        /// Static, so one retriever serves every control, and a later SetStackRetrieverFn replaces
        /// the earlier one.
        /// </summary>
        internal static StackRetrieverFn StackRetriever { get; private set; }

        public void SetStackRetrieverFn(StackRetrieverFn fn) {
            StackRetriever = fn;
        }
        #endregion

        #region IObjectSafety Members

        // This method returns all possible options for interface safety. It is intended to 
        // simply indicate what may be dynamically enabled for a given interface. This 
        // method is identical to IObjectSafety::GetInterfaceSafetyOptions. These options 
        // are set using SetInterfaceSafetyOptions. 
        // We've chosen to set the security as "per interface" of the ActiveX control. 
        // It may be valuable to override this and make it "per instance" in the future. 
        public int GetInterfaceSafetyOptions(ref Guid riid, out int pdwSupportedOptions, out int pdwEnabledOptions) { 
            // Both the supported and the enabled options are reported as zero, for every interface
            // asked about.
            pdwSupportedOptions = 0;
            pdwEnabledOptions = 0;
            return S_OK;
        }

        // This method allows for dynamically setting specific interface options for a control. The 
        // interface option values are unique for each interface. They're defined as how safe or 
        // unsafe it is to use an object of this class for a certain interface in certain environments. 
        // We've chosen to set the security as "per interface" of the ActiveX control. 
        // It may be valuable to override this and make it "per instance" in the future. 
        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // A request to enable either untrusted-caller or untrusted-data marking fails: mask 3
            // with enabled 1 gives E_FAIL, while mask 1 with enabled 0 gives S_OK.
            if((dwOptionSetMask & dwEnabledOptions & (INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA)) != 0)
                return E_FAIL;
            return S_OK;
        }
        const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 0x00000001;// Caller of interface may be untrusted
        const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 0x00000002; // Data passed into interface may be untrusted
        private const int S_OK = 0x00000000;
        private const int E_FAIL = unchecked((int)0x80004005);
        #endregion

        /// <summary>
        /// Prefixes the base text with the sequence number, so the third control made shows "[3]"
        /// first.
        /// </summary>
        public override string ToString() {
            return "[" + controlNo.ToString() + "]" + base.ToString();
        }

        private void btnMessage_Click(object sender, EventArgs e) {
            MessageBox.Show("Good day world");
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private TextBox tbMessage;
        private Button btnMessage;
        private Label lbFloatProperty;

        /// <summary>
        /// Disposes the designer container when there is one, then lets the base view release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds three hidden, disabled designer controls and sets the control's default size of 388
        /// by 242 with font-based scaling.
        /// </summary>
        private void InitializeComponent() {
            this.tbMessage = new TextBox();
            this.btnMessage = new Button();
            this.lbFloatProperty = new Label();
            this.SuspendLayout();
            // 
            // tbMessage
            // 
            this.tbMessage.Enabled = false;
            this.tbMessage.Location = new Point(140, 10);
            this.tbMessage.Name = "tbMessage";
            this.tbMessage.Size = new Size(153, 20);
            this.tbMessage.TabIndex = 3;
            this.tbMessage.Visible = false;
            // 
            // btnMessage
            // 
            this.btnMessage.Enabled = false;
            this.btnMessage.Location = new Point(300, 10);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new Size(75, 23);
            this.btnMessage.TabIndex = 4;
            this.btnMessage.Text = "MSGBOX";
            this.btnMessage.UseVisualStyleBackColor = true;
            this.btnMessage.Visible = false;
            this.btnMessage.Click += new EventHandler(this.btnMessage_Click);
            // 
            // lbFloatProperty
            // 
            this.lbFloatProperty.AutoSize = true;
            this.lbFloatProperty.Enabled = false;
            this.lbFloatProperty.Location = new Point(250, 35);
            this.lbFloatProperty.Name = "lbFloatProperty";
            this.lbFloatProperty.Size = new Size(13, 13);
            this.lbFloatProperty.TabIndex = 2;
            this.lbFloatProperty.Text = "0";
            this.lbFloatProperty.Visible = false;
            // 
            // EmbeddableViewerControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lbFloatProperty);
            this.Controls.Add(this.btnMessage);
            this.Controls.Add(this.tbMessage);
            this.Name = "EmbeddableViewerControl";
            this.Size = new Size(388, 242);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}

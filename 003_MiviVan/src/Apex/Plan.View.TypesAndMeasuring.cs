/*
 * Holds the helper types of the plan view and its measuring workflow. BackgroundReadStream turns
 * an IFC or quick-load stream into a render root, and can save a slow-loaded model as a quick-load
 * copy and reload it. PendingCameraState queues camera angles, positions and ortho zoom until
 * Apply pushes them onto the perspective and ortho cameras. MeasureManager drives measuring:
 * StartOrSwitchMeasurement chains pick tools through shared closures and the terminals list, then
 * finishFn and EndMeasurementMode record the measurement and restore the view. Its measurements
 * are later drawn into clipped or unclipped display lists by PlaceMeasurements.
 */
using Newtonsoft.Json;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.Expando;
using System.Runtime.Versioning;
using System.Security;
using System.Security.Permissions;
using System.Security.Principal;
using System.ServiceModel.Syndication;
using System.Windows.Forms;
using MiviVan;
using Apex.BIM;

namespace Apex
{
	public partial class Plan : Node
	{
        public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
        {
            protected internal delegate void ClippingPlaneEventHandler(object sender, Guid id);
            public delegate void PixelsEventHandler(object sender, PixelsEventArgs e);
            public delegate void ShowMenuEventHandler(object sender, ShowMenuEventArgs e);
            public delegate void UnityShotEventHandler(IntPtr pTexture, IntPtr pCRenderTarget);

            private partial class BackgroundReadStream : View.BackgroundRead
            {
                /// <summary>
                /// Builds the slow-loaded model's display lists and saves them as a quick-save into
                /// memory, and to qbimFilename when one is set. It then frees those display lists
                /// and clears Built. On a failed save it returns false with both outputs null.
                /// Otherwise it uploads the bytes for cloud projects, decompresses them into an
                /// IfcQuickLoad and registers it as a render root.
                /// </summary>
                protected override bool EnsureQuickLoadAvailable(out DisplayList loadedDisplayList, IfcFileProducts slowLoadRoot, bool merge, out IfcQuickLoad quickLoadRoot)
                {
                    quickLoadRoot = null;
                    if (Plan.View.Output != null)
                    {
                        Plan.View.Output.Invoke("EnsureQuickLoadAvailable streamed", new EventArgs());
                    }
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        ViewPort3D port = base.mainThreadPlan.Portal;
                        slowLoadRoot.EnsureDisplayListsCreated(ddc);

                        bool saveOk = DisplayList.SaveAsQuickSave(port, slowLoadRoot, qbimFilename, memoryStream, base.mainThreadView.DDC);
                        // The display lists are only needed to write the quick-save, so they are
                        // shut down straight after and the root is marked unbuilt.
                        slowLoadRoot.ShutDownDisplayLists(base.ddc);
                        slowLoadRoot.Built = false;
                        if (!saveOk)
                        {
                            loadedDisplayList = null;
                            return false;
                        }

                        // Uploads only for non-local sources that have a cloud project ID, so a
                        // local binary or an empty ID skips the upload.
                        if (!this.isLocalBinary && !string.IsNullOrEmpty(base.cloudProjectID))
                        {
                            new MiviVan.Api.IO().UploadQuickLoad(base.cloudProjectID, memoryStream);
                        }

                        // With no file name the saved bytes exist only in memory, so they are
                        // decompressed from the MemoryStream. Otherwise the written file is
                        // reopened.
                        if (qbimFilename == null)
                        {
                            // Rewinds so decompression reads the saved bytes from the start.
                            memoryStream.Position = 0L;
                            quickLoadRoot = DisplayList.DecompressFile(memoryStream, ddc, null, base.mainThreadView, merge, base.cloudProjectID, out loadedDisplayList, null);
                        }
                        else
                        {

                            using (FileStream fileStream = MiviVan.IFCHandler.ReadFileStream(qbimFilename))
                            {
                                quickLoadRoot = DisplayList.DecompressFile(fileStream, ddc, null, base.mainThreadView, merge, base.cloudProjectID, out loadedDisplayList, qbimFilename);
                            }
                        }
                        // The GUID lookup is built before the root is added, so it exists once the
                        // root is registered for rendering.
                        quickLoadRoot.BuildGuidLookup();
                        base.mainThreadPlan.AddRenderRoot(quickLoadRoot);
                    }
					return true;
                }

                /// <summary>
                /// Parses ifcStream as a full node tree. The cast throws if the loaded root is not
                /// an IfcFileSection, and the method never returns false.
                /// </summary>
                protected override bool LoadRootIFC(out IfcFileSection section)
                {
                    section = null;
					mainThreadView.dc.ConsoleWriteLine("slowload branch");
                    section = (IfcFileSection)Node.LoadFromStream(ifcStream, (Type[])null, true, true);
                    return true;
                }

                /// <summary>
                /// Decompresses ifcStream directly as quick-load data, passing qbimFilename along,
                /// and always reports success.
                /// </summary>
                protected override bool LoadRootQBIM(out DisplayList loadedDisplayList, bool merge, out IfcQuickLoad quickLoad)
                {
                    mainThreadView.dc.ConsoleWriteLine("quickload branch");
                    quickLoad = DisplayList.DecompressFile(ifcStream, ddc, null, base.mainThreadView, merge, base.cloudProjectID, out loadedDisplayList, base.qbimFilename);
                    return true;
                }
            }

            /// <summary>
            /// Holds camera settings requested before the cameras can take them, kept separately
            /// for perspective and ortho, each with a flag saying whether it is pending.
            /// </summary>
            public class PendingCameraState
            {
                /// <summary>
                /// Returns the pending perspective position while one is flagged, else the ortho
                /// position. Apply clears the flag, so afterwards this falls back to orthoPos.
                /// </summary>
                public WideVector3 Position
                {
                    get
                    {
                        if (!this.setPerspectivePosition) {return this.orthoPos;}
                        return this.perspectivePos;
                    }
                }

                /// <summary>
                /// Picks between perspective and ortho angles by the pending-perspective flag, the
                /// same way Position does.
                /// </summary>
                public Vector3 AnglesDegrees
                {
                    get
                    {
                        if (!this.setPerspectiveAngles) {return this.orthoAng;}
                        return this.perspectiveAng;
                    }
                }

                public void SetPositionEventually(WideVector3 pos, bool perspective)
                {
                    if (perspective)
                    {
                        this.perspectivePos = pos;
                        this.setPerspectivePosition = true;
                        return;
                    }
                    this.orthoPos = pos;
                    this.setOrthoPosition = true;
                }

                /// <summary>
                /// Stores the three angles as one Vector3 in the Roll, Pitch and Yaw slots for the
                /// chosen camera and flags it pending.
                /// </summary>
                public void SetAnglesEventually(float roll, float pitch, float yaw, bool perspective)
                {
                    Vector3 angles = new Vector3();
                    angles.Roll = roll;
                    angles.Pitch = pitch;
                    angles.Yaw = yaw;
                    if (perspective)
                    {
                        this.perspectiveAng = angles;
                        this.setPerspectiveAngles = true;
                        return;
                    }
                    else
                    {
                        this.orthoAng = angles;
                        this.setOrthoAngles = true;
                    }
                }

                /// <summary>
                /// Wraps the scale in a fresh OrthoState; a scale of 0 is stored as 1 by its
                /// setter.
                /// </summary>
                public void SetZoomEventually(float scale)
                {
                    this.setOrthoZoom = true;
                    OrthoState orthoZoom = new OrthoState();
                    orthoZoom.userOrthoScaling = scale;
                    this.orthoZoom = orthoZoom;
                }

                public void SetNoZoom()
                {
                    this.setOrthoZoom = false;
                    this.orthoZoom = null;
                }

                /// <summary>
                /// Builds a camera-to-world matrix from whichever pending values are flagged, then
                /// inverts it. The rotation is Z by roll, then X by pitch, then Y by yaw, and the
                /// translation is the narrowed position. With nothing pending the result is the
                /// identity.
                /// </summary>
                public Matrix44 GetWorldToCamera(bool perspective)
                {
                    Matrix44 camToWorld = (Matrix44)Matrix.Identity;
                    if (perspective)
                    {
                        if (this.setPerspectiveAngles) 
                        {    
                            Matrix rotation = Matrix.IdRotateZ(perspectiveAng.Roll);
                            rotation = rotation.RotateX(perspectiveAng.Pitch);
                            rotation = rotation.RotateY(perspectiveAng.Yaw);
                            camToWorld = (Matrix44)rotation;
                        }
                        if (this.setPerspectivePosition) 
                        {
                            camToWorld.Translation = perspectivePos.Narrow;
                        }
                    }
                    else
                    {
                        if (this.setOrthoAngles) 
                        {
                            Matrix rotation = Matrix.IdRotateZ(orthoAng.Roll);
                            rotation = rotation.RotateX(orthoAng.Pitch);
                            rotation = rotation.RotateY(orthoAng.Yaw);
                            camToWorld = (Matrix44)rotation;
                        }
                        if (this.setOrthoPosition) 
                        {
                            camToWorld.Translation = orthoPos.Narrow;
                        }
                    }
                    var r = camToWorld.Inverted;
                    return r;
                }

                /// <summary>
                /// Pushes every flagged setting to its camera, clearing each flag first, and
                /// returns true if anything was applied. Angles go before zoom and positions; ortho
                /// positions are set with the final argument true, perspective ones with false.
                /// </summary>
                public bool Apply(ICamera perspectiveCamera, ICamera orthoCamera)
                {
                    bool r = false;
                    
                    if (this.setPerspectiveAngles) 
                    {
                        this.setPerspectiveAngles = false;
                        perspectiveCamera.PlanView.SetCameraAngles(perspectiveAng.Roll, perspectiveAng.Pitch, perspectiveAng.Yaw, perspectiveCamera);
                        r = true;
                    }
                    if (this.setOrthoAngles) 
                    {
                        this.setOrthoAngles = false;
                        orthoCamera.PlanView.SetCameraAngles(orthoAng.Roll, orthoAng.Pitch, orthoAng.Yaw, orthoCamera);
                        r = true;
                    }
                    if (this.setOrthoZoom) 
                    {
                        this.setOrthoZoom = false;
                        // CombinedOrthoScaling multiplies the user scale by the video scale. A
                        // fresh OrthoState has video scaling 1.0, so a queued zoom of 2 is applied
                        // as 2.
                        orthoCamera.PlanView.SetOrthoZoom((float)orthoZoom.CombinedOrthoScaling);
			            // Drops the OrthoState after use, so the next SetZoomEventually must
			            // create a new one.
			            this.SetNoZoom();
                        r = true;
                    }
                    if (this.setPerspectivePosition) 
                    {
                        this.setPerspectivePosition = false;
                        perspectiveCamera.PlanView.SetCameraWorldPos(perspectivePos, perspectiveCamera, false);
                        r = true;
                    }
                    if (this.setOrthoPosition) 
                    {
                        this.setOrthoPosition = false;
                        orthoCamera.PlanView.SetCameraWorldPos(orthoPos, orthoCamera, true);
                        r = true;
                    }
                    return r;
                }

                private bool setPerspectivePosition = false;
                private bool setPerspectiveAngles = false;
                private bool setOrthoPosition = false;
                private bool setOrthoAngles = false;
                private bool setOrthoZoom = false;
                private WideVector3 perspectivePos;
                private Vector3 perspectiveAng;
                private WideVector3 orthoPos;
                private Vector3 orthoAng;
                private OrthoState orthoZoom = new OrthoState();
            }

			/// <summary>
			/// Tool that runs a given action once, on Init, with the pick, and reports false from
			/// Init.
			/// </summary>
			private class StartFunctionTool : Tool
			{
				private System.Action<PickInfo> doThis;
				public StartFunctionTool(System.Action<PickInfo> doThis)
				{
					this.doThis = doThis;
				}
				
				public override bool Init(PickInfo pick)
				{
					doThis(pick);
					return false;
				}
			}

            private class TopLevelForm : Form
            {
                /// <summary>
                /// Every message is forwarded to base.WndProc after the switch. The cases only read
                /// values.
                /// </summary>
                protected override void WndProc(ref Message m)
                {
                    switch (m.Msg)
                    {
                        case 126:
                            {
                                int value = (int)m.WParam;
                                // Splits LParam into two 16-bit halves: the low half is the width
                                // and the high half the height. For example 0x04380780 gives 1920
                                // by 1080.
                                Size size = new Size((int)m.LParam & 65535, ((int)m.LParam >> 16) & 65535);
                                Size monitorRes = planView.MonitorRes;
                                int magnification = (int)(planView.DPIMagnification * this.originalMonitorRes.Width / size.Width);
                                break;
                            }
                        case 736:
                            break;
                    }

                    base.WndProc(ref m);
                }

                /// <summary>
                /// Creates one hidden, disabled, zero-size top-level form per process. Later calls
                /// return at once, so only the first view passed in is stored together with its
                /// monitor resolution.
                /// </summary>
                public static void Create(Plan.View planView)
                {
                    if (Plan.View.TopLevelForm.hiddenForm != null)
                    {
                        return;
                    }
                    Plan.View.TopLevelForm.hiddenForm = new Plan.View.TopLevelForm();
                    Plan.View.TopLevelForm.hiddenForm.Size = default(Size);
                    Plan.View.TopLevelForm.hiddenForm.TopLevel = true;
                    Plan.View.TopLevelForm.hiddenForm.Enabled = false;
                    // The form is shown and then hidden, so it exists as a top-level window
                    // without being visible.
                    Plan.View.TopLevelForm.hiddenForm.Show();
                    Plan.View.TopLevelForm.hiddenForm.Visible = false;
                    Plan.View.TopLevelForm.hiddenForm.planView = planView;
                    Plan.View.TopLevelForm.hiddenForm.originalMonitorRes = planView.MonitorRes;
                }

                private static Plan.View.TopLevelForm hiddenForm;
                private Plan.View planView;
                private Size originalMonitorRes;
            }

			/// <summary>
			/// Describes a raw pixel buffer. PitchInBytes is the byte length of one row, and
			/// DxgiFormat holds a DXGI format code.
			/// </summary>
			public class PixelsEventArgs : EventArgs
			{
				public uint Width;
				public uint Height;
				public uint PitchInBytes;
				public IntPtr Pixels;
				public uint DxgiFormat;
			}

			/// <summary>
			/// Screen position and target of a context-menu request. Suppress starts false and can
			/// be set by a handler. The two flags tell whether ID names a product or a clipping
			/// plane.
			/// </summary>
			public class ShowMenuEventArgs
			{
				public int X;
				public int Y;
				public bool Suppress=false;
				public Guid ID;
				public bool IsProductID;
				public bool IsClippingPlaneID;
			}

			/// <summary>
			/// Ortho zoom state. The effective scale is the user factor times the video factor, and
			/// both start at 1.0.
			/// </summary>
			public class OrthoState
			{
				public double userOrthoScaling
				{
					get => _userOrthoScaling;
					set
					{
						// A zero scale is replaced by 1, so CombinedOrthoScaling never becomes 0
						// through this setter. Negative values pass unchanged.
						if (value == 0)
						{
							value = 1;
						}
						_userOrthoScaling = value;
					}
				}
				
				public double videoOrthoScaling = 1.0;

				public double CombinedOrthoScaling
				{
					get
					{
						// For example a user scale of 2 and a video scale of 1.5 give 3.
						var r = userOrthoScaling * videoOrthoScaling;
						return r;
					}
				}
				public Vector2 scrollPosOfMiddleOrtho;

				/// <summary>
				/// The scroll position of the view's middle: where the camera stands across and up
				/// its own view, in pixels at the current scale.
				/// </summary>
				internal void RecalcScrollPosOfMiddleOrtho(Plan plan)
				{
					var camera = plan?.Portal?.Camera;
					// Leaves scrollPosOfMiddleOrtho unchanged when the plan, its portal or its
					// camera is missing.
					if (camera == null)
						return;
					var middle = camera.WorldPosWide;
					var scale = CombinedOrthoScaling;
					// Projects the camera's wide world position onto its X axis and onto the Y
					// axis of the inverted world-to-camera matrix, each scaled. For example a
					// projection of 10 at scale 2 gives 20.
					scrollPosOfMiddleOrtho = new Vector2((float)(middle.Dot(camera.XDirectionWorld) * scale), (float)(middle.Dot(camera.WorldToCameraWide.Inverted.YDirection) * scale));
				}
				
				public OrthoState()
				{
					userOrthoScaling = 1.0;
					videoOrthoScaling = 1.0;
				}

				/// <summary>
				/// Writing this field directly skips the setter's zero-to-one replacement.
				/// </summary>
				public double _userOrthoScaling = 1d;
			}
			
			public enum LodMode
			{
				Normal,
				Min,
				Max
			}
			
			private enum SkyType
			{
				None,
				Cube,
				Cylinder,
				Dome,
				/// <summary>
				/// As the last member, Count has the value 4, which equals the number of sky kinds
				/// listed before it.
				/// </summary>
				Count
			}
			
			public enum SnapshotType
			{
				None,
				FileManual,
				FileAuto,
				Image,
				Depth
			}
        }

        /// <summary>
        /// Keeps the view it belongs to and an AppliedActions collection created in the
        /// constructor.
        /// </summary>
        public class AnimationManager
        {
			public AnimationManager(View planView)
            {
                this.planView = planView;
                this.appliedactions = new AppliedActions();
            }

            public void Clear(bool broadcast)
            {

            }

            private View planView;
            public AppliedActions appliedactions;
        }

        public partial class MeasureManager
        {
            public event MeasurementAddedEventHandler MeasurementAdded;
            public event EventHandler MeasurementsCleared;

            /// <summary>
            /// The Measurements collection is bound to the same view, which ShowMeasurements and
            /// visibility updates rely on.
            /// </summary>
            public MeasureManager(View planView)
            {
                this.planView = planView;
                measurements = new Measurements(planView);
            }

            /// <summary>
            /// Clears all measurements; MeasurementsCleared is raised only when broadcast is true.
            /// </summary>
            public void Clear(bool broadcast)
            {
                measurements.Clear();

                if (broadcast)
                {
                    this.OnMeasurementsCleared();
                }
            }

            public void OnMeasurementAdded(in Guid measurementID)
            {
                MeasurementAdded?.Invoke(this, measurementID);
            }

            public void OnMeasurementsCleared()
            {
                MeasurementsCleared?.Invoke(this, EventArgs.Empty);
            }

            /// <summary>
            /// Stores both flags for use after a measurement ends, then updates the on-screen
            /// buttons and repaints through RunAccessingDC. The clear button is shown only when
            /// both the add buttons and the clear button are requested.
            /// </summary>
            public void ShowMeasurementButtons(bool showAddButtons, bool showClearButton)
            {
                measurementsEnabledInThisApp = showAddButtons;
                showClearMeasurements = showClearButton;
                View.RunAccessingDC(() => {planView.DDC.dc.ShowMeasurementButtons(showAddButtons, false, showAddButtons && showClearMeasurements); planView.RequestRepaint(); }, true);
            }

            public int GetModelMeasurements(string modelID, out Guid[] id, out string[] label, out double[] distance, out byte[] dimensions)
            {
                return measurements.GetModelMeasurements(modelID, out id, out label, out distance, out dimensions);
            }

            public void DeleteMeasurement(Guid id)
            {
                measurements.Remove(id);
            }

            public void SetMeasurementLabel(Guid id, string label)
            {
                measurements.SetLabel(id, label);
            }

            public void ZoomToMeasurement(Guid id, bool preferSavedAngle)
            {
                measurements.ZoomToMeasurement(id, preferSavedAngle);
            }

            public void ShowMeasurements(Guid[] ids, bool show)
            {
                measurements.ShowMeasurements(planView, ids, show);
            }

            /// <summary>
            /// Changing the dimensionality during a measurement refreshes the cursor. Before any
            /// terminal exists, the value also becomes firstDimensionality. After that, the cursor
            /// combines the first and the current value, and -1 stands for no second value.
            /// </summary>
            public int MeasurementDimensionality { get => measurementDimensionality;
                set
                {
                    measurementDimensionality = value;
                    if (planView.CursorAction != GizmoPickAction.None)
                    {
                        if (this.terminals.Count < 1)
                        {
                            planView.SetCursor(planView.CompositeCursor(false, value, -1), true);
                            this.firstDimensionality = measurementDimensionality;
                        }
                        else
                        {
                            planView.SetCursor(planView.CompositeCursor(false, this.firstDimensionality, measurementDimensionality), true);
                        }
                    }
                }
            }

			/// <summary>
			/// One picked end of a measurement: the snapped terminal, its product, a representative
			/// point, and the camera orientation at the moment of the pick.
			/// </summary>
			private class TerminalInfo
			{
				public IMeasurementTerminal Terminal;
                public IfcStub Product;
                public WideVector3 RepresentativePointSolar;
                public Vector4 WorldQuat;
			}

			private class EatMouseTool : Tool
			{
				internal override void OnMouse(PickInfo pick)
				{
					base.OnMouse(pick);
				}
			}

			private GizmoPickAction lastCircledMeasurementDOF = GizmoPickAction.MeasureFree;
			private int firstDimensionality = -1;

			/// <summary>
			/// Write-only alias that goes through MeasurementDimensionality, so the cursor logic
			/// runs too.
			/// </summary>
			internal int Dimensionality { set => MeasurementDimensionality = value; }
			/// <summary>
			/// Gives 0 when terminals is null, which is the state outside a measurement.
			/// </summary>
			public int TerminalCount => terminals?.Count ?? 0;

			public void DeleteMeasurementsSolelyFor(IIfcProductRoot root) 
			{ 
				measurements.DeleteMeasurementsSolelyFor(root);
			}

            public void UpdateMeasurementVisibilities()
            {
	            UpdateMeasurementVisibilities(measurements.GetMeasurements().OfType<DistanceMeasurement>());
            }

			/// <summary>
			/// A distance measurement stays visible only if it relates to at least one shown
			/// quick-load model, by cloud model ID. With no shown models every one is implicitly
			/// hidden. explicitlyHidden is not touched here.
			/// </summary>
			public void UpdateMeasurementVisibilities(IEnumerable<DistanceMeasurement> distanceMeasures)
			{
				var models = planView.Plan.CurrentClusterRenderRoots.OfType<IfcQuickLoad>().Where(ql => ql.Show).Select(rr => rr.CloudModelStringID).ToArray();
				foreach (var distance in distanceMeasures)
				{
					var states = false;
					foreach (var mdl in models)
					{
						if (distance.RevelantToModel(mdl))
						{
							states = true; break;
						}
					}
					distance.ImplicitlyHidden = !states;
				}
			}

            /// <summary>
            /// Non-distance measurements are drawn into the clipped display list. Distance
            /// measurements are drawn into the unclipped one, skipping those hidden implicitly or
            /// explicitly. Each push is paired with a pop before the next list is pushed.
            /// </summary>
            internal void PlaceMeasurements(RenderContext context, DisplayList dListUnclipped, DisplayList dListClipped)
			{
				var planView = context.PlanView;
				var ddc = planView.DDC;
				ddc.PushDisplayList(dListClipped, context);
				
				var nonDistances = measurements.GetMeasurements().Where(node => !(node is DistanceMeasurement));
				foreach (var node in nonDistances)
        		{
	        		// TextureContext is set to each node before it renders, so its texture and
	        		// colour lookups refer to that node.
	        		planView.TexAndColourManager.TextureContext = node;
                    RenderNode(context, node);
				}
				ddc.PopDisplayList(context);

				{
					ddc.PushDisplayList(dListUnclipped, context);
					
					var distances = measurements.GetMeasurements().OfType<DistanceMeasurement>();
					foreach (var distance in distances)
					{
						if(!distance.ImplicitlyHidden && !distance.explicitlyHidden)
						{
							planView.TexAndColourManager.TextureContext = distance;
							RenderNode(context, distance);
						}
					}
					ddc.PopDisplayList(context);
				}
			}

			public void ClearAllMeasurements()
			{
				this.measurements.Clear();
			}

			
			public bool SaveModelMeasurementsToStream(Stream stream, string modelID)
			{
				return measurements.SaveToStream(stream, modelID);
			}

			
			/// <summary>
			/// Visibilities are recomputed after loading, so new distance measurements follow which
			/// models are shown. The loader's result is returned even when it is false.
			/// </summary>
			public bool LoadModelMeasurementsFromStream(Stream stream, string modelID)
			{
				var ret = measurements.LoadFromStream(stream, modelID);

				this.UpdateMeasurementVisibilities();
				planView.RequestRepaint();
				
				return ret;
			}

            /// <summary>
            /// During a measurement this only switches the measurement kind and cursor, keeping the
            /// picked terminals. Any other non-None action makes it return without change. From
            /// None it resets state, deselects everything, shows the measuring buttons, remembers
            /// the clip-tool setting, and starts the pick chain.
            /// </summary>
            internal void StartOrSwitchMeasurement(GizmoPickAction action)
			{
				GizmoPickAction currentAction = planView.CursorAction;
				switch (currentAction)
				{
					case GizmoPickAction.None:
						break;
					case GizmoPickAction.MeasureFree:
					case GizmoPickAction.MeasureHoriz:
					case GizmoPickAction.MeasureVert:
						planView.CursorAction = action;
						lastCircledMeasurementDOF = action;
						// Without terminals the cursor shows only the current dimensionality; with
						// some it shows the first one next to the current.
						if (this.terminals == null || this.terminals.Count == 0)
						{
							planView.SetCursor(planView.CompositeCursor(false, measurementDimensionality, -1), true);
						}
						else
						{
							planView.SetCursor(planView.CompositeCursor(false, this.firstDimensionality, measurementDimensionality), true);
						}
						return;
					default:
						return;
				}
				
				System.Action setUpClick = null;
				System.Func<Tool> startTool = null;
				finishFn = null;
				Plan plan = this.planView.Plan;
                planView.CursorAction = action;
				SelectFeatureTool lastTool = null;
                // A new terminals list marks measuring as active; EndMeasurementMode sets it back
                // to null.
                terminals = new List<MeasureManager.TerminalInfo>();
				selectionMesh = new List<ToolMesh>();
				firstDimensionality = -1;
                var roots = plan.AllRenderRoots.Cast<Node>().ToArray();
                AppRootForm.DeselectAllAllowed(roots, null);

                planView.DDC.dc.ShowMeasurementButtons(true, true, showClearMeasurements);
				wasShowingUserClipTools = plan.Portal.ShowUserClipTools;

				// Runs once now with lastTool null and is handed to each SelectFeatureTool as its
				// callback. It records the tool's snapped terminal and selection mesh, then arms
				// the next pick. It does nothing once terminals is null.
				setUpClick = delegate ()
				{
					if (this.terminals == null)
					{
						return;
					}
					plan.Portal.ShowUserClipTools = false;
					// Accumulating means Ctrl is held, dimensionality is 0 and the action is free
					// measuring. Only then are selection meshes kept and picking goes past two
					// terminals.
					bool accumulate = Tool.ControlPressed && this.MeasurementDimensionality == 0 && this.planView.CursorAction == GizmoPickAction.MeasureFree;
					if (lastTool == null)
					{
						this.planView.SetCursor(planView.CompositeCursor(false, this.measurementDimensionality, -1), true);
					}
					else
					{
						IMeasurementTerminal snapped = lastTool.Snapped;
						if (lastTool.SelectionToolMesh != null)
						{
							// Without accumulating, earlier selection meshes are removed from the
							// measurements, so only the newest is shown.
							if (this.selectionMesh.Count > 0 && !accumulate)
							{
								foreach (ToolMesh toolMesh in this.selectionMesh)
								{
									this.measurements.Remove(toolMesh);
								}
							}
							this.selectionMesh.Add(lastTool.SelectionToolMesh);
							this.measurements.Add(lastTool.SelectionToolMesh);
							this.planView.RequestRepaint();
						}
						if (snapped != null)
						{
							Vector4 worldQuat = plan.Portal.Camera.WorldQuat;
							MeasureManager.TerminalInfo item = new MeasureManager.TerminalInfo
							{
								Terminal = snapped,
								Product = lastTool.Product,
								RepresentativePointSolar = lastTool.RepresentativePointSolar,
								WorldQuat = worldQuat
							};
							this.terminals.Add(item);
							// Without accumulating, the second terminal finishes the measurement.
							// For example, the first pick gives a count of 1 and updates the
							// cursor, and the second gives 2 and calls finishFn. With
							// accumulating, the chain continues.
							if (accumulate || this.terminals.Count != 2)
							{
								this.firstDimensionality = this.measurementDimensionality;
								this.planView.SetCursor(this.planView.CompositeCursor(false, this.firstDimensionality, this.measurementDimensionality), true);
							}
							else
							{
								finishFn.Invoke();
								return;
							}
						}
					}
					// Selection may change between picks only when measuring with dimensionality
					// 3.
					planView.SelectionChangesAllowed = (this.measurementDimensionality == 3);
					planView.StartToolOnNextClick("l", startTool, true);
				};
				
				startTool = delegate ()
				{
					// Each new pick tool gets the current dimensionality and setUpClick, which
					// closes the loop between the two delegates.
					lastTool = new SelectFeatureTool(this.measurementDimensionality, setUpClick);
					return lastTool;
				};

				// For the three measure actions it records a measurement when more than one
				// terminal exists, then ends measuring. Other non-None actions just end measuring,
				// and None does nothing.
				finishFn = () =>
				{
					GizmoPickAction A2 = planView.CursorAction;

					switch (A2)
					{
						case GizmoPickAction.None:
							break;
						default:
							this.EndMeasurementMode();
							break;
						case GizmoPickAction.MeasureFree:
						case GizmoPickAction.MeasureHoriz:
						case GizmoPickAction.MeasureVert:
							if (this.terminals.Count > 1)
							{
								this.FinishMeasurementInner(planView.CursorAction);
							}
							this.EndMeasurementMode();
							break;
					}
				};

				// Called only after startTool and finishFn are assigned, because setUpClick uses
				// both through captured variables.
				setUpClick();
			}

			/// <summary>
			/// True for 0.5 seconds after lastMeasurementEnd is set. For example, 0.3 s later it is
			/// true and 0.6 s later false; it is false if no end was ever recorded.
			/// </summary>
			public bool JustFinishedMeasurement
			{
                get
                {
                    if (this.lastMeasurementEnd == null)
                    {
                        return false;
                    }
                    TimeSpan value = DateTime.Now - this.lastMeasurementEnd.Value;
                    return value.TotalSeconds < 0.5;
                }
            }

			/// <summary>
			/// Restores the clip tools, the cursor and the buttons, drops the terminals and the
			/// temporary selection meshes, and sets CursorAction to None.
			/// </summary>
			internal void EndMeasurementMode()
			{
				planView.Plan.Portal.ShowUserClipTools = this.wasShowingUserClipTools;
				planView.DontWaitForClickAnyMore();
				planView.RevertCursor();
                terminals = null;
				
				foreach (var toolMesh in selectionMesh)
				{
					measurements.Remove(toolMesh);
				}
				selectionMesh.Clear();

                planView.CursorAction = GizmoPickAction.None;
                View.RunAccessingDC(() => planView.DDC.dc.ShowMeasurementButtons(measurementsEnabledInThisApp, false, showClearMeasurements), true);
                planView.RequestRepaint();
                // The end time is recorded only if selection changes were blocked and a tool is
                // active; selection changes are then allowed again.
                if (!planView.SelectionChangesAllowed)
                {
                    if (planView.tool != null)
                    {
                        this.lastMeasurementEnd = new DateTime?(DateTime.Now);
                    }
                    planView.SelectionChangesAllowed = true;
                }
            }

            /// <summary>
            /// Works only while a measure action is active. It calls finishFn when more than one
            /// terminal was picked, then EndMeasurementMode.
            /// </summary>
            internal void EndTapeMeasure()
            {
	            GizmoPickAction currentAction = planView.CursorAction;
	            switch (currentAction)
	            {
		            default:
			            return;
		            case GizmoPickAction.MeasureFree:
		            case GizmoPickAction.MeasureHoriz:
		            case GizmoPickAction.MeasureVert:
			            if (terminals.Count > 1)
			            {
				            finishFn();
			            }

			            EndMeasurementMode();
			            break;
	            }
            }

            private View planView;
            private Measurements measurements;
            private List<MeasureManager.TerminalInfo> terminals;
            private bool showClearMeasurements;
            private bool measurementsEnabledInThisApp;
            private bool wasShowingUserClipTools;
            /// <summary>
            /// Set by StartOrSwitchMeasurement and shared by the pick callback and EndTapeMeasure.
            /// </summary>
            private System.Action finishFn;
            private DateTime? lastMeasurementEnd;
            /// <summary>
            /// Meshes shown while picking; they are added to measurements only for the session and
            /// removed on end or replacement.
            /// </summary>
            private List<ToolMesh> selectionMesh = new List<ToolMesh>();
            /// <summary>
            /// Starts at 3, which StartOrSwitchMeasurement uses to allow selection changes between
            /// picks.
            /// </summary>
            private int measurementDimensionality = 3;
        }
    }
}

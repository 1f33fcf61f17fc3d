/*
 * Splits IFC products (IfcStub) into pieces, either along grid fractions, by cutting with other
 * products, or along freehand cutting lines, and holds the view state, constructor and product
 * lookups of the Plan.View control. The scripted split calls do their work inside RunAccessingDC.
 * Each builds a ProductSplitDefinition subclass, creates its guids against the Plan and passes it
 * to PushSplit, which applies it, rolls it back when asked to, and records it on the source stub's
 * SplitDefinitions. Interactive splits live as a single ProductSplitDefinition node in the Plan:
 * ManualSplit or FreehandSplit adds it, SetManualSplitFractions and AlignFreehandSplitWithSurface
 * adjust it, ApplyInteractiveSplit commits it and CancelInteractiveSplit removes it. Click-driven
 * steps hook a handler onto the portal's WaitingForClick event, and the handler unhooks itself
 * once a matching stub is picked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using MiviVan;
using Apex.BIM;

namespace Apex
{
	public partial class Plan : Node
	{
		public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
		{
			#region Public BIM methods - always return a new array for remote marshalling to work

			/// <summary>
			/// Returns false, with unifiedProduct set to Guid.Empty, when subProduct does not
			/// resolve to an IfcStub or Unsplit fails. On success the GlobalId of the first stub
			/// from Unsplit is the unified product. Results pass through the locals unified and ret
			/// because a lambda cannot capture an out parameter.
			/// </summary>
			public bool UndoSplitProduct(Guid subProduct, out Guid unifiedProduct)
			{
				Guid unified = Guid.Empty;
				bool ret = false;
				RunAccessingDC(() =>
				{
					unified = Guid.Empty;
					var stub = this.Plan.CombinedQuickLoads.GuidToProduct(subProduct, Meshness.Yes) as IfcStub;
					if (stub == null)
					{
						ret = false;
						return;
					}

					if (!stub.Unsplit(out var stubs))
					{
						ret = false;
						return;
					}

					// First() throws if Unsplit reports success with an empty list.
					unified = stubs.First().GlobalId;
					ret = true;
				}, true);
				unifiedProduct = unified;
				return ret;
			}

			/// <summary>
			/// Returns null when neither axis has any fraction left after sanitizing. Otherwise the
			/// guid is resolved to a stub and handed to Plan.SplitStub, which supplies the result;
			/// a guid that is not a stub arrives there as null.
			/// </summary>
			public Guid[] SplitStub(Guid productID, float[] cutFractions0, float[] cutFractions1, bool local, bool unlessPointless)
			{
				Guid[] ret = null;
				RunAccessingDC(() =>
				{
					// Both axes must be empty to bail out, so one usable axis is enough. For
					// example, {0.5} on axis 0 and nothing on axis 1 still splits.
					if (ProductSplitDefinitionGrid.SanitizeFractions(cutFractions0).Length < 1 &&
						ProductSplitDefinitionGrid.SanitizeFractions(cutFractions1).Length < 1)
					{
						ret = null;
						return;
					}

					IfcStub product = this.Plan.CombinedQuickLoads.GuidToProduct(productID, Meshness.Yes) as IfcStub;
					ret = this.Plan.SplitStub(product, cutFractions0, cutFractions1, local, unlessPointless);
				}, true);
				return ret;
			}

			/// <summary>
			/// Sets up a grid definition with the given rotation and flags, puts cutFractions0 on
			/// axis 0 and cutFractions1 on axis 1, creates its guids against the Plan, then lets
			/// PushSplit apply and record it. It returns null under the same empty-fractions rule
			/// as SplitStub.
			/// </summary>
			public Guid[] SplitProductIntoGrid(Guid product, float[] cutFractions0, float[] cutFractions1, Matrix44 rotationUserWorld, bool localAxes, bool unlessPointless, bool flexiblePlaneCalcs = true)
			{
				Guid[] ret = null;
				RunAccessingDC(() =>
				{
					if (ProductSplitDefinitionGrid.SanitizeFractions(cutFractions0).Length < 1 &&
						ProductSplitDefinitionGrid.SanitizeFractions(cutFractions1).Length < 1)
					{
						ret = null;
						return;
					}

					var split = new Apex.BIM.ProductSplitDefinitionGrid
					{
						SourceGuid = product,
						RotationWorld = rotationUserWorld,
						FlexiblePlaneCalcs = flexiblePlaneCalcs,
						LocalAxes = localAxes
					};
					
					split.SetSplitFractions(0, cutFractions0);
					split.SetSplitFractions(1, cutFractions1);
					split.CreateGuids(this.Plan);

					ret = PushSplit(split, unlessPointless);
				}, true);
				return ret;
			}

			/// <summary>
			/// Returns null when the product is among its own splitters or when there are no
			/// splitters. Each splitter must implement IIfcGlobalID, because the 'as' cast yields
			/// null otherwise and reading GlobalId on it throws. The splitters are enumerated three
			/// times.
			/// </summary>
			public Guid[] SplitProductWithProducts(IfcStub product, IEnumerable<Node> splitters, Apex.BIM.ProductSplitDefinitionByObject.CutAdjustment kind, bool unlessPointless)
			{
				Guid[] ret = null;
				RunAccessingDC(() =>
				{
					if (splitters.Any(n => n == product))
					{
						ret = null;
						return;
					}

					if (splitters.Any() == false)
					{
						ret = null;
						return;
					}

					var split = new Apex.BIM.ProductSplitDefinitionByObject();
					split.CutType = kind;
					split.Cutters = splitters.Select(node => (node as IIfcGlobalID).GlobalId).ToArray();

					split.SourceGuid = product.GlobalId;

					split.CreateGuids(this.Plan);
					ret = PushSplit(split, unlessPointless);
				}, true);
				return ret;
			}

			/// <summary>
			/// Apply yields the new product guids and a success flag. With unlessPointless, a
			/// failed apply is undone and null is returned; without it, a failed apply's result is
			/// returned as is.
			/// </summary>
			public Guid[] PushSplit(Apex.BIM.ProductSplitDefinition split, bool unlessPointless)
			{
				split.OwningPlanView = this;

				bool success;
				Guid[] result = split.Apply(this, out success);

				if (unlessPointless && (!success))
				{
					split.Unapply(this);
					return null;
				}

				// Only a non-empty result is recorded on the source stub's SplitDefinitions and
				// repainted. A null or empty result is returned without recording, and SourceGuid
				// must then resolve to an IfcStub or the cast yields null.
				if ((result != null) && (result.Length > 0))
				{
					(this.Plan.CombinedQuickLoads.GuidToProduct(split.SourceGuid, Meshness.Yes) as IfcStub).SplitDefinitions.Add(split);


					this.RequestRepaint();
				}
				return result;
			}

			/// <summary>
			/// Resolves the guids to stubs, which Cast requires, and gathers their SplitDefinitions
			/// collections; Distinct uses that type's default equality. Exactly one distinct
			/// collection must remain, meaning every product came from the same split source, so
			/// empty input or mixed sources return false before IndividuateFreehandResults runs.
			/// </summary>
			public bool PartitionFreehandSplitResults(Guid[] freehandSplitProducts)
			{
				var apDefs = freehandSplitProducts
					.GuidsToMeshyProducts(this)
					.Cast<IfcStub>()
					.Select(stub => stub.SplitDefinitions)
					.Distinct()
					.ToArray();

				if (apDefs.Length != 1)
				{
					return false;
				}

				return apDefs[0].IndividuateFreehandResults(this.DDC, freehandSplitProducts);
			}

			/// <summary>
			/// After Reverse, the four fixed points run (0.75,0.25), (0.75,0.75), (0.25,0.75),
			/// (0.25,0.25), a square in the middle of the product, and a pointless split is undone.
			/// </summary>
			public Guid[] FreeSplitProductDebugTest(in Guid product, Matrix44 rotationUserWorld, bool localAxes)
			{
				var cuts = new WideVector2[]
				{
					new WideVector2(0.25, 0.25),
					new WideVector2(0.25, 0.75),
					new WideVector2(0.75, 0.75),
					new WideVector2(0.75, 0.25)
				}.Reverse().ToList();

				return FreehandSplitProduct(product, cuts, rotationUserWorld, localAxes, true);
			}

			/// <summary>
			/// Returns null when the guid is not an IfcStub or when the cutting points fail
			/// Validate. Otherwise the freehand definition, sourced from this one product, goes
			/// through PushSplit.
			/// </summary>
			public Guid[] FreehandSplitProduct(Guid product, List<WideVector2> cuts, Matrix44 rotationUserWorld, bool localAxes, bool unlessPointless)
			{
				Guid[] ret = null;
				RunAccessingDC(() =>
				{
					if (!(this.Plan.CombinedQuickLoads.GuidToProduct(product, Meshness.Yes) is IfcStub source))
					{
						ret = null;
						return;
					}

					var split_freehand = new Apex.BIM.ProductSplitDefinitionFreehand
					{
						SourceGuid = product,
						SourceGuids = new Guid[] { product },
						RotationWorld = rotationUserWorld,
						OwningPlanView = this
					};

					split_freehand.SetCuttingPoints(cuts.ToArray());
					if (!split_freehand.Validate())
					{
						ret = null;
						return;
					}

					split_freehand.CreateGuids(this.Plan);
					ret = PushSplit(split_freehand, unlessPointless);
				}, true);
				return ret;
			}
			#endregion
			#region Events
			public event EventHandler SelectionChange;
			public event EventHandler OnRenderStarting;

			public event EventHandler SelectionPlacementChanged;
			#endregion
			private bool contextMenuEnabled = true;

			#region Unity
			public Unity Unity
			{
				get { return this.unity; }
			}
			/// <summary>
			/// True only when a Unity instance exists and is in UnityOnly mode; the null check on
			/// the field comes before the property is read.
			/// </summary>
			public bool JustUnity
			{
				get { return unity != null && Unity.CurrentMode == Unity.Mode.UnityOnly; }
			}
			#endregion
			public void OnSelectionPlacementChanged() //C# probably won't create a remote event handler without this trampoline
			{
				SelectionPlacementChanged?.Invoke(this, EventArgs.Empty);
			}

			bool manualSelectionChangesAllowed = true;
			public bool SelectionChangesAllowed
			{
				get { return manualSelectionChangesAllowed; }
				set { manualSelectionChangesAllowed = value; }
			}
			/// <summary>
			/// Repaints only on an actual change, and only when the pending interactive split is a
			/// freehand one; in every other case the flag is just stored.
			/// </summary>
			public bool FreeHandExtendLines
			{
				get
				{
					return freehandExtendLines;
				}

				set
				{
					if (freehandExtendLines != value)
					{
						freehandExtendLines = value;
						if (FindInteractiveSplit() is ProductSplitDefinitionFreehand)
						{
							RequestRepaint();
						}
					}
				}
			}


			/// <summary>
			/// Does nothing when the products lack one common root. Otherwise it builds a freehand
			/// definition aligned with the current camera and, if it validates, applies it. A
			/// failed apply is undone and not recorded; a successful one is recorded on the first
			/// resolved stub. Nothing is added as an interactive node.
			/// </summary>
			public void FreehandSplitNonInteractive(Guid[] productGuids, WideVector2[] cutPoints, bool extend)
			{
				var approot = SameRoot(productGuids);
				if (approot == null)
				{
					return;
				}

				var stubs = new List<IfcStub>();
				foreach (var guid in productGuids)
				{
					if (approot.GuidToProduct(guid, Meshness.Yes) is IfcStub stub)
					{
						stubs.Add(stub);
					}
				}

				var freehand = new ProductSplitDefinitionFreehand
				{
					SourceGuids = productGuids,
					OwningPlanView = this,
				};
				freehand.AlignWithCamera(this);

				freehand.SetCuttingPoints(cutPoints);
				// The extend choice is written to the view's own property, so it stays in effect
				// after this call.
				this.FreeHandExtendLines = extend;
				if (freehand.Validate())
				{
					freehand.CreateGuids(this.Plan);

					freehand.Apply(this, out bool success);

					if (!success)
					{
						freehand.Unapply(plan.PlanView);
						return;
					}

					stubs[0].SplitDefinitions.Add(freehand);
				}
			}

			/// <summary>
			/// Gives the ProductsRoot shared by every guid that resolves to an IfcStub, ignoring
			/// guids that do not resolve. It returns null when two stubs have different roots or
			/// none resolve. For example, two stubs under root A plus one unknown guid give A.
			/// </summary>
			private IIfcProductRoot SameRoot(Guid[] productGuids)
			{
				var root = this.Plan.CombinedQuickLoads;
				IIfcProductRoot approot = null;
				foreach (var guid in productGuids)
				{
					if (root.GuidToProduct(guid, Meshness.Yes) is IfcStub stub)
					{
						var parentApp = stub.ProductsRoot;
						if (approot == null)
						{
							approot = parentApp;
						}
						else if (parentApp != approot)
						{
							return null;
						}
					}
				}

				return approot;
			}

			/// <summary>
			/// Starts an interactive freehand split. Any pending split is cancelled, the camera
			/// zooms to face the stubs, the cursor becomes a cross and a click handler is hooked.
			/// </summary>
			public void FreehandSplit(Guid[] productGuids)
			{
				CancelInteractiveSplit();
				var stubs = new List<IfcStub>();

				var approot = SameRoot(productGuids);
				if (approot == null)
				{
					return;
				}

				foreach (var guid in productGuids)
				{
					if (approot.GuidToProduct(guid, Meshness.Yes) is IfcStub stub)
					{
						stubs.Add(stub);
					}
				}

				var portal = this.Plan.Portal;
				portal.ZoomAndFace(false, stubs);

				// Declared as null first so the delegate can refer to itself when unhooking.
				WaitForClickEventHandler click = null;
				click = delegate (Object p, WaitForClickEventArgs args)
				{
					// While the click chord is incomplete the handler returns a camera tool, so
					// the user can move the camera before choosing.
					if (!args.Chord.Complete)
					{
						args.Return_Tool_AllowCameraWork_or_Null = new AllowCameraWork();
						return;
					}

					var pick = (PickInfo)p;
					// Picks on anything but one of the given products leave the handler hooked, so
					// the next click is tried.
					if (pick.Node is IfcStub stub &&
						productGuids.Contains(stub.GlobalId))
					{
						var candidate = new ProductSplitDefinitionFreehand
						{
							SourceGuids = productGuids,
							OwningPlanView = this
						};

						// The starting cut is a horizontal line across the middle, from (0.1,0.5)
						// to (0.9,0.5).
						candidate.SetCuttingPoints(new WideVector2[] { new WideVector2(0.1, 0.5), new WideVector2(0.9, 0.5) });

						portal.ZoomAndFace(pick, false, stubs);
						candidate.AlignWithCamera(this);

						// Once added to the Plan's nodes, this candidate is what
						// FindInteractiveSplit returns.
						this.Plan.AddNodes(new ProductSplitDefinitionFreehand[] { candidate });

						this.RequestRepaint();
						this.InvokeOrNot(new Action(() => { this.SetCursor(Cursors.Arrow, false); }));

						portal.WaitingForClick -= click;
						portal.CachedPick = pick;
					}
				};

				this.InvokeOrNot(new Action(() => { this.SetCursor(Cursors.Cross, false); }));

				this.Plan.Portal.WaitingForClick += click;
			}

			/// <summary>
			/// Returns the first ProductSplitDefinition among the Plan's nodes, or null when there
			/// is no Plan or no such node.
			/// </summary>
			public ProductSplitDefinition FindInteractiveSplit()
			{
				if (this.Plan is Plan plan)
				{
					return plan.Nodes.OfType<ProductSplitDefinition>().FirstOrDefault();
				}

				return null;
			}

			/// <summary>
			/// A split grid starts square to the product: its placement's axes made unit length
			/// and square to each other.
			/// </summary>
			static Matrix44 GuessInitialSplitOrientation(IfcStub stub) => Matrix.RenormalizeFromXY(stub.ObjectToWorldTransform);

			/// <summary>
			/// Cancels any pending split first, so a null stub still clears it. The grid's
			/// orientation comes from the stub's placement with the translation zeroed.
			/// </summary>
			public void ManualSplit(IfcStub stub)
			{
				CancelInteractiveSplit();
				if (stub == null)
				{
					return;
				}
				Matrix44 rot = GuessInitialSplitOrientation(stub);
				rot.Translation = new Vector3();

				var gridSplit = new Apex.BIM.ProductSplitDefinitionGrid
				{
					RotationWorld = rot,
					SourceGuid = stub.GlobalId
				};

				// The node must be added before SetManualSplitFractions, which finds it through
				// FindInteractiveSplit. Both axes start with DefaultSplitFractions(2).
				this.Plan.AddNodes(new Apex.BIM.ProductSplitDefinitionGrid[] { gridSplit });
				this.SetManualSplitFractions(Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(2), Apex.BIM.ProductSplitDefinitionGrid.DefaultSplitFractions(2));
			}

			/// <summary>
			/// Does nothing unless the pending interactive split is a grid.
			/// </summary>
			public void SetManualSplitFractions(float[] split1Fractions, float[] split2Fractions)
			{
				if (FindInteractiveSplit() is ProductSplitDefinitionGrid gridSplit)
				{
					gridSplit.SetSplitFractions(0, split1Fractions);
					gridSplit.SetSplitFractions(1, split2Fractions);
					this.Plan.PlanView.RequestRepaint();
				}
			}

			/// <summary>
			/// Returns null and leaves the candidate pending when a source guid does not resolve to
			/// an IfcStub, when Validate fails, or when Apply fails. When several sources resolve,
			/// source ends as the last one, and that is where the definition is recorded.
			/// </summary>
			public Guid[] ApplyInteractiveSplit()
			{
				var candidate = FindInteractiveSplit();
				if (candidate == null)
				{
					return null;
				}

				IIfcProductRoot root = this.Plan.CombinedQuickLoads;
				IfcStub source = null;
				foreach (var guid in candidate.SourceGuids)
				{
					if (root.GuidToProduct(guid, Meshness.Yes) is IfcStub stub)
					{
						source = stub;
					}
					else
					{
						return null;
					}
				}
				plan.PlanView.RequestRepaint();

				if (!candidate.Validate())
				{
					return null; //broken freehand
				}

				candidate.CreateGuids(this.Plan);
				Guid[] ret = candidate.Apply(this, out bool success);

				if (!success)
				{
					// Adding before Unapply and removing afterwards runs Unapply with the
					// candidate registered and leaves the source's definitions as they were.
					source.SplitDefinitions.Add(candidate);
					candidate.Unapply(plan.PlanView);
					source.SplitDefinitions.RemoveDefinition(candidate);
					return null;
				}

				source.SplitDefinitions.Add(candidate);
				// Removes the committed candidate from the Plan's nodes; it stays in the source's
				// SplitDefinitions.
				CancelInteractiveSplit();
				return ret;
			}

			/// <summary>
			/// Stops waiting for clicks and clears the cached pick even when there is no candidate.
			/// Only an existing candidate triggers RebuildWorld and removal.
			/// </summary>
			public void CancelInteractiveSplit()
			{
				DontWaitForClickAnyMore();
				this.Plan.Portal.CachedPick = null;

				var candidate = FindInteractiveSplit();
				if (candidate == null)
					return;
				this.Plan.RebuildWorld = true;
				this.Plan.RemoveNodes(new Apex.BIM.ProductSplitDefinition[] { candidate });
			}

			/// <summary>
			/// Without a pending freehand split, SurfacePicked is raised at once. Otherwise it
			/// waits for a click on one of the split's source stubs, faces the camera to the pick
			/// (unroll passed on), realigns the split, then unhooks, restores the arrow cursor and
			/// raises SurfacePicked.
			/// </summary>
			public void AlignFreehandSplitWithSurface(bool unroll)
			{
				if (!(FindInteractiveSplit() is Apex.BIM.ProductSplitDefinitionFreehand gridSplit))
				{
					InvokeOrNot(new Action(() => { SurfacePicked?.Invoke(this, EventArgs.Empty); }));
					return;
				}


				WaitForClickEventHandler click = null;
				click = delegate (Object p, WaitForClickEventArgs args)
				{
					if (!args.Chord.Complete)
					{
						args.Return_Tool_AllowCameraWork_or_Null = new AllowCameraWork();
						return;
					}

					var pick = (PickInfo)p;
					if (pick.Node is IfcStub stub &&
						gridSplit.SourceGuids.Contains(stub.GlobalId))
					{
						var v = this.Plan.Portal;
						v.ZoomAndFace(pick, unroll, gridSplit.SourceStubs(this.Plan));
						gridSplit.AlignWithCamera(this);

						RequestRepaint();

						v.WaitingForClick -= click;

						InvokeOrNot(new Action(() =>
						{
							this.SetCursor(Cursors.Arrow, false);
							SurfacePicked?.Invoke(this, EventArgs.Empty);
						}));
					}
				};

				InvokeOrNot(new Action(() => { this.SetCursor(Cursors.Cross, false); }));


				this.Plan.Portal.WaitingForClick += click;
			}

			/// <summary>
			/// Turning this on applies the drag bindings; turning it off leaves the bindings as
			/// they are.
			/// </summary>
			public bool DebugKeysEnabled
			{
				get => debugKeysEnabled;
				set
				{
					debugKeysEnabled = value;
					if (value)
					{
						this.CameraBindings.ApplyDragBindings();
					}
				}
			}

			public bool IsInApexMDI => (this.TopLevelControl as ApexMDI) != null;

			public bool Building { get; set; }

			/// <summary>
			/// Full bounds, not the working area, of the screen that Screen.FromControl picks for
			/// this control.
			/// </summary>
			public Size MonitorRes
			{
				get
				{
					return Screen.FromControl(this).Bounds.Size;
				}
			}

			//  make sure that objects are not re-entered while in the critical code region
			public static bool PreventingReentrancy { get { return preventReentrancy > 0; } }

			/// <summary>
			/// Spins, yielding with Thread.Sleep(0), until the prevention count drops to zero;
			/// there is no timeout.
			/// </summary>
			public void ReentrancyTest()
			{
				while (PreventingReentrancy)
				{
					Thread.Sleep(0);
				}
			}

			//  this is the thread safe interlocked call for enabling prevention
			public static void PreventReentrancy(bool prevent)
			{
				if (prevent) { Interlocked.Increment(ref preventReentrancy); } else { Interlocked.Decrement(ref preventReentrancy); }
			}

			public AppRootForm RootForm
			{
				get { return CreateRootForm(); }
			}
			/// <summary>
			/// Creates the root form on first use and caches it. It takes ApexMDI's form when an
			/// instance exists, else a new AppRootForm.
			/// </summary>
			public AppRootForm CreateRootForm()
			{
				if (rootForm != null)
					return rootForm;

				if (ApexMDI.Instance != null)
				{
					rootForm = ApexMDI.Instance.RootForm;
				}
				else
				{
					rootForm = new AppRootForm();
				}

				return rootForm;
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			[ApexResource(123)]
			internal float AmbientShadow
			{
				get { return ambientShadow; }
				set
				{
					if (ambientShadow == value)
						return;
					ambientShadow = value;
					var portal = this.Plan?.Portal;
					if (portal != null)
					{
						portal.ForgetAmbientRenderTargets();
						RequestRepaint();
					}
				}
			}

			public event EventHandler PerspectiveChange;

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public bool PerspectiveWanted
			{
				get { return perspectiveWanted; }
				set
				{
					perspectiveWanted = value;
					PerspectiveChange?.Invoke(this, EventArgs.Empty);
					RequestRepaint();
				}
			}

			/// <summary>
			/// Repaints only when the mode actually changes.
			/// </summary>
			internal ViewPort3D.RenderMode RenderMode
			{
				get { return renderMode; }
				set
				{
					if (renderMode != value)
					{
						renderMode = value;
						RequestRepaint();
					}
				}
			}

			[ApexResource(106)]
			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public bool DebugText
			{
				get { return showDebugText; }
				set
				{
					if (showDebugText != value)
					{
						showDebugText = value;
						RequestRepaint();
					}
				}
			}

			public byte StencilDefault
			{
				get { return 5; }
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public Plan Plan
			{
				get { return plan; }
				protected set { plan = value; }
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public DDC DDC
			{
				get { return threadDDC; }
				private set { threadDDC = value; }
			}

			public float FocusDotUserScaling
			{
				get { return focusDotUserScaling; }
				set { focusDotUserScaling = value; }
			}

			public float DPIMagnification
			{
				get { return dpiMagnification; }
			}

			[DontSerializeTest]
			private IDC dc
			{
				// Null when no DDC exists yet.
				get { return threadDDC?.dc; }
			}

			public Size RenderSize { get; set; }

			/// <summary>
			/// Where, in pixels, the paper of a 2D plan starts within the render.
			/// </summary>
			public Vector2 RenderOffset { get; set; }

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public Tool tool
			{
				get { return activeTool; }
				internal set { activeTool = value; }
			}

			[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
			public TextureLookupManager TexAndColourManager { get; private set; }

			public MeshWrapper ConeMesh
			{
				get { return coneMesh; }
			}
			public MeshWrapper RevolvedThingyMesh
			{
				get { return revolvedThingyMesh; }
			}
			public MeshWrapper SphereMesh
			{
				get { return sphereMesh; }
			}
			public MeshWrapper ClosedCylinderMesh
			{
				get { return closedCylinderMesh; }
			}
			public MeshWrapper OpenCylinderMesh
			{
				get { return openCylinderMesh; }
			}

			public CameraBindings CameraBindings
			{
				get { return cameraBindings; }
			}

			protected internal Plan.MeasureManager MeasurementManager
			{
				get { return measureManager; }
			}

			protected internal Plan.AnimationManager AnimationManager
			{
				get { return animationManager; }
			}

			private PendingCameraState pendingCameraState = new PendingCameraState();
			private float ambientShadow = 0.5f;
			private bool perspectiveWanted = true;
			private float focusDotUserScaling = 1f;
			private float dpiMagnification = 1f;
			private bool refreshContinually = true;
			private CameraBindings cameraBindings = new CameraBindings();
			private SmoothingTimer fpsTimer = new SmoothingTimer();
			private SmoothingTimer tickThreadCrossTimer = new SmoothingTimer();
			private long lastTimestamp = Stopwatch.GetTimestamp();
			private DateTime lastRepaintRequest = DateTime.Now;
			private bool repaintOutstanding = true;
			private int patternDimensionality = 1;
			private float patternScale2 = 4f;
			private float patternScale3 = 25f;
			private float patternSmoothStart = 0.514f;
			private float patternSmoothEnd = 0.515f;
			[DontSerializeTest]
			private StringBuilder pickDebug = new StringBuilder();
			public bool WheelRaiseLowerPerspective = true;
			[DontSerializeTest]
			private DisplayList[] debugDisplayList = new DisplayList[2];
			[DontSerializeTest]
			private int iDebugDisplayListShow = 1;
			private SmoothingTimer cpuTimer = new SmoothingTimer();
			private float skyScale = 64f;
			private SkyType skyType = SkyType.Cube;
			public List<DisplayList> permanentDebugDLists = new List<DisplayList>();
			[DontSerializeTest]
			private Size prevClientExtent = new Size(0, 0);
			public OrthoState orthoState = new OrthoState();

			/// <summary>
			/// Captures the creating thread's SynchronizationContext. In design mode it stops
			/// there, leaving the managers, DDC, texture manager and timer hook unset. Otherwise
			/// the DDC must exist before its dc is created and before the TextureLookupManager that
			/// takes it, and timer_Tick is hooked onto GlobalTimer last.
			/// </summary>
			public View()
			{
				mainSyncContext = SynchronizationContext.Current;
				if (IsDesignMode())
				{
					return;
				}

				RenderSize = this.ClientSize;
				measureManager = new Plan.MeasureManager(this);
				animationManager = new Plan.AnimationManager(this);
				CreateRootForm();
				threadDDC = new DDC();
				RunAccessingDC(() =>
				{
					threadDDC.dc = CreateBaseDC();
				}, true);
				TexAndColourManager = TexAndColourManager ?? new TextureLookupManager(threadDDC, this);
				GlobalTimer.IncRef(new EventHandler(timer_Tick));
			}

			/// <summary>
			/// Ignores a null sender. The mesh collection and debug display list are made on the
			/// first call. Each entry of surfaceTris is a triangle number into inds; triangle 2,
			/// for example, copies inds[6], inds[7] and inds[8]. The narrowed vertices and these
			/// indices are built into a "flood surface" mesh.
			/// </summary>
			private void IfcPreAndPostStats_SignVolumeCreated(object sender, List<int> surfaceTris, List<uint> inds, List<WideVector3> worldVerts)
			{
				if (sender == null)
				{
					return;
				}

				if (signVolumeMeshes == null)
				{
					signVolumeMeshes = new MeshCollection(threadDDC);
					signVolumeDList = NewDebugDisplayList;
				}

				Vector3[] verts = worldVerts.Select(wide => wide.Narrow).ToArray();
				uint[] indices = new uint[surfaceTris.Count * 3];
				int next = 0;
				foreach (int tri in surfaceTris)
				{
					indices[next++] = inds[tri * 3];
					indices[next++] = inds[tri * 3 + 1];
					indices[next++] = inds[tri * 3 + 2];
				}

				MeshEmitter.BuildMeshPossiblySmoothing(signVolumeMeshes, this, verts, indices, null, "flood surface", false);
			}

			/// <summary>
			/// Shorthand that includes overflow products and meshy lookups.
			/// </summary>
			internal IEnumerable<Node> GuidsToProducts(Guid[] guids, IIfcProductRoot productsRoot = null)
			{
				return GuidsToProducts(guids, true, productsRoot, Meshness.Yes);
			}

			/// <summary>
			/// Falls back to CombinedQuickLoads and returns an empty array when no root is
			/// available. With overflows, each guid may yield several products and they are
			/// flattened together; without, each yields at most one. Nulls are dropped, and the
			/// LINQ lookups run only when the caller enumerates.
			/// </summary>
			internal IEnumerable<Node> GuidsToProducts(Guid[] guids, bool includeOverflows, IIfcProductRoot productsRoot, Meshness meshness)
			{
				if (productsRoot == null)
				{
					productsRoot = this.Plan?.CombinedQuickLoads;
				}

				if (productsRoot == null)
				{
					return new Node[0];
				}

				if (includeOverflows)
				{
					return guids
						.SelectMany(guid => productsRoot.GuidToProducts(guid, meshness))
						.Where(found => found != null);
				}

				return guids
					.Select(guid => productsRoot.GuidToProduct(guid, meshness))
					.Where(found => found != null);
			}

			/// <summary>
			/// The type name is resolved against each root's own schema. The HashSet removes guids
			/// found in more than one root, and the result order is unspecified.
			/// </summary>
			public Guid[] GuidsOfType(string ifcType)
			{
				var guids = new HashSet<Guid>();
				foreach (IIfcProductRoot root in this.Plan.AllRenderRoots)
				{
					var type = IfcNode.TypeByName(ifcType, root.RootSchema, true, false);
					foreach (Guid guid in root.GuidsOfType(type, true))
					{
						guids.Add(guid);
					}
				}

				return guids.ToArray();
			}

			/// <summary>
			/// Same lookup as GuidsOfType, but products are collected in a list, so a product
			/// returned by several roots appears more than once.
			/// </summary>
			public INode[] IfcProductsOfType(string ifcType)
			{
				var products = new List<INode>();
				foreach (IIfcProductRoot root in this.Plan.AllRenderRoots)
				{
					var type = IfcNode.TypeByName(ifcType, root.RootSchema, true, false);
					products.AddRange(root.ProductsOfType(type, true));
				}

				return products.ToArray();
			}

			/// <summary>
			/// Both arrays are read from the LateGrid items of the display list that the root's
			/// solid display list pipes into.
			/// </summary>
			public int GetGrids(IfcQuickLoad root, out Guid[] gridGuids, out string[] names)
			{
				DisplayList pipe = root.SolidDisplayList.PipeInto;
				gridGuids = pipe.LateRenderThings.OfType<LateGrid>().Select(grid => grid.id).ToArray();
				names = pipe.LateRenderThings.OfType<LateGrid>().Select(grid => grid.CookedName).ToArray();
				// Guids and names both come from LateGrid items only, so the two arrays match by
				// index; the smaller count is returned.
				return Math.Min(gridGuids.Length, names.Length);
			}
		}
	}
}

/*
 * Places loaded projects in a shared solar coordinate space through clusters, draws the plan
 * through the portal, and handles the view's context-menu commands. Every command handler follows
 * one protocol: a non-null argument is a state query that changes nothing and answers 1 for
 * enabled, CommandFlags.Disabled, or 2 or 3 when the option already matches the current state; a
 * null argument runs the action. Rendering for picking waits until Build has cleared
 * mustBuildWorldNow, which ClearWorld sets again. OnContextMenu fills menuInfo, AddPortalObject
 * reads it, and OnEndContextMenu clears it. OnMarkAsObjectSplitter stores splitters that a later
 * by-object split uses, and Clear tears all of this state down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Text;
using System.Windows.Forms;
using System.Web;
using System.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using System.Windows;
using MiviVan;
using Apex.BIM;
using Microsoft.CSharp;
using Newtonsoft.Json.Schema;
using Newtonsoft.Json.Linq;
using System.CodeDom.Compiler;
using System.Collections;

namespace Apex
{
	public partial class Plan : Node
	{
                /// <summary>
                /// A4 sheet size in millimetres, given in landscape order (width 297, height 210).
                /// </summary>
                public static readonly Vector2 A4Paper = new Vector2(297,210);

                static bool rollOverPick = false;
                public class ProjectData
                {
                    public float Scale { get; set; }
                    public WideVector3 SolarPosition { get; set; }

                    internal ProjectCluster Cluster { get; set; }

                    /// <summary>
                    /// How far the project sits from the centre of its cluster, in solar space.
                    /// </summary>
                    public WideVector3 SolarNudge => Cluster == null ? new WideVector3() : SolarPosition - Cluster.SolarPosition;

                    public ProjectData()
                    {
                    }

                    /// <summary>
                    /// Copies the cluster reference rather than the cluster itself, so the copy and
                    /// the source point at the same ProjectCluster.
                    /// </summary>
                    public ProjectData(ProjectData other)
                    {
                        Scale = other.Scale;
                        SolarPosition = other.SolarPosition;
                        Cluster = other.Cluster;
                    }
                }

                /// <summary>
                /// Groups project nodes that share one solar origin; the ProjectData.Cluster links
                /// in the lookup point back here and must be kept in step when projects move.
                /// </summary>
                public class ProjectCluster
                {
                    public WideVector3 SolarPosition { get; private set; }

                    public bool Empty { get { return !projectStubs.Any(); } }

                    List<Node> projectStubs = new List<Node>();
                    public ProjectCluster(in WideVector3 solarPos)
                    {
                        SolarPosition = solarPos;
                    }

                    public override string ToString()
                    {
                        return string.Format("{0} projects, solar {1}", projectStubs.Count, SolarPosition);

                    }
                    /// <summary>
                    /// Shatters every project node and then sets the list to null, so a second call
                    /// does nothing; Plan.Clear relies on this when several projects share one
                    /// cluster.
                    /// </summary>
                    public void Clear()
                    {
                        if (projectStubs != null)
                        {
                            foreach (var project in projectStubs)
                                project.DisconnectAndShatter();
                            projectStubs = null;
                        }
                    }

                    /// <summary>
                    /// Solar space is world space moved by the cluster's site position.
                    /// </summary>
                    public WideVector3 WorldToSolar(in WideVector3 world) => world + SolarPosition;

                    /// <summary>
                    /// Inverse of WorldToSolar, so a round trip returns the input: world (1,2,3)
                    /// with cluster (100,0,0) goes to solar (101,2,3) and back to (1,2,3).
                    /// </summary>
                    public WideVector3 SolarToWorld(in WideVector3 solar) => solar - SolarPosition;

                    /// <summary>
                    /// Moves this cluster's projects into dest, and points their data at it.
                    /// </summary>
                    public void DumpInto(ProjectCluster dest, Dictionary<Node, ProjectData> projectsLookup)
                    {
                        // Projects missing from projectsLookup still move to dest, but no data
                        // record is repointed for them.
                        foreach (var project in projectStubs)
                        {
                            dest.AddProject(project);
                            if (projectsLookup.TryGetValue(project, out var projectData))
                                projectData.Cluster = dest;
                        }
                        // The source ends up empty, so its Empty turns true once every project has
                        // moved.
                        projectStubs.Clear();
                    }

                    public void AddProject(Node project)
                    {
                        projectStubs.Add(project);
                    }

                    public void RemoveProject(Node project)
                    {
                        projectStubs.Remove(project);
                    }

                    public IEnumerable<IIfcProductRoot> ProductRoots
                    { 
                        // Each project contributes its nearest IIfcProductRoot ancestor, and
                        // Distinct removes repeats, so two projects under one root yield that root
                        // once.
                        get { return projectStubs.Select(project => project.GetAncestral<IIfcProductRoot>()).Distinct();}
                    }
                }

                internal partial class ProjectClusters
                {
                        internal ProjectCluster DefaultCluster
                        {
                            get
                            {
                                // Null when no cluster exists yet.
                                return clusters.FirstOrDefault();
                            }
                        }
                }

                internal ProjectClusters Clusters = new ProjectClusters();

                [DontSerializeTest]
                public Dictionary<Node, ProjectData> ProjectsLookup = new Dictionary<Node, ProjectData>();                
                
                [DontSerializeTest] float paperMagnificationPerspective = 3;

                [DontSerializeTest] MiviVan.IfcAllQuickLoads renderRoots = new IfcAllQuickLoads();

                [DontSerializeTest] IfcProductGuidLookup mergedAwayProducts = new IfcProductGuidLookup(null, true) { ExpectTreeless = true };

                bool transparency = true;
                float transparencyAlpha = 0.5f;

                bool mustBuildWorldNow = true;

                /// <summary>
                /// Resets the records of every display list and flags the world for rebuilding, so
                /// Render skips picking passes until Build runs again.
                /// </summary>
                protected void ClearWorld(DDC ddc)
                {
                    foreach (var displayList in ddc.displayListWrappers)
                    {
                        displayList.Use();
                        // Use() is called first so the reset acts on the display list now in hand.
                        ddc.dc.RecsReset(((DisplayList)displayList).PipeInto.ptr);
                    }
                    mustBuildWorldNow = true;
                }

                /// <summary>
                /// Makes sure each node has its display lists, then clears the rebuild flag so
                /// picking renders can go ahead.
                /// </summary>
                public void Build(RenderContext context)
                {
					foreach (Node node in Nodes) {
						node.EnsureDisplayListsBuilt(context);
					}
                    mustBuildWorldNow = false;
                }

				public void SetTransform(RenderContext context)
				{
					var dc = context.DDC.dc;
					// Built in the order rotate, scale, translate; the order decides whether
					// RenderOffset is itself rotated and scaled.
					var relPaperTrans = Matrix.IdRotateZ(PaperRotation);
					relPaperTrans = relPaperTrans.Scale(PaperMagnification);
					relPaperTrans = relPaperTrans.Translate(PlanView.RenderOffset);
					// Replaces the DC transform outright; Render brackets this call with a push
					// and pop so the change does not outlive the draw.
					dc.Transform = relPaperTrans;
				}

				protected void Render(RenderContext context, bool forPicking, Matrix44? worldToRay = null)
				{
                    // A picking pass over a world that has been cleared but not rebuilt is
                    // skipped, because its display lists hold no records yet.
                    if (forPicking && mustBuildWorldNow)
                        return;

                    if (PlanView == null)
                        return;
                    
                    // These are stored on the plan before the sub-nodes render, so each node can
                    // check whether this pass is for picking and read the ray transform.
                    RenderingForPicking = forPicking;
                    RenderingForPickingWorldToRay = worldToRay;

                    var dc = context.DDC.dc;
                    // This push and the pop below use the same argument and enclose the
                    // SetTransform call.
                    dc.PushTransform(73);
                    {
                        SetTransform(context);
                        RenderAsSubNodes(context, new ViewPort3D[] { Portal });
                    }
                    dc.PopTransform(73);
                }

				int OnAmbientShading(float fraction, object param)
				{
					var planView = this.PlanView;
					// Query mode answers 2 when the shadow already equals this fraction, else 1.
					if (param != null)
					{
						if (planView.AmbientShadow == fraction)
							return 2;
						return 1;
					}
					// The change goes through RunAccessingDC, like the other DC-touching handlers
					// here.
					View.RunAccessingDC(() => planView.AmbientShadow
                    = fraction);
					return 1;

				}

				int OnCompareIfcFiles(object param)
				{
					if (param != null)
						return 1;
					string path1, path2;
					// One dialog is shown twice, so the second prompt keeps the first file's
					// settings; the comparison runs only if both picks are confirmed.
					using (OpenFileDialog fileOpenDlg = new OpenFileDialog())
					{
						fileOpenDlg.CheckFileExists = true;
						fileOpenDlg.DefaultExt      = "*.ifc";
						fileOpenDlg.Title           = "Select first IFC file";

						if (fileOpenDlg.ShowDialog() == DialogResult.OK)
						{						
							path1 = fileOpenDlg.FileName;

							fileOpenDlg.Title = "Select second IFC file";
							if (fileOpenDlg.ShowDialog() == DialogResult.OK)
							{
								path2             = fileOpenDlg.FileName;

								IFCHandler.IfcFileCompare(path1, path2);
							}
						}
					}



					return 1;
				}

				int OnTestSerialization(object param)
				{
					if (param != null)
						return 1;


					IFCHandler.TestSerialization();
					return 1;
				}

				async Task<int> OnFileMerge(object param)
				{


					if (param != null)
						return 1;

					using (OpenFileDialog dlg = new OpenFileDialog())
					{
						dlg.CheckFileExists = true;
						dlg.Title = "Please choose a file to merge in.";
						// Any result other than Cancel counts as a choice here.
						if (dlg.ShowDialog() != DialogResult.Cancel)
						{
							// The last backslash-separated segment of the path is used as the
							// folder name, e.g. "models\site.ifc" gives "site.ifc".
							string folderName = dlg.FileName.Split('\\').Last();
							await View.LoadIfcDocument(dlg.FileName, folderName, "", PlanView,
								true);
						}

					}
					return 1;
				}

				int OnFileUnload(object param)
				{
					if(param != null)
						return 1;

					// Only models whose Show flag is false are unloaded, so visible models stay
					// loaded.
					foreach (var ifcRoot in AllRenderRoots.OfType<IfcQuickLoad>())
					{
						if (ifcRoot.Show == false)
							PlanView.UnloadModel(ifcRoot);
					}

					return 1;
				}

				
				int OnMultisampling(int times, object param)
				{
					var dc = PlanView.DDC.dc;
					if (param != null)
					{
						int samples = 0;
						int maxSamples = 0;
						// Both counts are read inside RunAccessingDC and copied out to locals, and
						// the checks below then run on those copies.
						View.RunAccessingDC(() => {
							samples = dc.Samples;
							maxSamples = dc.MaxSamples;
						});
						if (samples == times)
							return 2;
						// A request above the device maximum, e.g. 8 samples when MaxSamples is 4,
						// disables that menu entry.
						if (maxSamples < times)
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
						this.Plan.Portal.SetMultisampling(times, dc));
					return 1;
				}

				int OnSetBackgroundColour(object param)
				{
					if (param != null)
						return 1;

					View.RunAccessingDC(() =>
					{
						// Runs inside DC access, and the colour dialog opens from within that
						// call; the portal is written only if the colour changed.
						int oldColour = this.Portal.BackgroundColour;
						int newColour = PickRGB(oldColour);
						if (newColour != oldColour)
							this.Portal.BackgroundColour = newColour;
					});
					// Returns 0 after running, not the 1 that its query mode returns.
					return 0;
				}

				/// <summary>
				/// Static, so custom colours picked in one dialog show up in every later one for
				/// the life of the process.
				/// </summary>
				static int[] customColours = new int[0];


				internal static int PickRGB(int oldColour)
				{
					int newColour;
					using (var colorPicker = new ColorDialog())
					{
						colorPicker.AllowFullOpen = true;
						colorPicker.AnyColor = true;
						colorPicker.Color = System.Drawing.Color.FromArgb(oldColour);
						colorPicker.CustomColors = customColours;
						colorPicker.FullOpen = true;
						colorPicker.SolidColorOnly = true;


						// On cancel the old colour comes back with its top byte cleared, e.g.
						// 0xFF336699 becomes 0x00336699.
						if (colorPicker.ShowDialog() == DialogResult.OK)
							newColour = (int)colorPicker.Color.ARGB();
						else
							newColour = oldColour & 0xFFFFFF;
						// Kept whether or not the user confirmed, so custom swatches survive a
						// cancel.
						customColours = colorPicker.CustomColors;
					}
					return newColour;
				}


				int OnShowView(object param)
				{
					if (param != null)
						return 1;
					PlanView.RootForm.ShowView(typeof(View), this);
					return 1;
				}

                [DontSerializeTest]
                public MouseChord currentChord = new MouseChord();

				[DontSerializeTest] internal StringBuilder debugText = new StringBuilder();
				[DontSerializeTest] long firstTimestamp = Stopwatch.GetTimestamp();

				internal int OnEndContextMenu(object menu)
				{
					// Ends the menu session that OnContextMenu began; AddPortalObject reads
					// menuInfo only while a session is open.
					menuInfo = null;
					return 0;
				}

				internal int OnContextMenu(View planView, System.Collections.IList list)
				{
					// Records the menu session, including the position the menu was summoned at,
					// which AddPortalObject uses later.
					menuInfo = new MenuInfo(this);

					// The cast assumes every accessible selected node is an IfcStub.
					List<IfcStub> interactiveStubs = AppRootForm.GetAccessibleSelectedNodes(planView).Cast<IfcStub>().ToList();

					list.Clear();

					if (planView.FindInteractiveSplit() == null)	//no splitting in split mode!
						list.Add(SplitsMenu(interactiveStubs));

					{
						List<TextureLookupManager.TextureUser> interestingTexUsers;

						// These texture users supply the per-type colour, solid, transparent and
						// hidden entries below.
						interestingTexUsers = PlanView.IfcRelevantTextureUsers();

						{
							var orderByAlphaHashName = new TexUserAlphaSorter();
							// The users are sorted once here, so every submenu built from them
							// lists types in the same order.
							interestingTexUsers.Sort(orderByAlphaHashName);
						}

						// Updates the display layer summaries before the menu items are created.
						UpdateDisplayLayerSummaries();

						// Each submenu is a list whose first element is its CommandGroup header;
						// null entries mark breaks between runs of items.
						var setColoursList = new List<object>
							{
								CommandGroup.Colours,
								Command.Background,
                                null
							};

						if (interactiveStubs.Any())
						{
							var hideThis = new SetInstanceColourMenuItem()
							{
								instances = interactiveStubs
							};
							// Index 2 puts the instance item just after Background and before the
							// null, e.g. [Colours, Background, null] becomes [Colours, Background,
							// SetInstanceColour, null].
							setColoursList.Insert(2, new MiviVan.DynaForm.MenuItem(Command.SetInstanceColour, hideThis));
						}

						foreach (var userOrigin in interestingTexUsers)
							setColoursList.Add(new MiviVan.DynaForm.MenuItem(Command.SetTypeColour, userOrigin));

						var visibilitySolid = new List<object>
							{
								CommandGroup.Solid,
								Command.SolidAll, null
							};

						var visibilityTransparent = new List<object>
							{
								CommandGroup.Transparent,
								Command.TransparentAll, null
							};
						var visibilityHidden = new List<object>
							{
								CommandGroup.Hidden,
								Command.HiddenAll, null
							};

						// The three instance items go in only when something is selected, each at
						// index 2 after its "All" command.
						if (interactiveStubs.Any())
						{
							var transparentThis = new TransparentInstanceMenuItem()
							{
								instances = interactiveStubs
							};
							var hideThis = new HideInstanceMenuItem()
							{
								instances = interactiveStubs
							};
							var solidThis = new SolidInstanceMenuItem()
							{
								instances = interactiveStubs
							};

							visibilityHidden.Insert(2, new MiviVan.DynaForm.MenuItem(Command.HideInstance, hideThis));
							visibilityTransparent.Insert(2, new MiviVan.DynaForm.MenuItem(Command.TransparentInstance, transparentThis));
							visibilitySolid.Insert(2, new MiviVan.DynaForm.MenuItem(Command.SolidInstance, solidThis));
						}

						// Collects the high-volume opening and space types so they can be listed
						// after the other types.
						var interestingTexUsers2 = new List<TextureLookupManager.TextureUser>();
						foreach (var userOrigin in interestingTexUsers)
						{
							var ct = (ClassID)userOrigin.classID;
							switch (ct)
							{
								//split outlier types to a lower level, due to high volume
								case ClassID.IfcOpeningElement:
								case ClassID.IfcSpace:
								case ClassID.IfcOpeningElement4:
								case ClassID.IfcSpace4:
									interestingTexUsers2.Add(userOrigin);
									break;
								default:
									visibilitySolid.Add(new MiviVan.DynaForm.MenuItem(Command.SolidLayer, userOrigin));
									visibilityTransparent.Add(new MiviVan.DynaForm.MenuItem(Command.TransparencyLayer, userOrigin));
									visibilityHidden.Add(new MiviVan.DynaForm.MenuItem(Command.HiddenLayer, userOrigin));
									break;
							}

						}
						// When any such types exist, one extra null goes on each visibility
						// submenu, followed by their entries.
						if (interestingTexUsers2.Any())
						{
							visibilitySolid.Add(null);
							visibilityTransparent.Add(null);
							visibilityHidden.Add(null);

							foreach (var userOrigin in interestingTexUsers2)
							{
								visibilitySolid.Add(
									new MiviVan.DynaForm.MenuItem(Command.SolidLayer, userOrigin));
								visibilityTransparent.Add(new MiviVan.DynaForm.MenuItem(Command.TransparencyLayer, userOrigin));
								visibilityHidden.Add(new MiviVan.DynaForm.MenuItem(Command.HiddenLayer, userOrigin));
							}
						}

						// Submenus are passed as arrays, while single commands are added directly
						// as items.
						list.Add(visibilitySolid.ToArray());

						list.Add(visibilityTransparent.ToArray());
						list.Add(visibilityHidden.ToArray());

						list.Add(setColoursList.ToArray());

						list.Add(Command.TogglePerspective);
						list.Add(Command.ToggleDebugText);
						list.Add(new object[] {
							CommandGroup.AmbientShading,
							Command.AmbientShadingNone,
							Command.AmbientShadingQuarter,
							Command.AmbientShadingHalf,
							Command.AmbientShadingFull,
						});
						list.Add(new object[] {
							CommandGroup.Multisampling,
							Command.MultisamplingX1, Command.MultisamplingX2, Command.MultisamplingX4, Command.MultisamplingX8,
						});
						list.Add(Command.ShowBackFaces);
						return 1;
					}
				}

				List<object> SplitsMenu(List<IfcStub> products)
				{
					List<object> result = new List<object>
					{
						CommandGroup.Split,

						new MiviVan.DynaForm.MenuItem(Command.GridSplitSelectedGlobal,
						products),

						new MiviVan.DynaForm.MenuItem(Command.GridSplitSelectedLocal,
						products),

						new MiviVan.DynaForm.MenuItem(Command.MarkAsObjectSplitter,
						products),


						new MiviVan.DynaForm.MenuItem(Command.SplitByObjectMiddles,
						products),

						new MiviVan.DynaForm.MenuItem(Command.SplitByObjectSides,
						products),

						new MiviVan.DynaForm.MenuItem(Command.UnsplitSelected,
						products),

						new MiviVan.DynaForm.MenuItem(Command.MergeSplits,
						products),

						new MiviVan.DynaForm.MenuItem(Command.UnmergeSplits,
						products), null,

						Command.SaveSplits, Command.LoadSplits, null,
						Command.ClearSplits, Command.GenerateCrossSection
					};
					return result;
				}

				int OnTogglePerspective(object test)
				{
					ViewPort3D port = Portal;
					if (test != null)
					{
						// No portal disables the entry; otherwise 3 means perspective is on and 1
						// means it is off.
						if (port == null) return CommandFlags.Disabled;
						else if (port.Perspective) return 3;
						else return 1;
					}
					else
					{
						// Execution assumes the query step found a portal.
						port.Perspective = !port.Perspective;
						return 0;
					}
				}
				int OnShowBackFaces(object test)
				{
					ViewPort3D port = Portal;
					if (test != null)
					{
						// Same query scheme as OnTogglePerspective: 3 when back faces are shown, 1
						// when not.
						if (port == null) return CommandFlags.Disabled;
						else if (port.ShowBackFaces) return 3;
						else return 1;
					}
					else
					{
						port.ShowBackFaces = !port.ShowBackFaces;
						return 0;
					}
				}

				int OnSaveModelTransforms(object test)
				{
					// Disabled while an interactive split is active.
					if (test != null)
					{
						return PlanView.FindInteractiveSplit() != null ? CommandFlags.Disabled : 1;
					}

					foreach (IIfcProductRoot rootPart in AllRenderRoots)
					{
						// Only IfcQuickLoad roots have metadata to save; other root types are
						// skipped.
						var quickLoad = rootPart as IfcQuickLoad;
						if (quickLoad != null)
							quickLoad.modelMetaData.SaveToMetaTest(rootPart, false);
					}

					// This returns CommandFlags.Disabled after doing the work, as the other action
					// handlers in this file do after running.
					return CommandFlags.Disabled;
				}

				int OnLoadModelTransforms(object test)
				{
					if (test != null)
					{
						return PlanView.FindInteractiveSplit() != null ? CommandFlags.Disabled : 1;
					}

					// For each quick-loaded root with saved metadata, the stored ModelToWorld
					// becomes its simulated transform, which ApplySimulation then puts into
					// effect.
					foreach (IIfcProductRoot rootPart in AllRenderRoots)
					{
						var quickLoad = rootPart as IfcQuickLoad;
						if (quickLoad != null)
						{
							string projectCloudModelUID;
							var metaData = MetaData.LoadTestFile(quickLoad, out projectCloudModelUID).GetDataNode<Apex.BIM.ModelMetaData>();
							// Roots with no saved metadata keep their current transform.
							if (metaData != null)
							{
								quickLoad.SimulatedModelToWorld = metaData.ModelToWorld;
								quickLoad.ApplySimulation();
							}
						}
					}

					return CommandFlags.Disabled;
				}

				/// <summary>
				/// Cuts each selected product with the splitters recorded by an earlier
				/// OnMarkAsObjectSplitter call, so marking must come first.
				/// </summary>
				int OnByObjectSplitSelected(List<IfcStub> products, object test, ProductSplitDefinitionByObject.CutAdjustment cut)
				{
					if (test != null)
					{
						return products.Any() ? 1 : CommandFlags.Disabled;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var product in products)
						{
							PlanView.SplitProductWithProducts(product, markedAsObjectSplitters, cut, true);
						}
					});
					return CommandFlags.Disabled;
				}

				List<IfcStub> markedAsObjectSplitters = new List<IfcStub>();
				//mark splits for later used, rather than  using the list of immediate stubs to be split
				int OnMarkAsObjectSplitter(List<IfcStub> products, object test)
				{
					if (test != null)
					{
						return products.Any() ? 1 : CommandFlags.Disabled;
					}

					// Copies the list, so later changes to the caller's list leave the marked set
					// as it was.
					markedAsObjectSplitters = new List<IfcStub>(products);
					return CommandFlags.Disabled;
				}

				int OnFreeHandSplitSelected(List<IfcStub> products, object test, bool local)
				{			
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						return products.Any() ? 1 : CommandFlags.Disabled;
					}

					View.RunAccessingDC(() =>
					{
						foreach (var product in products)
						{
							// An element that is not an IfcStub becomes null here.
							var stub = product as IfcStub;
							Matrix44 instTrans = (Matrix44)Matrix.Identity;
							// In local mode the cut transform is a 90° X rotation times the stub's
							// object-to-world transform; in global mode it is the identity.
							if (local)
								instTrans =
									(Matrix44)(
										Matrix.IdRotateX(90f.DegreesToRadians())
										* ((Matrix)stub.ObjectToWorldTransform));

							PlanView.FreeSplitProductDebugTest(stub.GlobalId, instTrans, local);
						}

					});

					return CommandFlags.Disabled;
				}

				int OnGridSplitSelected(List<IfcStub> products, object test, bool local)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						return products.Any() ? 1 : CommandFlags.Disabled;
					}

					View.RunAccessingDC(() =>
					{
						// Asks for a grid of 2 parts on the first axis and 3 on the second for
						// every selected product.
						int s = 2;
						int o = 3; 

						foreach (var product in products)
						{
							SplitStub(product as IfcStub, s, o, local, true);
						}
					});
					return CommandFlags.Disabled;
				}

				/// <summary>
				/// Turns part counts into cut fractions and passes them to the fraction overload.
				/// </summary>
				System.Guid[] SplitStub(IfcStub stub, int split0Parts, int split1Parts, bool local, 
                    bool unlessPointless)
				{
					var fracs0 = ProductSplitDefinitionGrid.DefaultSplitFractions(split0Parts);
					var fracs1 = ProductSplitDefinitionGrid.DefaultSplitFractions(split1Parts);
					return SplitStub(stub, fracs0, fracs1, local, unlessPointless);
				}

				System.Guid[] SplitStub(IfcStub stub, float[] cuts0, float[] cuts1, bool local, bool unlessPointless)
				{
					Matrix44 instTrans = (Matrix44)Matrix.Identity;
					// Same local/global transform rule as in OnFreeHandSplitSelected.
					if (local)
						instTrans =
							(Matrix44)(
								Matrix.IdRotateX(90f.DegreesToRadians())
								* ((Matrix)stub.ObjectToWorldTransform));

					return PlanView.SplitProductIntoGrid(stub.GlobalId, cuts0, cuts1, instTrans, local, unlessPointless);

				}

				int OnUnsplitSelected(List<IfcStub> products, object test)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						if (products.Count() < 1 || !products.Any())
							return CommandFlags.Disabled;
						// Enabled only if at least one selected stub can be unsplit; null entries
						// are ignored.
						if (!products.Any(stub => stub != null && stub.CanUnsplit()))
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var product in products)
						{
							var stub = product as IfcStub;
							if (stub != null)
							{
								if (stub.CanUnsplit())
								{
									// Looks up the split definition that produced this stub and
									// undoes it; a missing definition is skipped.
									var split = stub.SplitDefinitions.FindDefinitionWithResult(stub.GlobalId);
									split?.Unapply(stub.PlanView);
								}
							}
						}
					});
					return CommandFlags.Disabled;
				}

				int OnUnmergeSplits(List<IfcStub> products, object test)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						if (products.Count() < 1)
							return CommandFlags.Disabled;
						if (!products.Any(stub => stub.CanUnmerge()))
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var product in products)
						{
							var stub = product as IfcStub;
							// The out result of Unmerge is discarded.
							if (stub != null)
								stub.SplitDefinitions.Unmerge(stub, out _);
						}
					});
					return CommandFlags.Disabled;
				}

				int OnMergeSplits(List<IfcStub> products, object test)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						// Merging needs at least two products, and all of them must share one root
						// in this plan.
						if (products.Count() < 2)
							return CommandFlags.Disabled;
                        if(!IfcStub.SameRoot(products, PlanView.Plan))
                            return CommandFlags.Disabled;
                        return 1;
					}

					View.RunAccessingDC(() =>
					{
						// Products are turned into their GUIDs before merging.
						var guids = products.ProductsToGuids().ToArray();
						PlanView.MergeProducts(guids, true);
					});
					return CommandFlags.Disabled;
				}

				int OnClearSplits(object test)
				{
					var render = PlanView;
					if (test != null)
					{
						if (render.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						// Disabled when no render root holds any split definitions.
						if (AllRenderRoots.All(rr => rr.SplitDefinitions.Count == 0))
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var rr in AllRenderRoots)
							rr.SplitDefinitions.UnapplyAll(render, true);
					});
					return CommandFlags.Disabled;
				}

				int OnSaveSplits(object test)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var rr in AllRenderRoots)
							rr.SplitDefinitions.SaveToCloudMeta(rr.CloudModelStringID, PlanView);
					});
					return CommandFlags.Disabled;
				}

				int OnLoadSplits(object test)
				{
					if (test != null)
					{

						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						foreach (var rr in AllRenderRoots)
						{
							bool loaded;
							// Each root that fails gets its own message box, so the other roots
							// still load; the loaded flag is not used.
							if (!rr.SplitDefinitions.LoadFromCloudMeta(PlanView, rr.CloudModelStringID, out loaded))
								System.Windows.Forms.MessageBox.Show("Load splits failed for project " + rr.CloudModelStringID);
						}
					});
					return CommandFlags.Disabled;
				}

				int OnSplitSelected(List<IfcStub> products, object test)
				{
					// The splitter line is looked up before the query check, so an absent line
					// disables the command.
					var splitter = Line2D.FindSplitter(this);
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						if (!products.Any())
							return CommandFlags.Disabled;
						if (splitter == null)
							return CommandFlags.Disabled;
						return 1;
					}

					View.RunAccessingDC(() =>
					{
						splitter.SplitNodes(PlanView.DDC, products);
						// After splitting, the splitter lines are removed so the plan leaves split
						// mode.
						CancelSplit(Portal);
					});
					return CommandFlags.Disabled;
				}
				int OnCancelSplit(object test)
				{
					if (test != null)
					{
						if (PlanView.FindInteractiveSplit() != null)
							return CommandFlags.Disabled;
						return 1;
					}
					View.RunAccessingDC(() =>
					{
						var f = PlanView.RootForm;
						// The root form's line handler gets zero vectors before the split lines
						// are cleared.
						f.OnLine(true, new Vector3(), new Vector3());
						CancelSplit(Portal);
					});
					return CommandFlags.Disabled;
				}


				void CancelSplit(ViewPort3D portal)
				{
					// Works only on the first ViewPort2D; with none there is nothing to remove.
					var vp2 = portal.Nodes.OfType<ViewPort2D>().FirstOrDefault();
					if (vp2 != null)
					{
						// Rebuilds the node array without any Line2D and marks the 2D viewport for
						// rebuilding.
						vp2.Nodes = vp2.Nodes.Where(n => !(n is Line2D)).ToArray();
						vp2.NeedsRebuild = true;
					}
				}

				int OnToggleDebugText(object test)
				{
					var f = PlanView;
					if (test != null)
					{
						// 3 when debug text is on, 1 when off.
						if (f.DebugText) return 3;
						else return 1;
					}
					else
					{
						f.DebugText = !f.DebugText;
						return 0;
					}
				}

				private int AddPortalObject(object test, AddPortalObjectFn addFn)
				{
					var portal = Portal;
					if (test != null)
					{
						if (portal == null) return CommandFlags.Disabled;
						else return 1;
					}
					else
					{
						// The summon position comes from menuInfo, which is set only between
						// OnContextMenu and OnEndContextMenu; the node is added only if that
						// position maps onto the portal's XY plane.
						if (portal.PickToObjectSpaceXY(menuInfo.SummonPickPos, (Matrix44)Matrix.Identity, out Vector2 objpos))
						{
							var newNode = addFn(portal, objpos);
							if (newNode != null)
							{
								portal.AddNodes(newNode);
								Selection = new[] { newNode };
								portal.RebuildWorld = true;
							}
						}
						// Returns 1 whether or not a node was added.
						return 1;
					}
				}
				private int AddPortalObject(object test, AddPortal2dObjectFn addFn)
				{
					var portal = Portal;
					if (test != null)
					{
						if (portal == null) return CommandFlags.Disabled;
						return 1;
					}

					// Unlike the 3D overload, this one creates the 2D viewport when it is missing
					// and passes the raw summon position without mapping it.
					var vp2 = portal.Nodes.OfType<ViewPort2D>().FirstOrDefault();
					if (vp2 == null)
					{
						vp2 = new ViewPort2D(PlanView);
						portal.AddNodes(vp2);
					}
					Node newNode = addFn(vp2, menuInfo.SummonPickPos);
					if (newNode != null)
					{
						vp2.AddNodes(newNode);
						Selection = new[] { newNode };
						vp2.NeedsRebuild = true;
					}
					return 1;

				}


				/// <summary>
				/// The layer set through the "All" commands, plus a per-texture-user layer map.
				/// </summary>
				[DontSerializeTest] DisplayLayer allVisibilityLayer = DisplayLayer.Solid;
				[DontSerializeTest] Dictionary<TextureLookupManager.TextureUser, DisplayLayer> displayLayer =
					 new Dictionary<TextureLookupManager.TextureUser, DisplayLayer>();

				internal void MouseWheelTowardsScreen(float notches)
				{
					// Only stores the wheel amount; other code acts on it.
					this.notches = notches;
				}

				void ShedSlowLoads()
				{
					// ToArray takes a snapshot, so shattering and removal do not change the
					// collection being looped over.
					var sheddable = Doc.Nodes.OfType<IfcFileSection>().ToArray();
					foreach (var sheddableRoot in sheddable)
						sheddableRoot.DisconnectAndShatter();
					Doc.RemoveNodes(sheddable);
				}

				internal void Clear()
				{
					// Clears clusters and menu and split state first, then the projects, then
					// loaded content.
					Clusters.Clear();
					perspectiveCluster = null;
					orthoCluster = null;
					menuInfo = null;
					markedAsObjectSplitters = null;


					{
						// Each project's cluster is cleared and unlinked; a cluster shared by
						// several projects is emptied on the first visit and skipped afterwards.
						foreach (var clusterProject in ProjectsLookup)
						{
							if (clusterProject.Value.Cluster != null)
								clusterProject.Value.Cluster.Clear();
							clusterProject.Value.Cluster = null;
						}
						ProjectsLookup.Clear();
					}

					// Shuts down the combined quick loads on this view's DDC, then removes the
					// file sections from the document.
					CombinedQuickLoads.ShutDown(PlanView.DDC);

					ShedSlowLoads();
				}
		}
}

/*
 * Answers product queries and drives display state for the plan view, all keyed by product GUIDs.
 * The filter builders each return a Func<Node, bool>, and FilterGuids resolves GUIDs to nodes and
 * keeps the GUIDs whose nodes pass. The show, solidify and growth-simulation methods either send a
 * packet when unity is set or change the local nodes directly. Local changes can be grouped
 * between paired batch calls, so that display-list work is finished once at the end. The rest
 * converts points, planes, lines and spheres between world, solar and flipped-solar coordinates,
 * which differ by the current cluster's solar offset and a negated Y.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MiviVan;

namespace Apex  // begin Apex
{
	public partial class Plan : Node // begin class Plan
	{
		public partial class View : UserControl, INode, ISerialize, IDCSink, IDisplayRootControl
		{
			#region Filtering conventions

			/// <summary>
			/// Uses each node's containmentTestFlag as scratch state: it is cleared for every
			/// product, set for every node in otherGuids, then products whose flag equals !minus
			/// are kept. For products {a,b,c} and others {b}, minus=false gives [b] and minus=true
			/// gives [a,c]. GUIDs that resolve to no node are dropped, and duplicates in
			/// productGuids stay duplicated.
			/// </summary>
			public Guid[] FilterIntersectionOrMinus(Guid[] productGuids, Guid[] otherGuids, bool minus)
			{
				var wantKept = !minus;
				var quicks = Plan.CombinedQuickLoads;
				foreach (var guid in productGuids)
				{
					var node = quicks.GuidToProduct(in guid);
					if (node != null)
					{
						node.containmentTestFlag = false;
					}
				}
				foreach (var guid in otherGuids)
				{
					var node = quicks.GuidToProduct(in guid);
					if (node != null)
					{
						node.containmentTestFlag = true;
					}
				}
				var accepted = new List<Guid>();
				foreach (var guid in productGuids)
				{
					var node = quicks.GuidToProduct(in guid);
					if (node!=null && node.containmentTestFlag==wantKept)
					{
						accepted.Add(guid);
					}
				}
				return accepted.ToArray();
			}

			/// <summary>
			/// Result holds each GUID once, and the HashSet gives no ordering guarantee for the
			/// output array.
			/// </summary>
			public static Guid[] FilterUnion(Guid[] productGuids, Guid[] otherGuids)
			{
				var result = new HashSet<Guid>();
				foreach (var guid in productGuids)
				{
					result.Add(guid);
				}
				foreach (var guid in otherGuids)
				{
					result.Add(guid);
				}
				return result.ToArray();
			}

			internal Guid[] FilterByTexUser(Guid[] productGuids, TextureLookupManager.TextureUser texUser)
			{
				return FilterGuids(productGuids, TextureUserFilter(texUser));
			}

			public Guid[] FilterByExactTypes(Guid[] productGuids, string[] typeNames, string[] subTypes)
			{
				return FilterGuids(productGuids, ExactTypesFilter(typeNames, subTypes, null));
			}

			public Guid[] FilterByDomains(Guid[] productGuids, string[] domainNames)
			{
				return FilterGuids(productGuids, DomainFilter(domainNames));
			}

			public Guid[] FilterByContainment(Guid[] productGuids, Guid[] containerGuids)
			{
				return FilterGuids(productGuids, ContainmentFilter(containerGuids));
			}

			public Guid[] FilterBySelectedness(Guid[] productGuids, bool selected)
			{
				return FilterGuids(productGuids, SelectednessFilter(selected));
			}

			public Guid[] FilterByVisibility(Guid[] productGuids, bool wantHidden, bool wantTransparent, bool wantSolid)
			{
				return FilterGuids(productGuids, VisibilityFilter(wantHidden, wantTransparent, wantSolid));
			}

			public Guid[] FilterByChildren(Guid[] productGuids, bool withChildren)
			{
				return FilterGuids(productGuids, ChildrenProductsFilter(withChildren));
			}

			/// <summary>
			/// Lazily yields the render roots of the current cluster that hold at least one node
			/// that is both selected and not hidden; a root is yielded at the first match, without
			/// checking its remaining nodes.
			/// </summary>
			public IEnumerable<IfcQuickLoad> ProductRootsWithSelectedVisibleStubs()
			{
				var filter = SelectedAndVisibleFilter(true, true);
				foreach (var root in Plan.CurrentClusterRenderRoots.OfType<IfcQuickLoad>())
				{
					if (root.AllNodes().Any(node => filter(node)))
					{
						yield return root;
					}
				}
			}

			/// <summary>
			/// A GUID can resolve to several nodes through GuidToProducts with Meshness.DontCare,
			/// and it is kept if any one of them passes. The HashSet stops such a GUID from being
			/// added twice. Null productGuids gives an empty array, and a null matchFilter accepts
			/// every resolved node.
			/// </summary>
			public Guid[] FilterGuids(IEnumerable<Guid>? productGuids, Func<Node, bool> matchFilter, IIfcProductRoot? productsRoot = null)
			{
				matchFilter ??= IfcNode => true;
				var result = new HashSet<Guid>();
				if (productGuids != null)
				{
					// With no root given, lookups go through the plan's combined quick loads.
					productsRoot = productsRoot ?? Plan.CombinedQuickLoads;
					foreach (var guid in productGuids)
					{
						foreach (IfcNode node in productsRoot.GuidToProducts(guid, Meshness.DontCare))
						{
							if (node != null && matchFilter(node))
							{
								result.Add(guid);
							}
						}
					}
				}
				return result.ToArray();
			}

			#region Filter components
			/// <summary>
			/// All three criteria must hold, and each component rejects everything when its own
			/// argument is null or empty.
			/// </summary>
			private Func<Node, bool> SeveralThingsFilter(Type[]? types, string[]? subTypes, string[]? domainNames, Guid[]? containerGuids)
			{
				return node =>
					ExactTypesFilter(types, subTypes)(node) && 
					DomainFilter(domainNames)(node) && 
					ContainmentFilter(containerGuids)(node);
			}

			public Func<Node, bool> SelectednessFilter(bool wantSelected)
			{
				return node => node.IsSelected == wantSelected;
			}

			/// <summary>
			/// Visible here means only not hidden, so a transparent node still counts as visible.
			/// </summary>
			public Func<Node, bool> SelectedAndVisibleFilter(bool wantSelected, bool wantVisible)
			{
				return node =>
					node.IsSelected == wantSelected &&
					wantVisible == !(node as IIfcHideable).IsHidden;
			}

			/// <summary>
			/// Hidden is checked first, so a node that is both hidden and transparent answers
			/// wantHidden; only nodes that are neither answer wantSolid.
			/// </summary>
			public Func<Node, bool> VisibilityFilter(bool wantHidden, bool wantTransparent, bool wantSolid)
			{
				return node =>
				{
					var hablet = node as IIfcHideable;
					if (hablet.IsHidden)
					{
						return wantHidden;
					}
					if (hablet.IsTransparent)
					{
						return wantTransparent;
					}
					return wantSolid;
				};
			}

			/// <summary>
			/// Tests whether the node has any child nodes at all, not only product children.
			/// </summary>
			public Func<Node, bool> ChildrenProductsFilter(bool withChildren)
			{
				return node => node.Nodes.Any() == withChildren;
			}

			/// <summary>
			/// The model's product root is looked up once, when the filter is built. If no root is
			/// found the filter rejects every node, even when want is false.
			/// </summary>
			public Func<Node, bool> ModelFilter(in Guid modelID, bool want)
			{
				var root = Plan.CombinedQuickLoads.FindProductRoot(in modelID);
				if (root == null)
				{
					return (node) => false;
				}
				return node =>
				{
					var globalId = (node as IIfcGlobalID).GlobalId;
					return want == root.Contains(in globalId);
				};
			}

			/// <summary>
			/// Resolves the base-class names against the schemas into concrete types, then applies
			/// the exact-type match to them with no subtype restriction.
			/// </summary>
			public Func<Node, bool> BaseClassFilter(string[] ifcTypeNames, MiviVan.IfcFileSchema.gs[]? schemas=null)
			{
				schemas = schemas ?? Plan.CombinedQuickLoads.Schemas();
				return ExactTypesFilter(ClassInfo.MatchBaseClassIfcNamesToSchemaTypes(ifcTypeNames, schemas), null);
			}

			/// <summary>
			/// Defaults to the schemas of the combined quick loads, and maps names and subtype
			/// names to schema types before the match is built.
			/// </summary>
			internal Func<Node, bool> ExactTypesFilter(string[] typeNames, string[]? subTypesIn, MiviVan.IfcFileSchema.gs[]? schemas = null)
			{
				schemas = schemas ?? Plan.CombinedQuickLoads.Schemas();
				var (types, subTypes) = ClassInfo.MapExactIfcNamesToSchemaTypes(typeNames, subTypesIn, schemas);
				return ExactTypesFilter(types, subTypes);
			}

			/// <summary>
			/// The match is by exact type: a stub is judged by the type its RepresentedClassID maps
			/// to, and any other node by its runtime type. A null list for a type accepts any
			/// subtype. A node with no predefined-type string also passes. Otherwise the string
			/// must equal one of the listed subtypes, ignoring case.
			/// </summary>
			static Func<Node, bool> ExactTypesFilter(Type[]? types, string[]? subTypes)
			{
				// No types means no node can match.
				if (types==null || types.Length==0)
				{
					return node => false;
				}

				var hashedTypes = GroupTypeCriteria(types, subTypes);
				return node =>
				{
					var type = (node is IfcStub stub) ? stub.RepresentedClassID.ApexType() : node.GetType();
					if (!hashedTypes.TryGetValue(type, out var subTypeKeyList))
					{
						return false;
					}
					if (subTypeKeyList == null)
					{
						return true;
					}
					var bang = new TextureLookupManager.TextureUser(node);
					string nodeSubTypeName = bang.PredefinedTypeString;
					if (string.IsNullOrEmpty(nodeSubTypeName))
					{
						return true;
					}
					return subTypeKeyList.Any(subTypeString => string.Compare(nodeSubTypeName, subTypeString, true) == 0);
				};
			}

			/// <summary>
			/// Each call wraps the node in a new TextureUser and compares it with texUser through
			/// Equals.
			/// </summary>
			internal static Func<Node, bool> TextureUserFilter(TextureLookupManager.TextureUser texUser)
			{
				return node => {
					var other = new TextureLookupManager.TextureUser(node);
					return texUser.Equals(other);
				};
			}

			/// <summary>
			/// Domains are resolved once when the filter is built; a stub is judged by its
			/// RepresentedType, and any other node by its runtime type.
			/// </summary>
			private Func<Node, bool> DomainFilter(string[]? domainNames)
			{
				if (domainNames == null)
				{
					return node => false;
				}
				var domains = MiviVan.Api.IfcQuery.DomainNamesToDomains(domainNames);
				return node =>
				{
					var stub = node as IfcStub;
					var domain = MiviVan.Api.IfcQuery.GetDomainFromType(stub == null ? node.GetType() : stub.RepresentedType);
					return domains.Contains(domain);
				};
			}

			/// <summary>
			/// A node passes if it or any ancestor resolves from containerGuids. The container
			/// nodes are seeded as true in a dictionary that lives as long as the returned filter,
			/// so later container changes are not seen.
			/// </summary>
			private Func<Node, bool> ContainmentFilter(Guid[]? containerGuids)
			{
				if (containerGuids == null)
				{
					return node => false;
				}
				var contained = new Dictionary<Node,bool>(containerGuids.Length);
				foreach(Node node in ProductGuidExtensions.GuidsToProductsMeshInsensitive(containerGuids,this))
				{
					contained[node] = true;
				}
				Func<Node, bool> _contained = null;
				// Walks up the parents recursively and caches each parent's answer, so siblings
				// reuse the walk already done for shared ancestors. A node with no parent that is
				// not a container answers false.
				_contained = (node) =>
				{
					if (node == null)
					{
						return false;
					}
					if (!contained.TryGetValue(node,out bool result))
					{
						var parent = node.Parent;
						if (parent != null)
						{
							result=_contained(parent);
							contained[parent] = result;
						}
					}
					return result;
				};
				return (node) => _contained(node);
			}
			#endregion

			/// <summary>
			/// Groups subtype criteria by type, pairing subTypes[i] with types[i] and using null
			/// where subTypes runs short. For types [Wall, Wall, Door] and subTypes ["A","B"], Wall
			/// gets ["A","B"] and Door gets [null].
			/// </summary>
			static Dictionary<Type, List<string>?> GroupTypeCriteria(Type[] types, string[]? subTypes=null)
			{
				var hashedTypes = new Dictionary<Type, List<string>?>();
				int n = types.Length;
				int m = subTypes == null ? 0 : subTypes.Length;
				for (int i = 0; i < n; i++)
				{
					if (!hashedTypes.TryGetValue(types[i], out var subTypeList))
					{
						subTypeList = new List<string>();
						hashedTypes[types[i]] = subTypeList;
					}
					subTypeList.Add(i < m ? subTypes[i] : null);
				}
				// A type whose list holds null or "" is set to a null list, which ExactTypesFilter
				// reads as any subtype. In the example, Door becomes null and Wall keeps
				// ["A","B"].
				var removums = new List<Type>();
				foreach (var c in hashedTypes)
				{
					if (c.Value.Count == 0 || c.Value.Contains("") || c.Value.Contains(null))
					{
						removums.Add(c.Key);
					}
				}
				foreach (var k in removums)
				{
					hashedTypes[k] = null;
				}
				return hashedTypes;
			}

			#endregion

			/// <summary>
			/// includeSubclasses picks the base-class match; otherwise only the exact named types
			/// count.
			/// </summary>
			public Guid[] GetProductsOfType(string[] ifcTypeNames, bool includeSubclasses)
			{
				if (includeSubclasses)
				{
					return GetAllProducts(BaseClassFilter(ifcTypeNames, null));
				}
				return GetAllProducts(ExactTypesFilter(ifcTypeNames, null, null));
			}

			/// <summary>
			/// With unity set, the state is sent as a packet; otherwise a null GrowthSimulationTime
			/// on the portal is what turns the simulation off locally.
			/// </summary>
			public void EnableGrowthSimulation(bool enable,float time)
			{
				if (unity != null)
				{
					new WritePacket(PacketCommand.EnableGrowthSimulation, PacketType.Neither)
						.Write(enable)
						.Write(time)
						.Deliver(unity, out _);
				}
				else
				{
					if (enable)
					{
						Plan.Portal.GrowthSimulationTime = time;
					}
					else
					{
						Plan.Portal.GrowthSimulationTime = null;
					}
				}
			}

			public void SetGrowthSimulation(Guid[] ifcGuids,
				Vector3? direction, bool globalAxes,
				IfcStub.GrowthFactor? amount)
			{
				if (unity != null)
				{
					new WritePacket(PacketCommand.SetGrowthSimulation, PacketType.Neither)
						.Write(ifcGuids)
						.Write(in direction)
						.Write(globalAxes)
						.Write(in amount)
						.Deliver(unity, out _);
				}
				else
				{
					// A direction counts only if it is present and not the zero vector; an amount
					// counts only if present and its fraction is not NaN. With neither, nothing
					// changes.
					bool haveNewDir = (direction != null &&
						(direction.Value.X != 0 || direction.Value.Y != 0 || direction.Value.Z != 0)
						);
					bool haveNewAmount = amount != null && !float.IsNaN(amount.Value.fraction);
					if (!haveNewDir && !haveNewAmount)
					{
						return;
					}
					// This is a deferred query, so each loop below resolves the GUIDs again.
					var stubs = ProductGuidExtensions.GuidsToMeshyProducts(ifcGuids,this).OfType<IfcStub>();
					if (haveNewDir)
					{
						// A null argument to SetGrowthSimulationDetails leaves that part of the
						// stub's settings unchanged.
						if (haveNewAmount)
						{
							foreach (var node in stubs)
							{
								node.SetGrowthSimulationDetails(
									amount, direction, globalAxes
									);
							}
						}
						else	// set direction but not speed
						{
							foreach (var node in stubs)
							{
								node.SetGrowthSimulationDetails(
									null, direction, globalAxes
									);
							}
							amount = new IfcStub.GrowthFactor(float.NaN);
						}
					}
					else	// set speed but not axes
					{
						foreach (var node in stubs)
						{
							node.SetGrowthSimulationDetails(
								amount, null, false
								);
						}
						direction = new Vector3();	// no axes
					}
					// Inside an open batch the stubs only join the pending set. Outside one, a
					// batch is opened and closed around them, so they are pushed at once.
					if (batchingGrowthSimulation)
					{
						foreach (var node in stubs)
						{
							batchedGrowthStubs.Add(node);
						}
					}
					else
					{
						BatchGrowthSimulationChanges(true);
						foreach (var node in stubs)
						{
							batchedGrowthStubs.Add(node);
						}
						BatchGrowthSimulationChanges(false);
					}
				}
			}

			/// <summary>
			/// Growth changes pile up in batchedGrowthStubs while batching and are pushed together
			/// when batching ends. A call that repeats the current state is ignored, so starts do
			/// not nest.
			/// </summary>
			public void BatchGrowthSimulationChanges(bool startBatching)
			{
				if (unity != null)
				{
					new WritePacket(PacketCommand.BatchGrowthSimulationChanges, PacketType.Neither)
						.Write(startBatching)
						.Deliver(unity, out _);
				}
				else
				{
					if (batchingGrowthSimulation==startBatching)
					{
						return;
					}
					if (startBatching)
					{
						batchedGrowthStubs = new HashSet<IfcStub>();
					}
					else
					{
						if (batchedGrowthStubs.Any())
						{
							// The callback runs per display list with the mesh indices of the
							// batched stubs. It reads each stub's growth factor and direction into
							// parallel arrays indexed by i, so entry i of every array belongs to
							// indices[i], and it sends them in a single
							// SetDifferentGrowthSimulations call.
							AppRootForm.KeyholeApplyGeneral(batchedGrowthStubs,(dc,dList,primitives)=>
							{
								var indices = primitives.ToArray();
								int quantity = indices.Length;
								var dirs = new Vector3[quantity];
								var fracs = new float[quantity];
								var tstarts = new float[quantity];
								var tends = new float[quantity];
								for (int i = 0 ; i < quantity ; i++)
								{
									var stub = dList.GetNodeFromMeshIndex((uint)indices[i]) as IfcStub;
									stub.GetGrowthSimulationDetails(out IfcStub.GrowthFactor factor,out dirs[i]);
									fracs[i] = factor.fraction;
									tstarts[i] = factor.tStart;
									tends[i] = factor.tEnd;
								}
								dc.SetDifferentGrowthSimulations(dList.ptr,indices,dirs,fracs,tstarts,tends,quantity);
							});
							batchedGrowthStubs = null;
						}
					}
					batchingGrowthSimulation=startBatching;
				}
			}


			#region Visibility

			/// @brief Gets visibility and solidness (but not combined) of mesh node.
			public void GetProductVisibility(in Guid ifcGuid, out bool visible, out bool solid)
			{
				// A GUID that resolves to no hideable mesh product reports both flags as false.
				var stub = ProductGuidExtensions.GuidsToMeshyProducts(new Guid[] { ifcGuid }, this).FirstOrDefault() as IIfcHideable;
				if (stub == null)
				{
					visible = false;
					solid = false;
				}
				else
				{
					visible = !stub.IsHidden;
					solid = !stub.IsTransparent;
				}
			}

			/// <summary>
			/// Calls must pair: batchNesting counts open batches, and only the outermost pair has
			/// an effect. With unity set, a packet goes only when the count moves between zero and
			/// non-zero. Two starts followed by two ends send one packet at the first start and one
			/// at the last end.
			/// </summary>
			public void BatchProductStateChanges(bool batch)
			{
				if (unity != null)
				{
					bool before = batchNesting == 0;
					if (batch)
					{
						batchNesting++;
					}
					else
					{
						batchNesting--;
					}
					var after = batchNesting == 0;
					if (before != after)
					{
						new WritePacket(PacketCommand.BatchProductStateChanges, PacketType.Neither)
							.Write(batch)
							.Deliver(unity, out _);
					}
				}
				else
				{
					if (batch)
					{
						batchNesting++;
						// Locally, the first start creates the collector that show and solidify
						// calls write into. When the count falls back to zero its changes are
						// finished in one pass and it is dropped.
						if (lazyStateChangeDisplayLists == null)
						{
							lazyStateChangeDisplayLists = new DisplayLists();
						}
					}
					else
					{
						batchNesting--;
						if (batchNesting == 0 && lazyStateChangeDisplayLists != null)
						{
							Plan.FinishDisplayListsChanges(
								lazyStateChangeDisplayLists, dc, true);
							lazyStateChangeDisplayLists = null;
						}
					}
				}
			}

			private void ShowProducts(IEnumerable<INode> products, bool show)
			{
				// Inside a batch the changes go to the shared collector; outside one, a temporary
				// collector is finished at once. Nodes that are not IfcStub are skipped.
				var effectiveLazy = lazyStateChangeDisplayLists ?? new DisplayLists();
				foreach (var node in products)
				{
					if (node is IfcStub catPict)
					{
						catPict.SetHidden(!show, effectiveLazy);
					}
				}
				if (lazyStateChangeDisplayLists == null)
				{
					Plan.FinishDisplayListsChanges(effectiveLazy, DDC.dc, true);
				}
			}

			public void ShowProducts(Guid[] guids, bool show)
			{
				if (unity != null)
				{
					new WritePacket(PacketCommand.ShowProducts, PacketType.Neither)
						.Write(show)
						.Write(guids)
						.Deliver(unity, out _);
				}
				else
				{
					ShowProducts(ProductGuidExtensions.GuidsToMeshyProducts(guids, this), show);
				}
			}
			
			public void ShowProductsOfType(string ifcType, bool show)
			{
				var products = GuidsOfType(ifcType);
				ShowProducts(products, show);
			}

			private void SolidifyProducts(IEnumerable<INode> products, bool solid)
			{
				// Follows the same collector rule as ShowProducts, with transparency set to
				// !solid.
				var effectiveLazy = lazyStateChangeDisplayLists ?? new DisplayLists();
				foreach (var node in products)
				{
					if (node is IfcStub catPict)
					{
						catPict.SetTransparent(!solid, effectiveLazy);
					}
				}
				// Outside a batch, the changes are finished and a repaint is requested only if
				// something actually changed.
				if (lazyStateChangeDisplayLists == null && effectiveLazy.Any())
				{
					Plan.FinishDisplayListsChanges(effectiveLazy, DDC.dc, true);
					RequestRepaint();
				}
			}
			
			public void SolidifyProducts(Guid[] guids, bool solid)
			{
				if (unity != null)
				{
					new WritePacket(PacketCommand.SolidifyProducts, PacketType.Neither)
						.Write(solid)
						.Write(guids)
						.Deliver(unity, out _);
				}
				else
				{
					SolidifyProducts(ProductGuidExtensions.GuidsToMeshyProducts(guids, this), solid);
				}
			}
			
			public void SolidifyProductsOfType(string ifcType, bool solid)
			{
				var products = GuidsOfType(ifcType);
				SolidifyProducts(products, solid);
			}


			/// <summary>
			/// Returns null when there are no combined quick loads or the product is not an
			/// IfcStub.
			/// </summary>
			protected IfcStub GuidToMeshNode(in Guid guid, Meshness meshy=Meshness.Yes)
			{
				return Plan.CombinedQuickLoads?.GuidToProduct(in guid, meshy) as IfcStub;
			}


			public Vector3 GetCentreWorld(in Guid guid)
			{
				// An unknown GUID gives the origin rather than null.
				return GuidToMeshNode(in guid)?.GetCentreWorld(dc)
					?? new Vector3(0, 0, 0);
			}

			public IfcStub GuidToPreferablyAggregateProduct(in Guid productID)
			{
				var quicks=Plan?.CombinedQuickLoads;
				if (quicks == null)
				{
					return null;
				}
				// The lookup with Meshness.No is tried first, and a mesh product is used only when
				// that finds no stub.
				return quicks.GuidToProduct(productID, Meshness.No) as IfcStub ??
					quicks.GuidToProduct(productID, Meshness.Yes) as IfcStub;
			}

			/// <summary>
			/// Returns null for a GUID with no matching stub; SetProductScaling ignores such a
			/// GUID.
			/// </summary>
			public Vector3? GetProductScaling(in Guid productID)
			{
				var stub = GuidToPreferablyAggregateProduct(productID);
				if (stub == null)
				{
					return null;
				}
				return stub.GetWorldScaling(dc);
			}

			public void SetProductScaling(in Guid productID, in Vector3 worldScaling)
			{
				var stub = GuidToPreferablyAggregateProduct(productID);
				if (stub == null)
				{
					return;
				}
				stub.SetWorldScaling(DDC.dc, worldScaling);
			}

			/// <summary>
			/// Products are grouped by parent, so each parent gets one RemoveNodes call with all of
			/// its children. A product with no parent is skipped entirely: its mesh is kept and its
			/// GUID stays in the lookup.
			/// </summary>
			public void DeleteProducts(IEnumerable<IfcStub> products)
			{

				var products_ = products.SummaryProducts().ToArray();
				var eviscerables = new Dictionary<Node, List<IfcStub>>();

				foreach (var toGo in products_)
				{
					var parent = toGo.Parent;
					if (parent == null)
					{
						continue;
					}
					else if (eviscerables.TryGetValue(parent, out var cut))
					{
						cut.Add(toGo);
					}
					else
					{
						cut = new List<IfcStub> { toGo };
						eviscerables.Add(parent, cut);
					}

					// Each product drops its mesh, asks for a rebuild and leaves its root's GUID
					// lookup before the parents detach it.
					toGo.ForgetOwnedMesh();
					toGo.CauseRebuild();
					var guid = toGo.GlobalId;
					toGo.ProductsRoot.ProductLookup.RemoveGuid(in guid);

				}
				foreach (var eviscerable in eviscerables)
				{
					eviscerable.Key.RemoveNodes(eviscerable.Value);
				}
				RequestRepaint();

			}

			public void AutoPlaceModel(IfcQuickLoad root)
			{
				Plan.Portal.SetDefaultPlacementForSiteObjectModel(root);
			}

			#endregion


			/// <summary>
			/// Takes the camera position in flipped-solar coordinates and angles in degrees. The
			/// call runs in world space and returns the suggested position in flipped-solar
			/// coordinates again. If Plan is null, the inputs are echoed back and 0 is returned.
			/// </summary>
			public int GetSceneVisibilityFrom(double x, double yUpwards, double z,
				float rollDegrees, float pitchDegrees, float yawDegrees,
				bool perspective, float orthoZoom,
				out double suggestedX, out double suggestedYUpwards, out double suggestedZ,out double suggestedOrthoZoom)
			{
				if (Plan == null)
				{
					suggestedX = x;
					suggestedYUpwards = yUpwards;
					suggestedZ = z;
					suggestedOrthoZoom = orthoZoom;
					return 0;
				}

				// The cluster is saved and put back at the end, so the call leaves
				// Plan.CurrentCluster as it was whatever the steps between do.
				var stashedCluster = Plan.CurrentCluster;

				var solarPos = FlippedSolarToWorld(x, yUpwards, z, true);
				var worldDir = new WideVector3 { Roll = rollDegrees.DegreesToRadians(), Pitch = pitchDegrees.DegreesToRadians(), Yaw = yawDegrees.DegreesToRadians() };
				// Zoom is scaled into internal units and the suggestion scaled back. With
				// zoomCorrection 0.5, a zoom of 2 goes in as 1, and a suggested 1 comes back as 2.
				orthoZoom = orthoZoom * zoomCorrection;

				var clipState = GetSceneVisibilityFrom(in solarPos, in worldDir, perspective, orthoZoom, out WideVector3 worldOutputPosition, out suggestedOrthoZoom);
				suggestedOrthoZoom = suggestedOrthoZoom / zoomCorrection;

				WorldToFlippedSolar(in worldOutputPosition, out suggestedX, out suggestedYUpwards, out suggestedZ);

				Plan.CurrentCluster = stashedCluster;

				return (int)clipState;
			}


			/// <summary>
			/// The solar and world frames differ only by a translation, so the normal is kept and
			/// only the nearest point is moved.
			/// </summary>
			public Plane WorldToSolar(in Plane world)
			{
				var w = world.PointNearestOriginAssumingUnit;
				var solarPoint = WorldToSolar(in w);
				var normal = world.Normal;
				return new Plane(in normal, in solarPoint);
			}

			public Plane SolarToWorld(in Plane solar)
			{
				var s = solar.PointNearestOriginAssumingUnit;
				var worldPoint = SolarToWorld(in s);
				var normal = solar.Normal;
				return new Plane(in normal, in worldPoint);
			}


			/// <summary>
			/// Flipping negates Y on both the normal and the point, so the plane keeps its
			/// orientation in the flipped frame.
			/// </summary>
			public Plane WorldToFlippedSolar(in Plane world)
			{
				var w = world.PointNearestOrigin;
				WorldToFlippedSolar(in w, out double fsx, out double fsy, out double fsz);
				var fsNormal = new WideVector3(world.Normal.X, -world.Normal.Y, world.Normal.Z);
				var fsPoint = new WideVector3(fsx, fsy, fsz);
				return new Plane(in fsNormal, in fsPoint);
			}

			/// <summary>
			/// Negating Y is its own inverse, so the same flip serves in both directions.
			/// </summary>
			public Plane FlippedSolarToSolar(in Plane flippedSolar)
			{
				return SolarToFlippedSolar(flippedSolar);
			}

			public Plane SolarToFlippedSolar(in Plane solar)
			{
				var s = solar.PointNearestOrigin;
				var fsNormal = new WideVector3(solar.Normal.X, -solar.Normal.Y, solar.Normal.Z);
				var fsPoint = new WideVector3(s.X, -s.Y, s.Z);
				return new Plane(in fsNormal, in fsPoint);
			}

			public Plane FlippedSolarToWorld(in Plane flippedSolar)
			{
				var norm = flippedSolar.PointNearestOrigin;
				var fsNormal = new WideVector3(flippedSolar.Normal.X, -flippedSolar.Normal.Y, flippedSolar.Normal.Z);
				var worldPoint = FlippedSolarToWorld(norm.X, norm.Y, norm.Z, false);
				return new Plane(in fsNormal, in worldPoint);
			}


			/// <summary>
			/// Flipped-solar coordinates are solar ones with Y negated: (3, 5, 7) flipped is (3,
			/// -5, 7) in solar.
			/// </summary>
			public WideVector3 FlippedSolarToSolar(double x, double yUpwards, double z)
			{
				return new WideVector3(x, -yUpwards, z);
			}

			public WideVector3 SolarToFlippedSolar(in WideVector3 solar)
			{
				return new WideVector3(solar.x, -solar.y, solar.z);
			}

			/// <summary>
			/// With chooseW2C, the portal picks its world-to-camera setting for this solar point
			/// before the conversion.
			/// </summary>
			public WideVector3 FlippedSolarToWorld(double x, double yUpwards, double z, bool chooseW2C = false)
			{
				var interim = new WideVector3 { x = x, y = -yUpwards, z = z };
				if (chooseW2C)
				{
					Plan.Portal.ChooseWorldToCameraForSolar(Plan, in interim);
				}
				return SolarToWorld(in interim);
			}

			public void WorldToFlippedSolar(in Vector3 world, out double userX, out double userYUpwards, out double userZ)
			{
				var interim = WorldToSolar(in world);
				userX = interim.X;
				userYUpwards = -interim.Y;
				userZ = interim.Z;
			}

			public void WorldToFlippedSolar(in WideVector3 world, out double userX, out double userYUpwards, out double userZ)
			{
				var interim = WorldToSolar(in world);
				userX = interim.X;
				userYUpwards = -interim.Y;
				userZ = interim.Z;
			}

			/// <summary>
			/// World is solar shifted by minus the current cluster's solar position. With offset
			/// (100, 0, 50), solar (110, 2, 50) becomes world (10, 2, 0). With no cluster the
			/// offset is zero, and a NaN offset gives the identity.
			/// </summary>
			public WideMatrix44 SolarToApexWorldMatrix()
			{
				var offsetXYZ = Plan?.CurrentCluster?.SolarPosition ?? new WideVector3();
				if (offsetXYZ.IsAnyNaN)
				{
					return WideMatrix44.Identity();
				}
				return WideMatrix44.Translated((-offsetXYZ));
			}

			/// <summary>
			/// A translation does not change size, so only the centre is converted and the radius
			/// is copied.
			/// </summary>
			public WideSphere SolarToWorld(in WideSphere solar)
			{
				var result = new WideSphere();
				result.Centre = SolarToWorld(solar.Centre);
				result.Radius = solar.Radius;
				return result;
			}

			public WideLine3 WorldToSolar(in WideLine3 world)
			{
				var start = WorldToSolar(world.Start);
				var end = WorldToSolar(world.End);
				var result = new WideLine3(in start, in end);
				return result;
			}

			public WideLine3 SolarToWorld(in WideLine3 solar)
			{
				var start = SolarToWorld(solar.Start);
				var end = SolarToWorld(solar.End);
				return new WideLine3(in start, in end);
			}

			public WideSphere WorldToSolar(in WideSphere world)
			{
				var result = new WideSphere();
				result.Centre = WorldToSolar(world.Centre);
				result.Radius = world.Radius;
				return result;
			}

			/// <summary>
			/// Uses the given cluster's conversion instead of the current cluster's offset.
			/// </summary>
			internal WideSphere WorldToSolar(in WideSphere world, Plan.ProjectCluster cluster)
			{
				var result = new WideSphere();
				result.Centre = cluster.WorldToSolar(world.Centre);
				result.Radius = world.Radius;
				return result;
			}

			public WideVector3 SolarToWorld(in WideVector3 solar) => SolarToApexWorldMatrix().TransformCoord(solar);

			/// <summary>
			/// Inverts the same translation, so SolarToWorld and WorldToSolar undo each other for a
			/// fixed cluster.
			/// </summary>
			public WideVector3 WorldToSolar(in WideVector3 world) => SolarToApexWorldMatrix().Inverted.TransformCoord(world);

			public WideVector3 WorldToSolar(in Vector3 world)
			{
				WideVector3 interim = world.Wide;
				return WorldToSolar(in interim);
			}

			public Matrix44 GetPendingWorldToCamera(bool perspective)
			{
				return pendingCameraState.GetWorldToCamera(perspective);
			}

			/// <summary>
			/// Returns what the pending camera state's Apply reports for the two cameras.
			/// </summary>
			internal bool ApplyPendingCameraState(ICamera perspectiveCamera, ICamera orthoCamera)
			{
				return pendingCameraState.Apply(perspectiveCamera, orthoCamera);
			}

			/// <summary>
			/// Fits the view to the loaded plan: the camera frames the whole scene, at once when
			/// the cameras exist, else at the first render, which places them.
			/// </summary>
			public void AutoFitPlan()
			{
				Plan.BoundingSpherePossiblyChanged = true;
				if (CameraReady())
					RunAccessingDC(() => Plan.Portal.ZoomSceneToFit(dc), true);
				RequestRepaint();
			}

			/// <summary>
			/// True only when Plan, its portal and the portal's camera are all non-null.
			/// </summary>
			internal bool CameraReady()
			{
				return Plan?.Portal?.Camera != null;
			}
		} // end class View
	} // end class Plan

} // end Apex

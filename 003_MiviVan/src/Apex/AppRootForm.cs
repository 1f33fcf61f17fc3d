using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using APEXVERB = System.Int32;
using CMD = System.Int32;
using PARAM = System.Object;
using static Apex.Inval;
using MiviVan;
using static System.Math;

namespace Apex
{
    public class AppRootForm : Form, INode, ISerialize
	{
		internal Inval inval; // things requested by other control regarding repaint
		internal Inval idleinval; // things to be done while idle

		internal INode[] controls;

		private Plan menuPlan; // Menus handled from this Plan

		public Plan MenuPlan
		{
			get { return menuPlan; }
			set { menuPlan = value; }
		}
		private Plan.View planView;
		public Plan.View PlanView { get => planView; internal set => planView = value; }
		/// <summary>Set message inval. This gets cleared when the timer gets called up 
		/// to pass it to IdleUpdate()</summary>
		/// <param name="inval">The reasons to add.</param>
		public void Invalidate(Inval inval)
		{
			this.inval |= inval;
		}

		public AppRootForm()
		{
		}

		public virtual Control ShowView(Type type, object param)
		{
			return this;            // only useful for core views which aren't usually SubApps
		}

		internal virtual void OnTimer()
		{
			// A reason raised since the last tick is passed on at once and also kept in idleinval,
			// so the next quiet tick repeats it with Inval.Idle set. Two ticks with nothing new are
			// needed before idle work stops.
			if (inval != 0)
			{
				Invoke(MSG.IdleUpdate, (int)inval, null);
				idleinval |= inval;
				inval = 0;
			}
			else if (idleinval != 0)
			{
				// The Inval.Idle bit marks this as the delayed idle pass, apart from the immediate one.
				Invoke(MSG.IdleUpdate, (int)idleinval | (int)Inval.Idle, null);
				idleinval = 0;
			}
		}

		internal virtual INode GetActiveView(Control skip)
		{
			return null;
		}


		#region command and selection handling

		public static IEnumerable<Node> GetAccessibleSelectedNodes(Plan.View planView)
		{
			bool isAccessibleSelected(Node node)
			{
				return node.IsSelected && !(node as IIfcHideable).IsHidden
					&& (node as IfcNode).IsAccessible;
			}
			return ProductGuidExtensions.GuidsToMeshyProducts(planView.GetAllProducts(isAccessibleSelected), planView, null);
		}
		internal static int KeyholeDeselectAllAllowedLater(INode[] nodes, List<IfcStub> deselections, object context = null)
		{
			if (nodes == null)
				return 0;

			int nDeselects = 0;
			for (int i = 0, n = nodes.Length; i < n; i++)
			{
				INode node = nodes[i];
				// File sections are skipped themselves, but their children are still walked.
				if (!(node is IfcFileSection) && KeyholeDeselectOneNodeLater(node, deselections, context))
				{
					// Only IfcNode deselections are counted, yet every deselected Node is toggled
					// and its children are always visited.
					if (node is IfcNode)
						++nDeselects;
				}

				nDeselects += KeyholeDeselectAllAllowedLater(node.Nodes, deselections, context);
			}
			return nDeselects;
		}
		internal static int DeselectAllAllowed(INode[] nodes, object context = null)
		{
			if (nodes == null)
				return 0;

			int nDeselects = 0;
			for (int i = 0, n = nodes.Length; i < n; i++)
			{
				INode node = nodes[i];
				if (DeselectOneNode(node, context))
				{
					if (node is IfcNode)
						++nDeselects;
				}

				nDeselects += DeselectAllAllowed(node.Nodes, context);
			}
			return nDeselects;
		}
		internal static bool CanDeselect(Node node)
		{
			return
				IsSelected(node) && !node.AvoidingDeselection;
		}
		internal static bool IsSelected(Node node)
		{
			return node?.IsSelected == true;
		}
		static bool KeyholeDeselectOneNodeLater(INode iNode, List<IfcStub> deselections, object context = null)
		{
			// Nodes flagged AvoidingDeselection stay selected. The selection bit is flipped now,
			// and the display list change waits for KeyholeApplySelections.
			if (iNode is Node node && CanDeselect(node))
			{
				// Don't update display lists in here. We do that in one big batch in KeyholeApplySelections.
				node.ToggleSelectedness();

				if (node is IfcStub stub && stub.SuitableForKeyhole())
				{
					deselections.Add(stub);
				}

				return true;
			}
			return false;
		}
		/// <summary>
		/// Mark a node as selected, collecting it for a later display list update
		/// </summary>
		/// <param name="iNode">The node.</param>
		/// <param name="selections">A list of selections.</param>
		/// <param name="context">Optional context.</param>
		/// <returns>true if done</returns>
		static bool KeyholeSelectOneNodeLater(INode iNode, List<IfcStub> selections, object context = null)
		{
			if (!(iNode is Node node))
				return false;

			// Returning early on an already selected node keeps ToggleSelectedness from
			// deselecting it by mistake.
			if (IsSelected(node))
				return false;
			// Only set selectedness, do not add to display list yet
			node.ToggleSelectedness();

			if (node is IfcStub stub && stub.SuitableForKeyhole())
			{
				selections.Add(stub);
			}

			return true;
		}

		internal static bool DeselectOneNode(INode iNode, object context = null)
		{
			if (CanDeselect(iNode as Node))
			{
				var node = iNode as Node;
				if (node == null)
					return false;

				node.ToggleSelectedness();

				if (node is IfcStub stub)
					stub.AlterDisplayListSelection(false);

				return true;
			}
			return false;
		}


		/// <summary>
		/// Select one node if not selected, toggling selector representation
		/// </summary>
		/// <param name="iNode"></param>
		/// <returns>true if something done, meaning that caller might wish to refresh</returns>
		internal static bool SelectOneNode(INode iNode, object context = null)
		{
			var node = iNode as Node;
			if (IsSelected(node))
				return false;

			// A non-Node input still returns true even though nothing changed.
			node?.ToggleSelectedness();

			if (node is IfcStub stub)
				stub.AlterDisplayListSelection(true);

			return true;
		}

		/// <summary>
		/// Use this for anything or anybody outside this assembly.
		/// Selects or deselects the given products, then updates the display lists
		/// to get the colours changed in the viewport.
		/// </summary>
		/// <param name="products">The products to change.</param>
		/// <param name="select">true to select, false to deselect.</param>
		public static void SetSelectionOfProducts(IEnumerable<INode> products, bool select)
		{
			List<IfcStub> changes = new List<IfcStub>();

			// This does the selection pass, which does all the graph work
			// The changes pass will redisplay just the display lists which contain altered selections, to show our work and be compact
			if (select)
				foreach (INode product in products)
					KeyholeSelectOneNodeLater(product, changes);
			else
				foreach (INode product in products)
					KeyholeDeselectOneNodeLater(product, changes);

			// The changes pass
			{
				KeyholeApplySelections(changes, select);
				return;
			}
		}

		/// <summary>
		/// Selects additional nodes, invoking selectAction on each of them.
		/// Display lists are not updated here.
		/// </summary>
		/// <param name="selectAction">Optional action invoked for each node.</param>
		/// <param name="context">Optional context.</param>
		/// <param name="additionalSelections">The nodes to select.</param>
		internal static void SelectTooGeneral(Action<INode> selectAction, object context, INode[] additionalSelections)
		{
			if (additionalSelections == null)
				return;

			// Display lists are left untouched here. The stubs collected in changes are not
			// applied, so only the selection flags change.
			List<IfcStub> changes = new List<IfcStub>();
			// This does the selection pass, which does all the graph work
			foreach (INode part in additionalSelections)
			{
				selectAction?.Invoke(part);
				KeyholeSelectOneNodeLater(part, changes, context);
			}
		}



		/// <summary>
		/// Deselects everything allowed under the root documents, then selects the replacement nodes,
		/// updating the display lists after each pass.
		/// </summary>
		/// <param name="selectAction">Optional action invoked for each replacement node.</param>
		/// <param name="rootDocs">The roots to deselect under.</param>
		/// <param name="context">Optional context.</param>
		/// <param name="replacementSelections">The nodes to select.</param>
		/// <returns>The number of deselected nodes</returns>
		internal static int SelectTheseDeselectingOthersGeneral(Action<INode> selectAction, INode[] rootDocs,
																object context, INode[] replacementSelections)
		{
			// Each replacement has flag 8192 flipped here and flipped back just before it is
			// selected below, so the bit is set only while the deselect pass runs over the root
			// documents.
			if (replacementSelections != null)
			{
				foreach (var node in replacementSelections)
				{
					if (node is Node)
						(node as Node).flags ^= 8192;
				}
			}

			int nDesel = 0;
			{
				List<IfcStub> deselections = new List<IfcStub>();
				nDesel = KeyholeDeselectAllAllowedLater(rootDocs, deselections, context);
				// Deselections are applied to the display lists before any selection is collected,
				// so one primitive deselected and then selected again ends up shown as selected.
				KeyholeApplySelections(deselections, false);

				if (replacementSelections != null)
				{
					List<IfcStub> selections = new List<IfcStub>();
					foreach (INode part in replacementSelections)
					{
						selectAction?.Invoke(part);
						if (part is Node)
							(part as Node).flags ^= 8192;
						KeyholeSelectOneNodeLater(part, selections, context);
					}

					KeyholeApplySelections(selections, true);
				}
			}
			return nDesel;
		}

		/// <summary>
		/// Updates the selection state of the collected stubs' primitives in their display lists
		/// and requests a repaint.
		/// </summary>
		/// <param name="selections">The stubs whose selection changed.</param>
		/// <param name="select">true to show them selected, false to show them deselected.</param>
		private static void KeyholeApplySelections(List<IfcStub> selections, bool select)
		{
			void _updateList(IDC dc, DisplayList dList, List<int> primitives)
			{
				dc.AlterRenderRecSelections(dList.ptr, primitives.ToArray(), primitives.Count, select);
			}
			KeyholeApplyGeneral(selections,
								_updateList);
		}

		public static void KeyholeApplyGeneral(IEnumerable<IfcStub> selections,
			Action<IDC /*dc*/, DisplayList /*dList*/, List<int> /*primitives*/> _updateList)
		{
			// An empty list returns before First(), which would throw, and before any repaint is
			// requested.
			if (!selections.Any())
				return;

			// All stubs are drawn with the first stub's view and device context; callers pass
			// stubs from one plan view.
			var view = selections.First().PlanView;
			IDC dc = view.DDC.dc;

			// Bucket the primitives by display list beforehand, so each display list is updated once
			Dictionary<DisplayList, List<int>> selectableLists = BucketStubIndicesByDisplayList(selections);
			foreach (var entry in selectableLists)
			{
				DisplayList dList = entry.Key;
				List<int> primitives = entry.Value;
				_updateList(dc, dList, primitives);
			}

			selectableLists.Clear();
			view.RequestRepaint();
		}

		private static Dictionary<DisplayList, List<int>> BucketStubIndicesByDisplayList(
			IEnumerable<IfcStub> stubs)
		{
			var bucket = new Dictionary<DisplayList, List<int>>(16);
			foreach (var stub in stubs)
			{
				// A stub's own primitive is filed under the list its display list pipes into, and
				// each mention adds its cap primitive under that cap's list, so one stub can touch
				// several lists.
				var list = stub.DisplayList.PipeInto;
				if (!bucket.TryGetValue(list, out var indices))
				{
					indices = new List<int>();
					bucket[list] = indices;
				}
				indices.Add(stub.Primitive);
				foreach (IfcStub.Mention dda in stub.Mentions())
				{
					if (!bucket.TryGetValue(dda.capsDList, out indices))
					{
						indices = new List<int>();
						bucket[dda.capsDList] = indices;
					}

					indices.Add((int)dda.capPrimitive);
				}
			}

			return bucket;
		}

		internal static void SelectTheseOnlyExpandingTree(SelectTheseObjectsOnlyExpandTree_Data data)
		{
			Plan plan = data.Portal.GetAncestral<Plan>();
			Plan.View planView = plan.PlanView;
			planView.DDC.dc.ConsoleWriteLine("SelectThisObjectOnlyExpandingTree");
			Guid? first = null;
			// In multi-select mode no selection is changed, but the change is still announced,
			// with a null id.
			if (!planView.IsCookedMultiSelectMode)
			{
				IIfcProductRoot iIfcProductRoot = plan.CombinedQuickLoads;
				List<INode> list = new List<INode>();
				foreach (Node v in data.Selection)
				{
					var stub = v as IfcStub;
					if (stub != null)
					{
						// Each stub's GlobalId is expanded into every meshy product sharing it in
						// the plan's quick loads, and first keeps the id of the first stub seen.
						list.AddRange(iIfcProductRoot.GuidToProducts(stub.GlobalId, Meshness.Yes));
						first = first ?? stub.GlobalId;
					}
				}

				Document document = plan.GetAncestral<Document>();
				SelectTheseDeselectingOthersGeneral(null, new INode[] { document }, null, list.ToArray());
			}

			// The announcement goes through InvokeOrNot, so it can run on the view's own thread.
			planView.InvokeOrNot(() => planView.AnnounceSelectionChange(first));
		}
		#endregion

		#region Core implementations

		// Persistent node collection
		INode[] nodes;

		public virtual INode[] Nodes
		{
			get { return nodes; }
			set { nodes = value; }
		}

		// Persistent node collection
		public virtual void Serialize(Archive ar)
		{
			// On storing, the current Nodes are copied into controls so that the archive writes
			// the live collection.
			if (ar.Storing)
				controls = Nodes;

			ar.Serialize(ref controls);
		}

		#endregion

		public class LineEventArgs : EventArgs
		{
			public bool Cancelled;
			public Vector3 StartPos;
			public Vector3 EndPos;
		}

		public delegate void LineEventHandler(Object sender, LineEventArgs e);

		public event LineEventHandler Line;

		public void OnLine(bool cancelled, in Vector3 startWorld, in Vector3 endWorld)
		{
			if (Line != null)
				Line(this, new LineEventArgs
				{
					Cancelled = cancelled,
					StartPos = new Vector3(startWorld.X, -startWorld.Y, startWorld.Z),
					EndPos = new Vector3(endWorld.X, -endWorld.Y, endWorld.Z)
				});
		}

		// all callers static/command form now
		public static int InvokeCommand(Plan.View planView, Command command, object param)
		{
			return planView.RootForm.Invoke(MSG.Command, command, param);
		}

		public virtual int Invoke(MSG msgType, object ip, object param)
		{
			switch (msgType)
			{
				case MSG.Command:
					{
						// This command is handled here even when no MenuPlan is set; every other
						// command goes to MenuPlan, or gives 0 if there is none.
						if (DynaForm.CommandFromObject(ip) == Command.SelectThisObjectOnlyExpandingTree)
						{
							SelectTheseOnlyExpandingTree(param as SelectTheseObjectsOnlyExpandTree_Data);
						}
						else if (MenuPlan != null)
							return MenuPlan.Invoke(MSG.Command, ip, param);
					}
					break;
				case MSG.ContextMenu:
					{
						// ip must be a Plan.View, because view is dereferenced without a null
						// check.
						var view = ip as Plan.View;
						var plan = view.Plan;
						if (plan != null)
							return plan.Invoke(MSG.ContextMenu, view, param as IList);
					}
					break;
			}
			return 0;
		}

		internal void AddDoc(Document doc)
		{
			if (Nodes == null)
			{
				Nodes = new Document[] { doc };
			}
			else
			{
				// Each add builds a new array, so a reference to the old Nodes array never sees
				// the new document.
				Nodes = Nodes.Concat(new Document[] { doc }).ToArray();
			}
		}

		internal void RemoveDocuments()
		{
			if (Nodes != null)
			{
				// Only Plan entries are cleared before the whole collection is replaced with an
				// empty array, never null.
				foreach (var doc in Nodes.OfType<Plan>())
				{
					doc.Clear();
				}
			}
			Nodes = new INode[] { };
		}
	}

	public class SelectTheseObjectsOnlyExpandTree_Data
	{
		public Node[] Selection { get; set; }
		public Node Portal { get; set; }
	};
}

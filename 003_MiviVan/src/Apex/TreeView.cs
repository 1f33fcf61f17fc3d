/*
 * Draws an owner-painted tree of documents and their nodes in a scrollable control, and handles
 * selection, keyboard navigation, expand/collapse and drag-and-drop reordering. The root documents
 * come from the root form. Painting (and FindAndSelectByID) run CalculateLayout, which fills a
 * per-node cache of descendant heights; YOffsetOf and drawNodes then read that cache, so it is
 * only as fresh as the last layout pass. Hit testing walks the same layout again through Pick and
 * pickTestNodes, which write their results into the pick fields. A mouse press creates a
 * short-lived Tool that turns press, move and release into a selection change or a drag.
 * Application messages arrive through Invoke and go to handlers that return 0 or 1. The selection
 * itself lives in AppRootForm: the view keeps only focusnode and scrolls to it on the next idle
 * update whenever ensurevisible is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using Apex;
using MiviVan;

namespace Apex
{
	[ApexResource(ClassID.TreeView)]
	internal class TreeView : ScrollableControl, INode, ISerialize
	{
		/// <summary>
		/// Tracks one mouse gesture that began on a node's icon or text. It remembers the press
		/// point and whether the node was already selected, so release can choose between toggling
		/// and a plain select, and movement can start a drag.
		/// </summary>
		private class Tool
		{
			internal TreeView view;

			internal INode node;

			private Point point;

			private bool wasSelected;

			private bool ctrl;

			internal void OnMouseDown(MouseEventArgs e)
			{
				point = e.Location;
				// Captured before any selection change, because OnMouseUp acts only on nodes that
				// were already selected when the button went down.
				wasSelected = AppRootForm.IsSelected(node as Node);
				ctrl = Apex.Tool.ControlPressed;
				// An unselected node is selected at press time. An already selected node waits for
				// release, so dragging a multiple selection does not first collapse it to one
				// node.
				if (!wasSelected && node != null)
				{
					// With Control held, only a middle-button press on an IfcStub selects; any
					// other Control press on an unselected node leaves the selection unchanged.
					if (ctrl)
					{
						if (node is IfcStub && e.Button == MouseButtons.Middle)
						{
							IfcStub ifcStub = node as IfcStub;
							if (ifcStub != null && e.Button == MouseButtons.Middle)
							{
								Plan.View planView = ifcStub.PlanView;
								if (planView != null)
								{
									StatsOptions statsOptions = StatsOptions.For(ClassID.Node);
									statsOptions.GenerateStats = false;
									statsOptions.GenerateNetStats = true;
									statsOptions.GenerateBoundingBoxStats = true;
									RenderContext context = new RenderContext(planView.DDC, planView);
									ifcStub.FindMissingQuantities(context, ifcStub.StatsID);
								}
							}
							view.SelectTheseDeselectingOthers(node);
						}
					}
					else
					{
						view.SelectTheseDeselectingOthers(node);
					}
				}
			}

			internal void OnMouseMove(MouseEventArgs e)
			{
				if (node != null)
				{
					int dx = point.X - e.X;
					int dy = point.Y - e.Y;
					// A drag starts only once the pointer is more than 3 pixels from the press
					// point; comparing squared distance with 9 avoids a square root. Moving 2
					// right and 2 down gives 8, so no drag; moving 3 and 1 gives 10, so a drag
					// starts.
					if (dx * dx + dy * dy > 9)
					{
						INode parent = view.FindParent(node);
						if (parent != null)
						{
							// Cleared first so that later move events, and the release, do nothing
							// further for this press.
							node = null;
							// Only the pressed node's selected siblings are dragged. Selected
							// nodes under other parents lose their selection in the next call.
							INode[] selectedSiblings = parent.Nodes.Where((INode p) => AppRootForm.IsSelected(p as Node)).ToArray();
							if (selectedSiblings.Length != 0)
							{
								view.SelectTheseDeselectingOthers(selectedSiblings);
								// indrag tells effect() that the drag started in this control,
								// which is the only case in which a move rather than a copy is
								// offered.
								view.indrag = true;
								try
								{
									// DoDragDrop blocks until the drop ends. Exceptions are
									// swallowed so that indrag is always reset afterwards.
									view.DoDragDrop(new NodesData(selectedSiblings), DragDropEffects.Copy | DragDropEffects.Move);
								}
								catch (Exception)
								{
								}
								view.indrag = false;
							}
						}
					}
				}
			}

			internal void OnMouseUp(MouseEventArgs e)
			{
				// Acts only when the press landed on an already selected node. If the pointer
				// moved far enough to drag, node is null and the release does nothing.
				if (node != null && wasSelected)
				{
					if (ctrl)
					{
						view.ToggleSelectionOneNode(node);
					}
					else
					{
						view.SelectTheseDeselectingOthers(node);
					}
				}
			}

			public Tool()
				: base()
			{
			}
		}

		/// <summary>
		/// The part of a row that a point hit; Nowhere also covers points that hit no row.
		/// </summary>
		private enum TreeNodeArea
		{
			Nowhere,
			PlusMinus,
			Image,
			Text
		}

		/// <summary>
		/// Passed by ref through the FindNodeByID recursion to carry the ID being searched for.
		/// </summary>
		[StructLayout(LayoutKind.Auto)]
		private struct FindState
		{
			public int findID;
		}

		/// <summary>
		/// Where a drop lands relative to dropnode; ChildOf appends after the node's existing
		/// children.
		/// </summary>
		private enum DropAs
		{
			EarlierSiblingOf,
			LaterSiblingOf,
			ChildOf
		}

		/// <summary>
		/// The top-level rows, refilled by FindRootDocuments. The field is null until the handle is
		/// created, and IsEmpty treats null as empty.
		/// </summary>
		private INode[] rootDocuments;

		/// <summary>
		/// Pixel height of each expanded Node's visible descendants. CalculateLayout writes it;
		/// YOffsetOf and drawNodes read it. Zero heights are never stored, so a missing key reads
		/// as collapsed or childless.
		/// </summary>
		private Dictionary<INode, int> descendantsTreePixelsHigh = new Dictionary<INode, int>();

		private Pen dotpen;

		/// <summary>
		/// Input of a hit test; pickTestNodes compares every row against this point and records the
		/// last match in picknode and pickwhere.
		/// </summary>
		private Point pickpoint;

		private INode picknode;

		private TreeNodeArea pickwhere;

		/// <summary>
		/// Client-space Y of the focused row, which OnIdleUpdate uses to scroll that row into view.
		/// </summary>
		private int focusY;

		private INode focusnode;

		private bool hasfocus;

		/// <summary>
		/// Set whenever focus changes; the next OnIdleUpdate scrolls and then clears it.
		/// </summary>
		private bool ensurevisible;

		private bool indrag;

		/// <summary>
		/// Row under the cursor during a drag. Together with dropwhere it tells drawNode which drop
		/// marker to draw.
		/// </summary>
		private INode dropnode;

		private DropAs dropwhere;

		// Where visual styles are not available (e.g. under Mono) the glyphs are drawn as plain boxes.
		private VisualStyleRenderer openedGlyph = VisualStyleRenderer.IsSupported ? new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Opened) : null;

		private VisualStyleRenderer closedGlyph = VisualStyleRenderer.IsSupported ? new VisualStyleRenderer(VisualStyleElement.TreeView.Glyph.Closed) : null;

		/// <summary>
		/// Holds the last TreeView whose handle was created.
		/// </summary>
		private static TreeView instance;

		public static TreeView Instance
		{
			get
			{
				return instance;
			}
			private set
			{
				instance = value;
			}
		}

		/// <summary>
		/// Counters that are reset on each paint and incremented by drawNodes.
		/// </summary>
		private int statsDrawNodesIterations;

		private int statsVerticals;

		private int statsDrawNodesCalls;

		private int statsHorizontals;

		/// <summary>
		/// Pixel sizes scaled from 96-DPI design values by SetSizes.
		/// </summary>
		private int plusMinusBoxPixels;

		private int iconPixels;

		private int childIndentPixels;

		private int itemHeightPixels;

		private Tool tool;

		/// <summary>
		/// Returns the focused node only while it is a Node that is also selected. Setting it
		/// replaces the whole selection with that single node.
		/// </summary>
		private INode SelectedNode
		{
			get
			{
				if (!(focusnode is Node) || !AppRootForm.IsSelected(focusnode as Node))
				{
					return null;
				}
				return focusnode;
			}
			set
			{
				SelectTheseDeselectingOthers(value);
			}
		}

		public override string ToString()
		{
			return ClassInfo.GetClassName(this);
		}

		private void FindRootDocuments()
		{
			List<INode> list = new List<INode>();
			ApexMDI.Instance.RootForm.Invoke(MSG.TreeList, 0, list);
			rootDocuments = list.ToArray();
		}

		public void ExpandAncestors(Node[] inode)
		{
			Invoke(MSG.PropList, PropListAction.ShowItemExpandingAncestors, inode);
		}

		public void Serialize(Archive ar)
		{
		}

		/// <summary>
		/// Unhandled messages return 0. Command handlers treat a non-null param as an
		/// enabled-check: they return 1 without acting.
		/// </summary>
		public int Invoke(MSG cmd, object ip, object param)
		{
			switch (cmd)
			{
			case MSG.IdleUpdate:
				return OnIdleUpdate((int)ip);
			case MSG.TranslateItem:
				// Repaints when ip is zero or its upper 16 bits equal 1; for example, 65541
				// shifted right by 16 gives 1.
				if ((int)ip == 0 || ((int)ip >> 16) == 1)
				{
					Invalidate();
				}
				break;
			case MSG.ContextMenu:
				return OnContextMenu(param);
			case MSG.PropList:
				return OnPropList((PropListAction)ip, param);
			case MSG.Command:
				switch (DynaForm.CommandFromObject(ip))
				{
				case Command.RefreshStats:
					return OnRefreshStats(param);
				case Command.ShowView:
					return OnShowView(param);
				case Command.Translate:
					return OnTranslate(param);
				case Command.FollowTreeReference:
					return OnFollowTreeReference(param);
				case Command.FindIDInTree:
					return OnFindIDInTree(param);
				case Command.LocateIn3D:
					return OnLocateIn3D(param);
				default:
					break;
				}
				break;
			}
			return 0;
		}

		private int OnIdleUpdate(int ip)
		{
			Inval inval = (Inval)ip;
			// Only idle-time updates do any work; the remaining flags then decide what gets
			// refreshed.
			if ((inval & Inval.Idle) == 0)
			{
				return 0;
			}
			if ((inval & (Inval.Names | Inval.Nodes | Inval.Selection | Inval.TreeList)) != 0)
			{
				Invalidate();
				if ((inval & (Inval.Nodes | Inval.TreeList)) != 0)
				{
					// A node or list change may remove the focused node, so focus is dropped;
					// drawNode or PickTestNode then picks the first selected node again.
					focusnode = null;
				}
				if ((inval & Inval.TreeList) != 0)
				{
					FindRootDocuments();
				}
				if ((inval & Inval.Selection) != 0)
				{
					INode activeView = ApexMDI.Instance.RootForm.GetActiveView(this);
					if (activeView != null)
					{
						activeView.Invoke(MSG.PropList, PropListAction.SyncSelect, this);
					}
				}
			}
			if (ensurevisible)
			{
				// Update forces the pending paint now, so focusY and the scroll range reflect the
				// current layout before any scrolling.
				Update();
				ensurevisible = false;
				// The target is the focused row plus 4 pixels above and below. AutoScrollPosition
				// reads back negative, so it is negated before adjusting. For example, focusY =
				// -10 gives a top of -14, and the view scrolls up 14 pixels.
				Rectangle rect = new Rectangle(0, focusY, 0, itemHeightPixels);
				rect.Inflate(0, 4);
				int height = ClientSize.Height;
				Point autoScrollPosition = AutoScrollPosition;
				autoScrollPosition = new Point(-autoScrollPosition.X, -autoScrollPosition.Y);
				if (rect.Top < 0)
				{
					autoScrollPosition.Y += rect.Top;
				}
				else if (rect.Bottom > height)
				{
					autoScrollPosition.Y += rect.Bottom - height;
				}
				AutoScrollPosition = autoScrollPosition;
			}
			return 0;
		}

		private int OnPropList(PropListAction action, object param)
		{
			switch (action)
			{
			case PropListAction.SyncSelect:
				return 0;
			case PropListAction.ShowItemExpandingAncestors:
			{
				// Expands every ancestor of each node, then focuses the first node; an empty array
				// leaves focusnode null.
				Node[] nodes = (Node[])param;
				foreach (Node node in nodes)
				{
					EnsureExpand(FindParent(node));
				}
				focusnode = nodes.FirstOrDefault();
				ensurevisible = true;
				return 0;
			}
			default:
			{
				// Any other action treats param as a list that receives the selected node's type
				// descriptor.
				IList typeDescriptors = (IList)param;
				INode focusRootView = SelectedNode;
				if (focusRootView != null)
				{
					typeDescriptors.Add(ClassInfo.GetTypeDescriptor(focusRootView));
				}
				return 1;
			}
			}
		}

		/// <summary>
		/// The view exposes no children through INode, and assigning them is rejected.
		/// </summary>
		public INode[] Nodes
		{
			get
			{
				return null;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Recurses to the root first so ancestors open from the top down. Nodes that are already
		/// expanded are skipped, because ToggleExpansion would close them.
		/// </summary>
		private void EnsureExpand(INode node)
		{
			if (node != null)
			{
				EnsureExpand(FindParent(node));
				if (!IsExpanded(node))
				{
					ToggleExpansion(node);
				}
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			DoubleBuffered = true;
			Instance = this;
			// Destroying a plan view handle clears the height cache; the next paint rebuilds it.
			Plan.View.HandleDestroy += delegate
			{
				ClearHeightCache();
			};
			dotpen = new Pen(Brushes.Gray, 1f);
			dotpen.DashStyle = DashStyle.Dot;
			AllowDrop = true;
			FindRootDocuments();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			dotpen.Dispose();
			base.OnHandleDestroyed(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			hasfocus = true;
			if (focusnode != null)
			{
				Invalidate();
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			hasfocus = false;
			if (focusnode != null)
			{
				Invalidate();
			}
		}

		private void VerticalDottedLine(Graphics g, int x, int top, int bottom)
		{
			// top & 1 is 0 or 1, so a negative top is clamped to 0 or 1 with its parity kept: -7
			// becomes 1 and -8 becomes 0. bottom is clamped just past the client height in the
			// same way, so clipped segments keep the dotted pen's phase.
			top = Math.Max(top, top & 1);
			bottom = Math.Min(bottom, ClientSize.Height + (bottom & 1));
			g.DrawLine(dotpen, x, top, x, bottom);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (IsEmpty())
			{
				return;
			}
			// Layout is recomputed on every paint, so the height cache is full before drawNodes
			// reads it.
			Point point = startpos();
			int excludingDescendantsOfLast;
			int totalHeight = CalculateLayout(rootDocuments, out excludingDescendantsOfLast);
			int y = point.Y;
			// Setting AutoScrollMinSize can clamp the scroll position when the content shrinks. If
			// the origin moved, this paint's coordinates are stale, so it repaints instead.
			AutoScrollMinSize = new Size(0, totalHeight + itemHeightPixels);
			if (startpos().Y != y)
			{
				Invalidate();
				return;
			}
			if (rootDocuments.Length != 0)
			{
				// The root connector runs from the first root row to the last root row, using the
				// height that excludes the last root's descendants.
				VerticalDottedLine(e.Graphics, point.X + 6, point.Y + 9, point.Y + excludingDescendantsOfLast - 6);
			}
			statsDrawNodesIterations = 0;
			statsVerticals = 0;
			statsDrawNodesCalls = 0;
			statsHorizontals = 0;
			// A result of 0 (roots, parentless or null nodes) leaves focusY as pickTestNodes or an
			// earlier step set it.
			int focusOffset = YOffsetOf(focusnode as Node);
			if (focusOffset != 0)
			{
				focusY = focusOffset + itemHeightPixels + y;
			}
			drawNodes(e.Graphics, ref point, rootDocuments);
		}

		/// <summary>
		/// The drawing origin is the scroll offset plus a 4-pixel margin; AutoScrollPosition is
		/// zero or negative, so scrolling moves rows upward.
		/// </summary>
		private Point startpos()
		{
			Point autoScrollPosition = AutoScrollPosition;
			autoScrollPosition.Offset(4, 4);
			return autoScrollPosition;
		}

		public void ClearHeightCache()
		{
			descendantsTreePixelsHigh.Clear();
		}

		/// <summary>
		/// A missing entry reads as 0 through TryGetValue's default value.
		/// </summary>
		private int GetDescendantsTreePixelsHigh(INode node)
		{
			descendantsTreePixelsHigh.TryGetValue(node, out var value);
			return value;
		}

		/// <summary>
		/// Zero removes the entry, so the dictionary holds only non-empty expanded subtrees.
		/// </summary>
		private void SetDescendantsTreePixelsHigh(INode node, int high)
		{
			if (high == 0)
			{
				if (descendantsTreePixelsHigh.ContainsKey(node))
				{
					descendantsTreePixelsHigh.Remove(node);
				}
			}
			else
			{
				descendantsTreePixelsHigh[node] = high;
			}
		}

		/// <summary>
		/// Returns the height of the rows plus all visible descendants. With 23-pixel rows, three
		/// collapsed nodes give 69 and 69. If the last node is expanded with two collapsed
		/// children, the total is 115 and the excluding value is still 69.
		/// </summary>
		private int CalculateLayout(INode[] nodes, out int excludingDescendantsOfLast)
		{
			int count = nodes.Length;
			int total = itemHeightPixels * count;
			int lastSubtreeHeight = 0;
			for (int i = 0; i < count; i++)
			{
				INode iNode = nodes[i];
				// lastSubtreeHeight ends holding the subtree height of the last node only. The result therefore
				// excludes that node's descendants, which lets the root connector line stop at the
				// last row.
				lastSubtreeHeight = (IsExpanded(iNode) ? CalculateLayout(iNode.Nodes, out var _) : 0);
				// Only Node heights are cached; other INode kinds are recomputed wherever they are
				// needed.
				if (iNode is Node)
				{
					SetDescendantsTreePixelsHigh(iNode, lastSubtreeHeight);
				}
				total += lastSubtreeHeight;
			}
			excludingDescendantsOfLast = total - lastSubtreeHeight;
			return total;
		}

		/// <summary>
		/// Walks the rows in the same order and at the same positions as drawNodes but without
		/// clipping, so hits match what was drawn. It also records the focused row's Y on the way.
		/// </summary>
		private void pickTestNodes(ref Point asp, INode[] nodes)
		{
			foreach (INode iNode in nodes)
			{
				if (iNode == focusnode)
				{
					focusY = asp.Y;
				}
				bool isexpanded = IsExpanded(iNode);
				PickTestNode(asp, iNode, isexpanded);
				asp.Y += itemHeightPixels;
				if (isexpanded)
				{
					asp.X += childIndentPixels;
					pickTestNodes(ref asp, iNode.Nodes);
					asp.X -= childIndentPixels;
				}
			}
		}

		/// <summary>
		/// Recurses up through the parents, adding one row per ancestor plus the rows and cached
		/// subtree heights of earlier siblings. It relies on the cache from the last
		/// CalculateLayout.
		/// </summary>
		private int YOffsetOf(Node find)
		{
			if (find == null)
			{
				return 0;
			}
			Node parent = find.Parent;
			if (parent == null || parent == find)
			{
				return 0;
			}
			int y = YOffsetOf(parent) + itemHeightPixels;
			if (!IsExpanded(parent))
			{
				return y;
			}
			int i = 0;
			for (int count = parent.Nodes.Length; i < count; i++)
			{
				INode iNode = parent.Nodes[i];
				if (iNode == find)
				{
					return y;
				}
				y += itemHeightPixels;
				if (iNode is Node)
				{
					y += GetDescendantsTreePixelsHigh(iNode);
				}
				else
				{
					y += (IsExpanded(iNode) ? CalculateLayout(iNode.Nodes, out var _) : 0);
				}
			}
			return y;
		}

		/// <summary>
		/// Draws rows top down and stops once below the client area. A subtree lying wholly above
		/// the view is skipped but still advances Y by its height.
		/// </summary>
		private void drawNodes(Graphics g, ref Point asp, INode[] nodes)
		{
			statsDrawNodesCalls++;
			int i = 0;
			for (int count = nodes.Length; i < count; i++)
			{
				if (asp.Y > ClientSize.Height)
				{
					break;
				}
				statsDrawNodesIterations++;
				INode iNode = nodes[i];
				Point point = asp;
				asp.Y += itemHeightPixels;
				int subtreeHeight = ((iNode is Node) ? GetDescendantsTreePixelsHigh(iNode) : (IsExpanded(iNode) ? CalculateLayout(iNode.Nodes, out var _) : 0));
				if (subtreeHeight > 0)
				{
					int subtreeBottom = point.Y + subtreeHeight;
					int lineBottom = subtreeBottom;
					// When the children take more than one row, the vertical line stops at the
					// last child's own row rather than at the bottom of that child's descendants.
					if (subtreeHeight > itemHeightPixels)
					{
						Node nnode = iNode.Nodes[iNode.Nodes.Length - 1] as Node;
						lineBottom -= GetDescendantsTreePixelsHigh(nnode);
					}
					// The +8 reaches the middle of the last child's row, where that child's
					// horizontal stub is drawn.
					if (lineBottom + 8 >= 0 && point.Y + itemHeightPixels < ClientSize.Height)
					{
						statsVerticals++;
						int x = point.X + 21;
						int top = point.Y + itemHeightPixels;
						int bottom = lineBottom + 8;
						VerticalDottedLine(g, x, top, bottom);
					}
					if (subtreeBottom + itemHeightPixels >= 0 && point.Y + itemHeightPixels < ClientSize.Height)
					{
						asp.X += childIndentPixels;
						drawNodes(g, ref asp, iNode.Nodes);
						asp.X -= childIndentPixels;
					}
					// Continues below the subtree whether or not the subtree was drawn.
					asp.Y = subtreeBottom + itemHeightPixels;
				}
				// A row is drawn after its children, and only if it overlaps the client area.
				if (point.Y + itemHeightPixels >= 0 && point.Y < ClientSize.Height)
				{
					bool isexpanded = subtreeHeight > 0;
					statsHorizontals++;
					g.DrawLine(dotpen, point.X + 7, point.Y + 8, point.X + 15, point.Y + 8);
					drawNode(g, point, iNode, isexpanded);
				}
			}
		}

		/// <summary>
		/// For example, 144 DPI gives a scale of 1.5: rows become 34 pixels (34.5 truncated), the
		/// box 15 and the icon 24.
		/// </summary>
		private void SetSizes()
		{
			float scale;
			using (Graphics graphics = CreateGraphics())
			{
				scale = graphics.DpiY / 96f;
			}
			plusMinusBoxPixels = (int)(10f * scale);
			iconPixels = (int)(16f * scale);
			childIndentPixels = (int)(16f * scale);
			itemHeightPixels = (int)(23f * scale);
		}

		private void drawNode(Graphics g, Point asp, INode iNode, bool isexpanded)
		{
			Node o = iNode as Node;
			// The row spans the full width so the clip test covers any part of it; rows outside
			// the clip region are skipped.
			Rectangle rowBounds = new Rectangle(0, asp.Y, ClientSize.Width, itemHeightPixels);
			if (!g.IsVisible(rowBounds))
			{
				return;
			}
			bool selected = AppRootForm.IsSelected(o);
			// The first selected row drawn becomes the focus when focus is missing or no longer
			// selected, and it is then scrolled to.
			if (selected && (focusnode == null || !AppRootForm.IsSelected(focusnode as Node)))
			{
				focusnode = iNode;
				ensurevisible = true;
			}
			int x = asp.X;
			if (HasChildNodes(iNode))
			{
				Rectangle bounds = new Rectangle(asp.X + 1, asp.Y + 4, plusMinusBoxPixels, plusMinusBoxPixels);
				var glyph = isexpanded ? openedGlyph : closedGlyph;
				if (glyph != null)
				{
					glyph.DrawBackground(g, bounds);
				}
				else
				{
					// A box with a minus, and a plus while collapsed.
					int middleX = bounds.X + bounds.Width / 2, middleY = bounds.Y + bounds.Height / 2;
					g.DrawRectangle(Pens.Gray, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
					g.DrawLine(Pens.Black, bounds.X + 2, middleY, bounds.Right - 3, middleY);
					if (!isexpanded)
						g.DrawLine(Pens.Black, middleX, bounds.Y + 2, middleX, bounds.Bottom - 3);
				}
			}
			x += itemHeightPixels;
			Image classIcon = ClassInfo.GetClassIcon(iNode);
			if (classIcon != null)
			{
				g.DrawImage(classIcon, x, asp.Y, iconPixels, iconPixels);
			}
			// Text begins after the expander column (one row-height wide), the icon, and a gap of
			// a quarter row.
			x += iconPixels + itemHeightPixels / 4;
			Font font = Font;
			string text = iNode.ToString();
			Size size = TextRenderer.MeasureText(text, font);
			// A minimum width of 5 keeps a highlight and hit area for empty names.
			Rectangle textBounds = new Rectangle(x, asp.Y, Math.Max(5, size.Width), size.Height);
			if (selected)
			{
				g.FillRectangle(hasfocus ? SystemBrushes.Highlight : SystemBrushes.GradientInactiveCaption, Rectangle.FromLTRB(textBounds.Left + 1, textBounds.Top + 1, textBounds.Right, textBounds.Bottom));
			}
			TextRenderer.DrawText(g, text, font, textBounds, (selected && hasfocus) ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis);
			if (focusnode == iNode && hasfocus)
			{
				g.DrawRectangle(dotpen, textBounds);
			}
			if (dropnode != iNode)
			{
				return;
			}
			switch (dropwhere)
			{
			case DropAs.ChildOf:
				g.DrawRectangle(Pens.Black, textBounds);
				break;
			case DropAs.EarlierSiblingOf:
				// The caret is widened to also cover the neighbouring sibling's text width,
				// measured from the same x.
				DrawHorizontalCaret(g, textBounds.Left, textBounds.Top, Math.Max(textBounds.Right, x + TextWidthOfNeighbour(iNode, -1)));
				break;
			case DropAs.LaterSiblingOf:
				DrawHorizontalCaret(g, textBounds.Left, textBounds.Bottom - 1, Math.Max(textBounds.Right, x + TextWidthOfNeighbour(iNode, 1)));
				break;
			}
		}

		/// <summary>
		/// Uses the same geometry as drawNode. Later tests overwrite earlier ones, so text beats
		/// icon. A Text hit stores the node cast to Node, so for other INode kinds the area is Text
		/// with a null node.
		/// </summary>
		private void PickTestNode(Point asp, INode iNode, bool isexpanded)
		{
			Node o = iNode as Node;
			if (AppRootForm.IsSelected(o) && (focusnode == null || !AppRootForm.IsSelected(focusnode as Node)))
			{
				focusnode = o;
				ensurevisible = true;
			}
			if (pickpoint.Y >= asp.Y && pickpoint.Y < asp.Y + itemHeightPixels)
			{
				int x = asp.X;
				if (HasChildNodes(iNode))
				{
					Rectangle plusMinusBounds = new Rectangle(x + 1, asp.Y + 4, plusMinusBoxPixels, plusMinusBoxPixels);
					if (plusMinusBounds.Contains(pickpoint))
					{
						picknode = iNode;
						pickwhere = TreeNodeArea.PlusMinus;
					}
				}
				x += itemHeightPixels;
				Rectangle iconBounds = new Rectangle(x + 1, asp.Y + 1, iconPixels + 3, iconPixels);
				if (iconBounds.Contains(pickpoint))
				{
					picknode = iNode;
					pickwhere = TreeNodeArea.Image;
				}
				x += iconPixels + itemHeightPixels / 4;
				Size size = TextRenderer.MeasureText(iNode.ToString(), Font);
				Rectangle textBounds = new Rectangle(x, asp.Y, Math.Max(5, size.Width), size.Height);
				if (textBounds.Contains(pickpoint))
				{
					picknode = o;
					pickwhere = TreeNodeArea.Text;
				}
			}
		}

		/// <summary>
		/// Draws a 2-pixel-thick line whose ends carry small arrowheads pointing at it.
		/// </summary>
		private void DrawHorizontalCaret(Graphics g, int x1, int y, int x2)
		{
			Pen blackPen = Pens.Black;
			for (int i = 0; i < 2; i++)
			{
				g.DrawLine(blackPen, x1, y, x2, y);
				g.DrawLine(blackPen, x1 - 3, y - 3, x1, y);
				g.DrawLine(blackPen, x1, y, x1 - 3, y + 3);
				g.DrawLine(blackPen, x2 + 3, y - 3, x2, y);
				g.DrawLine(blackPen, x2, y, x2 + 3, y + 3);
				y++;
			}
		}

		/// <summary>
		/// Returns 0 for a root or for a neighbour outside the sibling array; -1 means the previous
		/// sibling and +1 the next.
		/// </summary>
		private int TextWidthOfNeighbour(INode node, int iDirection)
		{
			INode iNode = FindParent(node);
			if (iNode == null)
			{
				return 0;
			}
			INode[] nodes = iNode.Nodes;
			iDirection = Array.IndexOf(nodes, node) + iDirection;
			if (iDirection < 0 || iDirection >= nodes.Length)
			{
				return 0;
			}
			node = iNode.Nodes[iDirection];
			return TextRenderer.MeasureText(node.ToString(), Font).Width;
		}

		/// <summary>
		/// Resets the pick fields and walks every row. picknode is cleared afterwards so no
		/// reference lingers between tests.
		/// </summary>
		private TreeNodeArea Pick(Point p, out INode node)
		{
			node = null;
			if (IsEmpty())
			{
				return TreeNodeArea.Nowhere;
			}
			pickpoint = p;
			picknode = null;
			pickwhere = TreeNodeArea.Nowhere;
			Point asp = startpos();
			pickTestNodes(ref asp, rootDocuments);
			node = picknode;
			picknode = null;
			return pickwhere;
		}

		/// <summary>
		/// Depth-first search below parent that returns the node's direct parent, or null.
		/// </summary>
		private static INode FindParent(INode parent, INode node)
		{
			INode[] nodes = parent.Nodes;
			if (nodes == null)
			{
				return null;
			}
			int i = 0;
			for (int count = nodes.Length; i < count; i++)
			{
				if (nodes[i] == node)
				{
					return parent;
				}
				INode found = FindParent(nodes[i], node);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// A Node uses its own Parent link, and a Node with no Parent counts as a root. Other INode
		/// kinds are searched for from every root.
		/// </summary>
		private INode FindParent(INode node)
		{
			Node treeNode = node as Node;
			if (treeNode != null)
			{
				Node parent = treeNode.Parent;
				if (parent != null)
				{
					return parent;
				}
				return null;
			}
			int i = 0;
			for (int count = rootDocuments.Length; i < count; i++)
			{
				INode found = FindParent(rootDocuments[i], node);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private INode NextNode(INode p)
		{
			INode parent = FindParent(p);
			if (parent == null)
			{
				// IndexOf returns -1 when not found, which becomes 0 and is rejected. The first
				// root becomes 1, which is valid while there are at least two roots.
				int rootIndex = Array.IndexOf(rootDocuments, p) + 1;
				if (rootIndex <= 0 || rootIndex >= rootDocuments.Length)
				{
					return null;
				}
				return rootDocuments[rootIndex];
			}
			INode[] nodes = parent.Nodes;
			int index = Array.IndexOf(nodes, p);
			if (index < 0)
			{
				return null;
			}
			if (index + 1 >= nodes.Length)
			{
				return null;
			}
			return nodes[index + 1];
		}

		private INode PrevNode(INode p)
		{
			INode parent = FindParent(p);
			if (parent == null)
			{
				// A root that is not found gives -2 and the first root gives -1; both return null.
				int rootIndex = Array.IndexOf(rootDocuments, p) - 1;
				if (rootIndex < 0)
				{
					return null;
				}
				return rootDocuments[rootIndex];
			}
			INode[] nodes = parent.Nodes;
			int index = Array.IndexOf(nodes, p);
			if (index <= 0)
			{
				return null;
			}
			return nodes[index - 1];
		}

		/// <summary>
		/// The next visible row in display order: the first child if expanded, otherwise the next
		/// sibling, otherwise the next sibling of the nearest ancestor that has one.
		/// </summary>
		private INode NextUnsuppressedNode(INode p)
		{
			if (IsExpanded(p))
			{
				return p.Nodes[0];
			}
			INode iNode = NextNode(p);
			if (iNode != null)
			{
				return iNode;
			}
			for (p = FindParent(p); p != null; p = FindParent(p))
			{
				iNode = NextNode(p);
				if (iNode != null)
				{
					return iNode;
				}
			}
			return null;
		}

		/// <summary>
		/// The previous visible row: the deepest last visible descendant of the previous sibling,
		/// otherwise the parent.
		/// </summary>
		private INode PrevUnsuppressedNode(INode p)
		{
			INode iNode = PrevNode(p);
			if (iNode != null)
			{
				while (IsExpanded(iNode))
				{
					iNode = iNode.Nodes[iNode.Nodes.Length - 1];
				}
				return iNode;
			}
			return FindParent(p);
		}

		/// <summary>
		/// Only Node instances can be expanded; other kinds are always drawn collapsed.
		/// </summary>
		private bool IsExpanded(INode node)
		{
			if (HasChildNodes(node) && node is Node)
			{
				return (node as Node).IsExpanded;
			}
			return false;
		}

		private void ToggleExpansion(INode node)
		{
			if (IsExpanded(node) || HasChildNodes(node))
			{
				if (node is Node)
				{
					(node as Node).flags ^= 4096;
				}
				Invalidate();
			}
		}

		public TreeView()
			: base()
		{
			SetSizes();
		}

		/// <summary>
		/// Tries to deselect first and selects only if that fails, which gives a toggle.
		/// </summary>
		private void ToggleSelectionOneNode(INode node)
		{
			focusnode = node;
			if (!AppRootForm.DeselectOneNode(node, null))
			{
				AppRootForm.SelectOneNode(node, null);
			}
			ensurevisible = true;
		}

		/// <summary>
		/// With no arguments this clears the selection. The callback makes the node it receives the
		/// focus and requests scrolling to it.
		/// </summary>
		public void SelectTheseDeselectingOthers(params INode[] nodes)
		{
			AppRootForm.SelectTheseDeselectingOthersGeneral(delegate(INode node)
			{
				focusnode = node;
				ensurevisible = true;
			}, rootDocuments, null, nodes);
		}

		private bool IsEmpty()
		{
			if (rootDocuments != null)
			{
				return rootDocuments.Length == 0;
			}
			return true;
		}

		private bool HasChildNodes(INode node)
		{
			if (node == null)
			{
				return false;
			}
			INode[] nodes = node.Nodes;
			if (nodes != null)
			{
				return nodes.Length != 0;
			}
			return false;
		}

		/// <summary>
		/// The expander toggles without touching the selection, icon or text start a Tool gesture,
		/// and empty space deselects everything.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// The MouseDown event makes the tree's window the active one, which the properties follow.
			base.OnMouseDown(e);
			INode node;
			switch (Pick(e.Location, out node))
			{
			case TreeNodeArea.PlusMinus:
				ToggleExpansion(node);
				break;
			case TreeNodeArea.Image:
			case TreeNodeArea.Text:
				tool = new Tool
				{
					view = this,
					node = node
				};
				tool.OnMouseDown(e);
				break;
			case TreeNodeArea.Nowhere:
				SelectTheseDeselectingOthers();
				break;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (tool != null)
			{
				tool.OnMouseMove(e);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (tool != null)
			{
				tool.OnMouseUp(e);
				tool = null;
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			INode node;
			TreeNodeArea treeNodeArea = Pick(e.Location, out node);
			// A double click first asks the root form to show a view; expansion toggles only when
			// that returns 0.
			if ((treeNodeArea == TreeNodeArea.Image || treeNodeArea == TreeNodeArea.Text) && ApexMDI.Instance.RootForm.Invoke(MSG.Command, Command.ShowView, null) == 0)
			{
				ToggleExpansion(node);
			}
		}

		protected override void OnDragEnter(DragEventArgs e)
		{
			e.Effect = DragDropEffects.Copy;
		}

		protected override void OnDragOver(DragEventArgs e)
		{
			effect(e);
			Point pt = PointToClient(Cursor.Position);
			INode node;
			DropAs dropAs = DropAs.ChildOf;
			if (Pick(pt, out node) == TreeNodeArea.Text)
			{
				// Offset within the row: the top 4 pixels mean "before" and the bottom 4 mean
				// "after", but only for collapsed nodes, because an expanded node's next row is
				// its own child. With 23-pixel rows, offsets 2, 10 and 20 give earlier, child and
				// later.
				int offsetInRow = (pt.Y - startpos().Y) % itemHeightPixels;
				if (offsetInRow < 4)
				{
					dropAs = DropAs.EarlierSiblingOf;
				}
				else if (offsetInRow > itemHeightPixels - 4 && !IsExpanded(node))
				{
					dropAs = DropAs.LaterSiblingOf;
				}
			}
			else
			{
				node = null;
			}
			// Repaints only when the target or the placement changes.
			if (dropnode != node || dropwhere != dropAs)
			{
				dropnode = node;
				dropwhere = dropAs;
				Invalidate();
			}
		}

		private void effect(DragEventArgs e)
		{
			// A move is allowed only for drags that started here, without Control, when the source
			// allows moving; otherwise the drop is a copy.
			bool canMove = indrag && !Apex.Tool.ControlPressed && (e.AllowedEffect & DragDropEffects.Move) != 0;
			e.Effect = (canMove ? DragDropEffects.Move : DragDropEffects.Copy);
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			// Drops anywhere except on a row's text are ignored.
			if (dropnode == null)
			{
				return;
			}
			effect(e);
			// Exceptions are swallowed; the drop marker is cleared in either case.
			try
			{
				bool move = e.Effect == DragDropEffects.Move;
				OnDragDrop(e, move);
			}
			catch (Exception)
			{
			}
			OnDragLeave(e);
		}

		protected override void OnDragLeave(EventArgs e)
		{
			if (dropnode != null)
			{
				dropnode = null;
				dropwhere = DropAs.ChildOf;
				Invalidate();
			}
		}

		private void OnDragDrop(DragEventArgs e, bool move)
		{
			if (move)
			{
				// The move is refused when dropping onto the focused node itself, or when either
				// parent cannot be found.
				INode moved = SelectedNode;
				if (moved == dropnode)
				{
					return;
				}
				INode sourceParent = FindParent(moved);
				if (sourceParent == null)
				{
					return;
				}
				INode targetParent = ((dropwhere == DropAs.ChildOf) ? dropnode : FindParent(dropnode));
				if (targetParent == null)
				{
					return;
				}
				// Across different parents, the move is refused if dropnode or any of its
				// ancestors is selected, so nodes cannot move into themselves.
				if (sourceParent != targetParent)
				{
					for (INode ancestor = dropnode; ancestor != null; ancestor = FindParent(ancestor))
					{
						if (AppRootForm.IsSelected(ancestor as Node))
						{
							return;
						}
					}
				}
				List<INode> targetChildren = targetParent.Nodes.ToList();
				int insertAt;
				switch (dropwhere)
				{
				case DropAs.EarlierSiblingOf:
					insertAt = targetChildren.IndexOf(dropnode);
					break;
				case DropAs.LaterSiblingOf:
					insertAt = targetChildren.IndexOf(dropnode) + 1;
					break;
				default:
					insertAt = targetChildren.Count;
					break;
				}
				List<INode> sourceChildren = sourceParent.Nodes.ToList();
				List<INode> movedNodes = new List<INode>();
				if (targetParent == sourceParent)
				{
					// Removing back to front keeps indexes valid, and insertAt shifts down for
					// each removed entry before it. Children A B C D, with B selected, dropped
					// after D: insertAt 4 becomes 3, and the result is A C D B.
					for (int i = sourceChildren.Count - 1; i >= 0; i--)
					{
						if (AppRootForm.IsSelected(sourceChildren[i] as Node))
						{
							movedNodes.Insert(0, targetChildren[i]);
							sourceChildren.RemoveAt(i);
							if (insertAt > i)
							{
								insertAt--;
							}
						}
					}
					sourceChildren.InsertRange(insertAt, movedNodes);
					// An unchanged order leaves the parent untouched.
					if (sourceChildren.SequenceEqual(targetChildren))
					{
						return;
					}
					targetParent.Nodes = sourceChildren.ToArray();
				}
				else
				{
					for (int i = sourceChildren.Count - 1; i >= 0; i--)
					{
						if (AppRootForm.IsSelected(sourceChildren[i] as Node))
						{
							movedNodes.Insert(0, sourceChildren[i]);
							sourceChildren.RemoveAt(i);
						}
					}
					// Every moved node must be accepted by the target; a single refusal stops the
					// move before either array is written.
					for (int i = movedNodes.Count - 1; i >= 0; i--)
					{
						if (targetParent.Invoke(MSG.DropAccept, 0, movedNodes[i]) == 0)
						{
							return;
						}
					}
					targetChildren.InsertRange(insertAt, movedNodes);
					sourceParent.Nodes = sourceChildren.ToArray();
					targetParent.Nodes = targetChildren.ToArray();
					SelectTheseDeselectingOthers(movedNodes.ToArray());
				}
			}
			else
			{
				// A copy drop takes its nodes from the drag data, requires each to be accepted,
				// then inserts them all at the drop position and selects them.
				INode[] nodes = NodesData.GetNodes(e.Data);
				if (nodes != null)
				{
					INode targetParent = ((dropwhere == DropAs.ChildOf) ? dropnode : FindParent(dropnode));
					if (targetParent != null)
					{
						for (int i = nodes.Length - 1; i >= 0; i--)
						{
							if (targetParent.Invoke(MSG.DropAccept, 0, nodes[i]) == 0)
							{
								return;
							}
						}
						List<INode> targetChildren = targetParent.Nodes.ToList();
						int insertAt;
						switch (dropwhere)
						{
						case DropAs.EarlierSiblingOf:
							insertAt = targetChildren.IndexOf(dropnode);
							break;
						case DropAs.LaterSiblingOf:
							insertAt = targetChildren.IndexOf(dropnode) + 1;
							break;
						default:
							insertAt = targetChildren.Count;
							break;
						}
						targetChildren.InsertRange(insertAt, nodes);
						targetParent.Nodes = targetChildren.ToArray();
						SelectTheseDeselectingOthers(nodes);
					}
				}
			}
		}

		protected override bool IsInputKey(Keys keyData)
		{
			// Every key without Control or Alt is treated as input for this control, so arrows and
			// Tab reach OnKeyDown.
			if ((keyData & (Keys.Control | Keys.Alt)) != 0)
			{
				return false;
			}
			return true;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			switch (e.KeyCode)
			{
			// Left collapses an expanded node; otherwise it selects the node's parent.
			case Keys.Left:
			{
				INode item = focusnode;
				if (item == null)
				{
					break;
				}
				if (IsExpanded(item))
				{
					ToggleExpansion(item);
					break;
				}
				item = FindParent(item);
				if (item != null)
				{
					SelectedNode = item;
				}
				ApexMDI.Instance.RootForm.OnTimer();
				break;
			}
			case Keys.Right:
			{
				// Right expands a collapsed node, or moves to the first child of one that is
				// already expanded.
				INode focused = focusnode;
				if (focused != null && HasChildNodes(focused))
				{
					if (IsExpanded(focused))
					{
						SelectedNode = focused.Nodes[0];
					}
					else
					{
						ToggleExpansion(focused);
					}
				}
				ApexMDI.Instance.RootForm.OnTimer();
				break;
			}
			case Keys.Up:
				MoveFocus(down: false, 1);
				break;
			case Keys.Down:
				MoveFocus(down: true, 1);
				break;
			case Keys.Next:
				// Page keys move by as many rows as fit in the view; 230 pixels with 23-pixel rows
				// gives 10.
				MoveFocus(down: true, ClientSize.Height / itemHeightPixels);
				break;
			case Keys.Prior:
				MoveFocus(down: false, ClientSize.Height / itemHeightPixels);
				break;
			case Keys.Return:
				if (ApexMDI.Instance.RootForm.Invoke(MSG.Command, Command.ShowView, null) == 0)
				{
					ToggleExpansion(focusnode);
				}
				break;
			case Keys.End:
			case Keys.Home:
				break;
			}
		}

		/// <summary>
		/// Steps through visible rows and stops early at either end. The selection is replaced only
		/// if the target differs.
		/// </summary>
		private void MoveFocus(bool down, int repeats)
		{
			if (focusnode != null)
			{
				INode target = focusnode;
				while (repeats-- > 0)
				{
					INode next = (down ? NextUnsuppressedNode(target) : PrevUnsuppressedNode(target));
					if (next == null)
					{
						break;
					}
					target = next;
				}
				if (SelectedNode != target)
				{
					SelectedNode = target;
				}
			}
			ApexMDI.Instance.RootForm.OnTimer();
		}

		private int OnContextMenu(object param)
		{
			// Null entries separate groups; Translate is offered only when Program.Translatable is
			// set.
			IList menu = (IList)param;
			menu.Add(Command.FollowTreeReference);
			menu.Add(Command.FindIDInTree);
			menu.Add(Command.LocateIn3D);
			menu.Add(Command.RefreshStats);
			menu.Add(null);
			menu.Add(Command.ShowView);
			menu.Add(null);
			menu.Add(Command.Properties);
			if (Program.Translatable)
			{
				menu.Add(null);
				menu.Add(Command.Translate);
			}
			return 1;
		}

		private int OnFollowTreeReference(object test)
		{
			if (!(SelectedNode is Node node))
			{
				return 0;
			}
			if (test != null)
			{
				return 1;
			}
			return node.Invoke(MSG.TreeCommand, Command.FollowTreeReference, test);
		}

		private int OnRefreshStats(object test)
		{
			if (!(SelectedNode is IfcStub ifcStub))
			{
				return 0;
			}
			if (test != null)
			{
				return 1;
			}
			if (ifcStub.PlanView == null)
			{
				return 0;
			}
			// This changes the shared default options and sets a static flag that stays set after
			// the call.
			StatsOptions defaultOptions = StatsOptions.DefaultOptions;
			StatsOptions.GenerateLargeAggregateStats = true;
			defaultOptions.GenerateBoundingBoxStats = true;
			defaultOptions.GenerateNetStats = true;
			ifcStub.Stats.ClearFlags();
			ifcStub.RecalcPostStats(new RenderContext(ifcStub.PlanView.DDC, ifcStub.PlanView), defaultOptions, MiviVan.IfcStub.Calculate.Yes);
			return 0;
		}

		private int OnLocateIn3D(object test)
		{
			if (!(SelectedNode is IfcStub ifcStub))
			{
				return 0;
			}
			if (test != null)
			{
				return 1;
			}
			return ifcStub.Invoke(MSG.TreeCommand, Command.SelectThisObjectOnlyExpandingTree, test);
		}

		private int OnFindIDInTree(object test)
		{
			if (test != null)
			{
				return 1;
			}
			// A save dialog serves as text input: the first three characters of the returned name
			// are dropped and the rest is parsed as an integer. Non-numeric input does nothing.
			using (SaveFileDialog saveFileDialog = new SaveFileDialog())
			{
				saveFileDialog.InitialDirectory = "c:\\";
				saveFileDialog.Title = "enter search IDNumber (ignore file list)";
				saveFileDialog.CheckFileExists = false;
				saveFileDialog.CheckPathExists = false;
				if (saveFileDialog.ShowDialog() == DialogResult.OK && int.TryParse(saveFileDialog.FileName.Remove(0, 3), out var result))
				{
					FindAndSelectByID(result);
				}
			}
			return 0;
		}

		/// <summary>
		/// Searches each root depth-first. The first IfcNode with a matching IDNumber is selected
		/// in its plan view, focused and scrolled to; if none matches, a message is shown.
		/// </summary>
		private void FindAndSelectByID(int findID)
		{
			FindState findState = default(FindState);
			findState.findID = findID;
			foreach (INode root in rootDocuments)
			{
				if (FindNodeByID(root, ref findState) is IfcNode ifcNode)
				{
					Command command = Command.SelectThisObjectOnlyExpandingTree;
					SelectTheseObjectsOnlyExpandTree_Data expandTreeData = new SelectTheseObjectsOnlyExpandTree_Data();
					expandTreeData.Selection = new IfcNode[1] { ifcNode };
					expandTreeData.Portal = ifcNode.Portal;
					AppRootForm.InvokeCommand(ifcNode.PlanView, command, expandTreeData);
					ensurevisible = true;
					// Layout is recomputed so the cached heights include any just-expanded nodes
					// before YOffsetOf reads them.
					CalculateLayout(rootDocuments, out var _);
					SelectedNode = ifcNode;
					focusY = YOffsetOf(ifcNode);
					OnIdleUpdate((int)Inval.Idle);
					return;
				}
			}
			MessageBox.Show($"#{findState.findID} not found");
		}

		protected override void OnResize(EventArgs e)
		{
			// Keeps the focused row visible after a resize.
			ensurevisible = true;
			OnIdleUpdate((int)Inval.Idle);
			base.OnResize(e);
		}

		private int OnShowView(object test)
		{
			INode selectedNode = SelectedNode;
			if (selectedNode == null)
			{
				return 0;
			}
			return selectedNode.Invoke(MSG.TreeCommand, Command.ShowView, test);
		}

		private int OnCut(object test)
		{
			return 0;
		}

		private int OnPaste(object test)
		{
			return 0;
		}

		private int OnCopy(object test)
		{
			return 0;
		}

		/// <summary>
		/// Removes the focused node's selected siblings for which CanDelete returns 0, clears the
		/// selection and flags the nodes as changed.
		/// </summary>
		private int OnDelete(object test)
		{
			INode selected = SelectedNode;
			if (selected == null)
			{
				return 0;
			}
			INode parent = FindParent(selected);
			if (parent == null)
			{
				return 0;
			}
			if (test != null)
			{
				return 1;
			}
			List<INode> stagesel = parent.Nodes.Where((INode p) => AppRootForm.IsSelected(p as Node) && ApexMDI.Instance.RootForm.Invoke(MSG.CanDelete, 1, p) == 0).ToList();
			INode[] nodes = parent.Nodes.Where((INode p) => !stagesel.Contains(p)).ToArray();
			AppRootForm.DeselectAllAllowed(rootDocuments, null);
			parent.Nodes = nodes;
			ApexMDI.Instance.RootForm.Invalidate(Inval.Nodes);
			return 1;
		}

		private int OnTranslate(object test)
		{
			if (test != null)
			{
				return 1;
			}
			ApexMDI.Instance.RootForm.Invoke(MSG.TranslateItem, 0, SelectedNode);
			return 0;
		}

		/// <summary>
		/// A null Nodes array is treated as having no children.
		/// </summary>
		private static INode FindNodeByID(INode node, ref FindState state)
		{
			if (node is IfcNode ifcNode && ifcNode.IDNumber == state.findID)
			{
				return node;
			}
			foreach (INode child in node.Nodes ?? new INode[0])
			{
				INode found = FindNodeByID(child, ref state);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// The window shell of the main form: the menu bar, the docked tool windows (tree, properties)
	/// and the document windows, all built from the node array <see cref="AppRootForm.controls"/>.
	/// Commands go to the active view first, then to the form (see <see cref="Invoke"/>); a timer
	/// passes the collected <see cref="Inval"/> reasons to every window while idle.
	/// </summary>
	public class DynaForm : AppRootForm, IDisplayRootControl
	{
		readonly Timer idleTimer = new Timer { Interval = 50 };
		readonly List<INode> activations = new List<INode>();
		WindowManager windowManager;
		MenuStrip menuStrip;

		public DynaForm()
		{
			idleTimer.Tick += (s, e) => OnTimer();
		}

		public virtual AppRootForm RootForm
		{
			get { return this; }
		}

		public virtual void SetLoadedDoc(Document doc, string path, string fileName, Plan.View planView, Plan plan)
		{
			AddDoc(doc);
			doc.PlanControl = planView;
			PlanView = planView;
		}

		/// <summary>
		/// The command an Invoke's ip stands for: a Command, a menu item, or its number.
		/// </summary>
		public static Command CommandFromObject(object ip)
		{
			if (ip is MenuItem item)
				return item.Command;
			if (ip is Command command)
				return command;
			if (ip is int id)
				return (Command)id;
			return 0;
		}

		#region layout

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (menuStrip == null && controls != null)
				BuildLayout();
			idleTimer.Start();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			idleTimer.Stop();
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Tool windows dock at the sides in the order of the node array, the menu bar on top.
		/// </summary>
		void BuildLayout()
		{
			SuspendLayout();
			windowManager = controls.OfType<WindowManager>().FirstOrDefault() ?? new WindowManager();
			var side = DockStyle.Left;
			foreach (var window in controls.OfType<Window>())
			{
				AddWindow(window, side);
				side = DockStyle.Right;
			}
			foreach (var bar in controls.OfType<MenuBar>())
			{
				menuStrip = bar.Build(this);
				Controls.Add(menuStrip);
				MainMenuStrip = menuStrip;
			}
			ResumeLayout();
		}

		void AddWindow(Window window, DockStyle dock)
		{
			// A control added later docks earlier: the splitter goes in first so that it ends up
			// beside its window.
			window.Dock = dock;
			if (dock != DockStyle.Fill)
			{
				window.Width = 300;
				Controls.Add(new Splitter { Dock = dock });
			}
			Controls.Add(window);
			// The document windows dock last and take what the others leave.
			foreach (var doc in GetDocWindows())
				doc.BringToFront();
			window.Activated += node =>
			{
				// The properties follow the view last activated: a new one has them rebuild their list.
				if (!(node is PropertiesView) && node != GetActiveView(WindowContents.OfType<PropertiesView>().FirstOrDefault()))
					Invalidate(Inval.Selection);
				activations.Remove(node);
				activations.Insert(0, node);
			};
		}

		/// <summary>
		/// Shows the view of the given type: a document view (<see cref="Plan.View"/>) of param gets a
		/// new document window, any other view the window that already shows one, or a new tool window.
		/// </summary>
		public override Control ShowView(Type type, object param)
		{
			bool docView = typeof(Plan.View).IsAssignableFrom(type);
			var window = docView ? null : Controls.OfType<Window>().FirstOrDefault(w => type.IsInstanceOfType(w.Content));
			if (window == null)
			{
				window = new Window();
				// A view takes what it shows from its Tag when its handle is made (a Plan.View its plan).
				var content = (Control)Activator.CreateInstance(type);
				content.Tag = param;
				window.SetContent(content);
				AddWindow(window, docView && windowManager?.Zoom != false ? DockStyle.Fill : DockStyle.Right);
			}
			window.Visible = true;
			window.Content.Focus();
			return window.Content;
		}

		/// <summary>
		/// Shows document windows kept with a document, e.g. read from an .apex file.
		/// </summary>
		public void ShowDocWindows(INode[] wnds)
		{
			foreach (var window in wnds.OfType<Window>())
				if (!Controls.Contains(window))
					AddWindow(window, DockStyle.Fill);
		}

		public void CloseDocWindows(Window preserveWindow = null)
		{
			foreach (var window in GetDocWindows().Where(w => w != preserveWindow).ToList())
			{
				Controls.Remove(window);
				activations.Remove(window.Content as INode);
				window.Dispose();
			}
		}

		/// <summary>
		/// The windows that show a document view, in the order they were added.
		/// </summary>
		public IEnumerable<Window> GetDocWindows()
		{
			return Controls.OfType<Window>().Where(w => w.Content is Plan.View).Reverse();
		}

		internal override INode GetActiveView(Control skip)
		{
			return activations.FirstOrDefault(node => node != skip && !((Control)node).IsDisposed)
				?? GetDocWindows().Select(w => w.Content as INode).FirstOrDefault(node => node != skip);
		}

		IEnumerable<INode> WindowContents
		{
			get { return Controls.OfType<Window>().Select(w => w.Content).OfType<INode>(); }
		}

		#endregion

		#region messages

		/// <summary>
		/// Passes the reasons collected since the last tick to the windows as well.
		/// </summary>
		internal override void OnTimer()
		{
			int reasons = inval != 0 ? (int)inval : idleinval != 0 ? (int)idleinval | (int)Inval.Idle : 0;
			base.OnTimer();
			if (reasons == 0)
				return;
			foreach (var node in WindowContents.ToList())
				node.Invoke(MSG.IdleUpdate, reasons, null);
		}

		public override int Invoke(MSG msgType, object ip, object param)
		{
			switch (msgType)
			{
				case MSG.Command:
					{
						// The active view gets the first chance; menu items ask with param set to
						// find whether they are enabled.
						var view = GetActiveView(null);
						if (view != null)
						{
							int r = view.Invoke(msgType, ip, param);
							if (r != 0)
								return r;
						}
						break;
					}
				case MSG.TranslateItem:
					if (menuStrip != null)
						MenuBar.Translate(menuStrip.Items);
					foreach (var node in WindowContents)
						node.Invoke(msgType, 0, param);
					return 1;
			}
			return base.Invoke(msgType, ip, param);
		}

		/// <summary>
		/// Asks target for the state of each item (param set to the item) and shows it.
		/// </summary>
		static void UpdateStates(ToolStripItemCollection items, INode target)
		{
			// Items that a handler put in the last time (e.g. the recent files) go first.
			foreach (var stale in items.Cast<ToolStripItem>().Where(i => !IsBuilt(i)).ToList())
				items.Remove(stale);
			foreach (var item in items.OfType<MenuItem>().ToList())
			{
				var to = target ?? item.RootForm;
				if (to == null)
					continue;
				int state = to.Invoke(MSG.Command, item, item);
				item.Enabled = (state & CommandFlags.Enabled) != 0;
				item.Checked = (state & CommandFlags.Checked) != 0;
			}
		}

		/// <summary>Marks the separators and submenus that the shell made.</summary>
		static readonly object Built = new object();

		static bool IsBuilt(ToolStripItem item)
		{
			return item is MenuItem || item.Tag == Built || item.Tag is INode || item.Tag is CommandGroup;
		}

		#endregion

		#region nodes of the shell

		/// <summary>
		/// A docked window that holds one view (tree, properties or a document view).
		/// </summary>
		[ApexResource(ClassID.Window)]
		public class Window : Panel, INode, ISerialize
		{
			internal event Action<INode> Activated;

			public Control Content { get; private set; }

			internal void SetContent(Control content)
			{
				Controls.Clear();
				Content = content;
				content.Dock = DockStyle.Fill;
				Controls.Add(content);
				content.Enter += (s, e) => Activated?.Invoke(content as INode);
				// A press in a view that does not take the focus by itself (a right click) gives it
				// the focus, so that the next press elsewhere is an Enter there.
				content.MouseDown += (s, e) => { content.Focus(); Activated?.Invoke(content as INode); };
				if (content is INode node && !(content is Plan.View && content.ContextMenuStrip != null))
					content.ContextMenuStrip = new ContextMenu(content);
			}

			public void TomFakeSerializeTreeView()
			{
				SetContent(new Apex.TreeView());
			}

			public void TomFakeSerializePropertiesView()
			{
				SetContent(new PropertiesView());
			}

			public INode[] Nodes
			{
				get { return Content is INode node ? new INode[] { node } : new INode[0]; }
				set { SetContent((Control)value.Single()); }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return (Content as INode)?.Invoke(cmd, ip, pp) ?? 0;
			}

			public void Serialize(Archive ar)
			{
				INode[] nodes = Nodes;
				ar.Serialize(ref nodes);
				if (!ar.Storing && nodes.Length == 1)
					Nodes = nodes;
			}
		}

		/// <summary>
		/// How the document windows are laid out; with Zoom they fill the space the tool windows leave.
		/// </summary>
		[ApexResource(ClassID.WindowManager)]
		public class WindowManager : INode
		{
			public bool Zoom { get; set; }

			public INode[] Nodes
			{
				get { return null; }
				set { throw new NotSupportedException(); }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return 0;
			}

			public void Serialize(Archive ar)
			{
				bool zoom = Zoom;
				ar.Serialize(ref zoom);
				Zoom = zoom;
			}
		}

		[ApexResource(ClassID.MenuBar)]
		public class MenuBar : INode
		{
			/// <summary>How many menus are open now; the view waits with work that needs the mouse.</summary>
			public static int MenuBarsActive;

			public INode[] items;

			public INode[] Nodes
			{
				get { return items; }
				set { items = value; }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return 0;
			}

			public void Serialize(Archive ar)
			{
				ar.Serialize(ref items);
			}

			internal MenuStrip Build(AppRootForm rootForm)
			{
				var strip = new MenuStrip();
				strip.MenuActivate += (s, e) => MenuBarsActive++;
				strip.MenuDeactivate += (s, e) => MenuBarsActive--;
				foreach (var sub in items.OfType<SubMenu>())
					strip.Items.Add(sub.Build(rootForm));
				Translate(strip.Items);
				return strip;
			}

			/// <summary>
			/// Gives each item the text and image of its command, or of its group for a submenu.
			/// </summary>
			internal static void Translate(ToolStripItemCollection items)
			{
				foreach (ToolStripItem item in items)
				{
					if (item is MenuItem menuItem)
						Program.TranslateCmd(menuItem.Command, menuItem);
					else if (item.Tag is SubMenu sub)
						Program.TranslateCmdGroup(sub.subid, item);
					else if (item.Tag is CommandGroup group)
						Program.TranslateCmdGroup((int)group, item);
					if (item is ToolStripDropDownItem dropDown)
						Translate(dropDown.DropDownItems);
				}
			}
		}

		[ApexResource(ClassID.SubMenu)]
		public class SubMenu : INode
		{
			/// <summary>The <see cref="CommandGroup"/> that names the menu.</summary>
			public int subid;
			public INode[] items;

			public INode[] Nodes
			{
				get { return items; }
				set { items = value; }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return 0;
			}

			public void Serialize(Archive ar)
			{
				ar.Serialize(ref subid);
				ar.Serialize(ref items);
			}

			internal ToolStripMenuItem Build(AppRootForm rootForm)
			{
				var menu = new ToolStripMenuItem { Tag = this };
				foreach (var node in items)
				{
					if (node is MenuItem item)
					{
						item.RootForm = item.RootForm ?? rootForm;
						menu.DropDownItems.Add(item);
					}
					else if (node is SubMenu sub)
						menu.DropDownItems.Add(sub.Build(rootForm));
					else
						menu.DropDownItems.Add(new ToolStripSeparator { Tag = node });
				}
				menu.DropDownOpening += (s, e) => UpdateStates(menu.DropDownItems, null);
				return menu;
			}
		}

		[ApexResource(ClassID.Separator)]
		public class Separator : INode
		{
			public INode[] Nodes
			{
				get { return null; }
				set { throw new NotSupportedException(); }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return 0;
			}

			public void Serialize(Archive ar)
			{
			}
		}

		/// <summary>
		/// A menu entry for a command, optionally with the object it works on
		/// (<see cref="commandParameters"/>). A click sends the command to its target, or to the
		/// root form.
		/// </summary>
		[ApexResource(ClassID.MenuItem)]
		public class MenuItem : ToolStripMenuItem, INode
		{
			public Command Command;
			public object commandParameters;
			public AppRootForm RootForm;
			internal INode target;

			public MenuItem()
			{
			}

			public MenuItem(Command command, object commandParameters = null)
			{
				Command = command;
				this.commandParameters = commandParameters;
			}

			protected override void OnClick(EventArgs e)
			{
				base.OnClick(e);
				(target ?? RootForm)?.Invoke(MSG.Command, this, null);
			}

			public INode[] Nodes
			{
				get { return null; }
				set { throw new NotSupportedException(); }
			}

			public int Invoke(MSG cmd, object ip, object pp)
			{
				return 0;
			}

			public void Serialize(Archive ar)
			{
				int id = (int)Command;
				ar.Serialize(ref id);
				Command = (Command)id;
			}
		}

		/// <summary>
		/// The context menu of a view: on opening the view fills a list (Commands, MenuItems, null as
		/// separator, and lists that start with a CommandGroup as submenus); the chosen command
		/// goes back to the view.
		/// </summary>
		public class ContextMenu : ContextMenuStrip
		{
			readonly Control owner;

			public ContextMenu(Control owner)
			{
				this.owner = owner;
			}

			INode Target
			{
				get { return owner as INode; }
			}

			protected override void OnOpening(System.ComponentModel.CancelEventArgs e)
			{
				base.OnOpening(e);
				Items.Clear();
				var list = new ArrayList();
				Target?.Invoke(MSG.ContextMenu, owner, list);
				AddItems(Items, list);
				MenuBar.Translate(Items);
				e.Cancel = Items.Count == 0;
			}

			void AddItems(ToolStripItemCollection items, IList list)
			{
				foreach (var entry in list)
				{
					switch (entry)
					{
						case null:
							items.Add(new ToolStripSeparator { Tag = Built });
							break;
						case CommandGroup _:
							break;
						case Command command:
							items.Add(new MenuItem(command) { target = Target, RootForm = RootFormOf(owner) });
							break;
						case MenuItem item:
							item.target = Target;
							item.RootForm = item.RootForm ?? RootFormOf(owner);
							items.Add(item);
							break;
						case IList sub:
							var menu = new ToolStripMenuItem { Tag = sub.Count > 0 && sub[0] is CommandGroup ? sub[0] : Built };
							AddItems(menu.DropDownItems, sub);
							items.Add(menu);
							break;
					}
				}
				UpdateStates(items, Target);
			}

			static AppRootForm RootFormOf(Control control)
			{
				return control.FindForm() as AppRootForm;
			}

			protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
			{
				base.OnClosed(e);
				Target?.Invoke(MSG.EndContextMenu, owner, this);
			}
		}

		#endregion
	}
}

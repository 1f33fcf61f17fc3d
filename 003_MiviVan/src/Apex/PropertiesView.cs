/*
 * Shows a combo box of selectable objects above a property grid for the active view, and routes
 * idle updates, context menu building and commands through Invoke. On a selection or tree change
 * the combo is refilled by the active view, and picking an entry pushes it into the grid. Property
 * converters of the apex kind get the first chance at menu and command messages before the
 * built-in Refresh, Properties and Translate handling.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MiviVan;

namespace Apex
{
	[ApexResource(ClassID.PropertiesView)]
	class PropertiesView : Control, INode, ISerialize
	{
		/// <summary>
		/// Owner-drawn drop-down whose selection drives the parent's property grid; it assumes its
		/// Parent is a PropertiesView.
		/// </summary>
		class Combo : ComboBox
		{
			internal Combo()
			{
				DoubleBuffered = true;
			}
			protected override void OnHandleCreated(EventArgs e)
			{
				base.OnHandleCreated(e);
			}
			protected override void OnSelectedIndexChanged(EventArgs e)
			{
				var grid = ((PropertiesView)Parent).grid;
				var oldItem = grid.SelectedObject;
				var newItem = SelectedItem;
				// Skips reassigning when the grid already holds an equal object, which would
				// otherwise reset the grid's state for no change; an object[] entry is shown as a
				// multi-object selection.
				if (!(oldItem == newItem || oldItem != null && oldItem.Equals(newItem))) {
					object[] multiple = newItem as object[];
					if (multiple != null)
						grid.SelectedObjects = multiple;
					else
						grid.SelectedObject = newItem;
				}
			}
			protected override void OnDrawItem(DrawItemEventArgs e)
			{
				e.DrawBackground();
				if (e.Index < 0)
					return;
				var bounds = e.Bounds;
				var gr = e.Graphics;

				object o = Items[e.Index];
				var ict = o as ICustomTypeDescriptor;
				if (ict != null)
					o = ict.GetPropertyOwner(null);
				// Descriptor entries show their owner's text and class icon; arrays read "Multiple
				// selection"; anything else shows its type's full name, with no icon.
				string text = ict != null ? o.ToString() : o is object[] ? "Multiple selection" : o.GetType().FullName;
				var ico = ict != null ? ClassInfo.GetClassIcon(o) : null;
				if (ico != null)
					gr.DrawImage(ico, new Rectangle(bounds.X, bounds.Y, 16, 16));
				// Text starts 21 pixels in, leaving the 16-pixel icon column plus a gap even when
				// no icon is drawn.
				TextRenderer.DrawText(gr, text, e.Font, Rectangle.FromLTRB(
					bounds.X + 21, bounds.Y, bounds.Right, bounds.Bottom), Color.Black, TextFormatFlags.VerticalCenter);
				e.DrawFocusRectangle();
			}
		}

		PropertiesView.Combo combo;
		PropertyGrid grid;

		public override string ToString()
		{
			return ClassInfo.GetClassName(this);
		}
		public void Serialize(Archive ar)
		{
		}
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
		protected override void OnCreateControl()
		{
			combo = new PropertiesView.Combo
			{
				Dock = DockStyle.Top,
				DropDownStyle = ComboBoxStyle.DropDownList,
				DrawMode = DrawMode.OwnerDrawFixed,
				FlatStyle = FlatStyle.Flat,
			};
			grid = new PropertyGrid
			{
				Dock = DockStyle.Fill,
				CategoryForeColor = SystemColors.GrayText,
				LineColor = SystemColors.GradientInactiveCaption,
			};
			// The grid's tool strip (its fourth control under .NET; Mono orders them otherwise).
			foreach (var toolStrip in grid.Controls.OfType<ToolStrip>())
				toolStrip.Renderer = ToolStripManager.Renderer;
			// The grid comes first so its Fill docking takes the space left after the top-docked
			// combo.
			Controls.AddRange(new Control[] {
				grid,
				combo,
			});
		}
		protected override void OnGotFocus(EventArgs e)
		{
			grid.Focus();
		}
		public int Invoke(MSG cmd, object ip, object param)
		{
			switch (cmd) {
			case MSG.IdleUpdate:
				var inval = (Inval)ip;
				if ((inval & Inval.Idle) == 0)
					break;
				// Rebuilding the combo returns early, so a name or property change in the same
				// update is not handled separately.
				if ((inval & (Inval.Selection | Inval.TreeList)) != 0) {
					var items = combo.Items;
					items.Clear();
					var view = ApexMDI.Instance.RootForm.GetActiveView(this);
					if (view != null)
						view.Invoke(MSG.PropList, PropListAction.PopulateTypeCombo, items);
					// Selecting the last item raises the combo's index-change handler, which loads
					// it into the grid; an empty list clears the grid directly.
					if (items.Count != 0)
						combo.SelectedIndex = items.Count - 1;
					else
						grid.SelectedObject = null;
					return 0;
				}
				if ((inval & (Inval.Names | Inval.Properties)) != 0) {
					if ((inval & Inval.Names) != 0)
						combo.Invalidate();
					grid.Refresh();
				}
				break;
			case MSG.ContextMenu: {
					// A converter that returns nonzero has handled the message and ends the
					// default handling.
					int ret = InvokeConverter(cmd, ip, param);
					if (ret != 0)
						return ret;
					var list = param as IList;
					// A null is added ahead of this group only when earlier entries exist.
					if (list.Count != 0)
						list.Add(null);
					list.Add(Command.Refresh);
					list.Add(null);
					list.Add(Command.Properties);
					if (Program.Translatable) {
						list.Add(null);
						list.Add(Command.Translate);
					}
					return 1;
				}
			case MSG.Command: {
					int ret = InvokeConverter(cmd, ip, param);
					if (ret != 0)
						return ret;
					var cmd2 = DynaForm.CommandFromObject(ip);
					switch (cmd2) {
					case Command.Properties:
						return OnProperties(param);
					case Command.Refresh:
						// A non-null param only returns 1 without refreshing.
						if (param == null)
							grid.Refresh();
						return 1;
					case Command.Translate:
						return OnTranslate(param);
					}
					break;
				}
			case MSG.Help:
				return 1;
			}
			return 0;
		}
		int OnTranslate(object param)
		{
			// With a param this only reports whether an object is selected; with null it sends the
			// translate request.
			if (param != null)
				return grid.SelectedObject != null ? 1 : 0;
			PropertyDescriptor pd = null;
			// The focused property's descriptor is sent unless the combo has focus, in which case
			// the selected object itself is sent.
			if (!combo.ContainsFocus && grid.SelectedGridItem != null)
				pd = grid.SelectedGridItem.PropertyDescriptor;
			ApexMDI.Instance.RootForm.Invoke(MSG.TranslateItem, 0, pd != null ? pd : (object)grid.SelectedObject);
			return 0;
		}
		int InvokeConverter(MSG cmd, object ip, object param)
		{
			// Returns 0, letting Invoke continue, unless the selected grid item's descriptor uses
			// an ApexConverter.
			var item = grid.SelectedGridItem;
			if (item == null)
				return 0;
			var pd = item.PropertyDescriptor;
			if (pd == null)
				return 0;
			var conv = pd.Converter as ApexConverter;
			if (conv == null)
				return 0;
			return conv.Invoke(grid.SelectedObject, pd, cmd, ip, param);
		}
		int OnProperties(object test)
		{
			// Returns 1 when the class info lookup finds the combo's selected owner type, or the
			// focused property's component type, and 4 otherwise.
			if (combo.ContainsFocus) {
				var iect = grid.SelectedObject as ICustomTypeDescriptor;
				if (iect == null)
					return 4;
				if (ClassInfo.GetClassInfo(iect.GetPropertyOwner(null).GetType()) == null)
					return 4;
				return 1;
			} else {
				var item = grid.SelectedGridItem;
				if (item == null)
					return 4;
				var pd = item.PropertyDescriptor;
				if (pd == null)
					return 4;
				if (ClassInfo.GetClassInfo(pd.ComponentType) == null)
					return 4;
				return 1;
			}
		}
	}
}

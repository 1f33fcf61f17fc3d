using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Apex;
using MiviVan;
using Xunit;

// The window tests draw text, and Mono's font lookup may not run on two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Apex.Tests
{
	/// <summary>
	/// The main window's jobs, run on the window that Program.Main starts. The window's
	/// handle is made without OnCreateControl, which would open the test runner's arguments as a file.
	/// </summary>
	public class ShellTests
	{
		static ApexMDI OpenWindow()
		{
			var form = (ApexMDI)ApexMDI.LoadUI();
			// Reading Handle creates the window's handle.
			Assert.NotEqual(IntPtr.Zero, form.Handle);
			return form;
		}

		static ToolStripMenuItem Menu(ApexMDI form, int index) => (ToolStripMenuItem)form.MainMenuStrip.Items[index];

		static string[] Texts(ToolStripMenuItem menu) => menu.DropDownItems.OfType<DynaForm.MenuItem>().Select(i => i.Text).ToArray();

		static IList TreeRoots(ApexMDI form)
		{
			var list = new ArrayList();
			// The window fills the list with its tree's root nodes.
			form.Invoke(MSG.TreeList, 0, list);
			return list;
		}

		[Fact]
		public void WindowOpensWithFileAndUnityMenusTreeAndProperties()
		{
			using (var form = OpenWindow())
			{
				Assert.Equal(new[] { "File", "Unity" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal(new[] { "New", "Open...", "Save", "Save As...", "Recent Files", "Close", "Exit" }, Texts(Menu(form, 0)));
				Assert.Equal(4, Menu(form, 1).DropDownItems.Count);
				var views = form.Controls.OfType<DynaForm.Window>().Select(w => w.Content.GetType().Name).ToArray();
				Assert.Equal(new[] { "TreeView", "PropertiesView" }, views);
			}
		}

		[Fact]
		public void NewGivesAnEmptyPlanAndCloseDropsIt()
		{
			using (var form = OpenWindow())
			{
				Assert.Equal(1, form.Invoke(MSG.Command, Command.FileNew, null));
				var roots = TreeRoots(form);
				// One root is there before any document. It is the one left after Close.
				Assert.Equal(2, roots.Count);
				var document = Assert.IsType<Document>(roots[1]);
				Assert.IsType<Plan>(document.Nodes.Single());
				Assert.EndsWith("[New Document]", form.Text);

				// Closing is offered only while there is a document.
				var close = Menu(form, 0).DropDownItems.OfType<DynaForm.MenuItem>().Single(i => i.Command == Command.FileClose);
				// A result of 1 means Close is offered; after closing, the same call gives 0.
				Assert.Equal(1, form.Invoke(MSG.Command, close, close));
				form.Invoke(MSG.Command, close, null);
				Assert.Single(TreeRoots(form));
				Assert.Equal(0, form.Invoke(MSG.Command, close, close));
			}
		}

		[Fact]
		public void RecentFilesAreListedNewestFirstOnceEach()
		{
			// Eleven files with a limit of 9 push out recent0 and recent1. Adding names[5] again
			// moves it to the front instead of listing it twice. These entries stay stored after
			// the test.
			var names = Enumerable.Range(0, 11).Select(i => $"/tmp/recent{i}.ifc").ToArray();
			foreach (var name in names)
				RegStrings.AddFirst("mru", 9, name);
			RegStrings.AddFirst("mru", 9, names[5]);

			using (var form = OpenWindow())
			{
				var file = Menu(form, 0);
				var placeholder = file.DropDownItems.OfType<DynaForm.MenuItem>().Single(i => i.Command == Command.FileMru);
				form.Invoke(MSG.Command, placeholder, placeholder);
				var listed = file.DropDownItems.Cast<ToolStripItem>().Where(i => i.Text.StartsWith("&")).Select(i => i.Text).ToArray();
				Assert.Equal(9, listed.Length);
				Assert.Equal("&1 " + names[5], listed[0]);
				Assert.Equal("&2 " + names[10], listed[1]);
				Assert.DoesNotContain(listed, t => t.EndsWith(names[1]));
				// The placeholder is hidden once the list replaces it.
				Assert.False(placeholder.Available);
			}
		}

		[Fact]
		public void LanguageSwitchRetranslatesTheMenus()
		{
			// Saved so the finally block can put both cultures back, along with the translator,
			// for the tests that follow.
			var culture = Thread.CurrentThread.CurrentCulture;
			var uiCulture = Thread.CurrentThread.CurrentUICulture;
			using (var form = OpenWindow())
			{
				try
				{
					// The brackets show which texts went through the translator.
					Language.Translator = text => "<" + text + ">";
					// The language is a property of the main window, set from the properties window.
					typeof(ApexMDI).GetProperty("Language", BindingFlags.Instance | BindingFlags.NonPublic)
						.SetValue(form, new CultureInfo("de-DE"));
					Assert.Equal("<File>", Menu(form, 0).Text);
					Assert.Equal("<New>", Texts(Menu(form, 0))[0]);
				}
				finally
				{
					Language.Translator = null;
					Thread.CurrentThread.CurrentCulture = culture;
					Thread.CurrentThread.CurrentUICulture = uiCulture;
				}
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			var form = OpenWindow();
			Assert.Equal(1, form.Invoke(MSG.Command, Command.Exit, null));
			// Exit disposes the window itself, so this test has no using block.
			Assert.True(form.IsDisposed);
		}
	}
}

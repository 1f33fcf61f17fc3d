using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Apex;
using MiviVan;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The main window's File jobs on copies of the small test models in a temporary
	/// folder, since loading writes a .qbim beside the file. Files are opened through the window's
	/// own LoadFile, which the Open dialog, the command line and the recent files list all call.
	/// Each test runs on an STA thread like Program.Main (the view asks for one).
	/// </summary>
	public class FileJobTests
	{
		static void WithWindow(Action<ApexMDI, string> job)
		{
			var folder = Path.Combine(Path.GetTempPath(), "apexfile" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Exception failure = null;
			var thread = new Thread(() =>
			{
				try
				{
					using (var form = (ApexMDI)ApexMDI.LoadUI())
					{
						// Shown as the user sees it (the view takes its plan when its handle is made, the
						// tool windows are laid out when the window's is), marked created first so that
						// OnCreateControl does not open the runner's arguments.
						Assert.NotEqual(IntPtr.Zero, form.Handle);
						typeof(System.Windows.Forms.Control).GetField("is_created", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, true);
						form.Show();
						job(form, folder);
					}
				}
				catch (Exception ex)
				{
					failure = ex;
				}
			});
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			thread.Join();
			Directory.Delete(folder, true);
			if (failure != null)
				ExceptionDispatchInfo.Capture(failure).Throw();
		}

		static string Copy(string folder, string name)
		{
			var path = Path.Combine(folder, name);
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), path);
			return path;
		}

		static bool Load(ApexMDI form, string path) => (bool)typeof(ApexMDI).GetMethod("LoadFile", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { path });

		static bool Save(ApexMDI form, string path) => (bool)typeof(ApexMDI).GetMethod("SaveDocument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { path });

		/// <summary>Runs job, closing each message box that it shows; gives their texts.</summary>
		static List<string> Answering(Action job)
		{
			var said = new List<string>();
			using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
			{
				timer.Tick += (s, e) =>
				{
					foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
					{
						said.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
						box.Close();
					}
				};
				timer.Start();
				job();
			}
			return said;
		}

		static Document Loaded(ApexMDI form)
		{
			var list = new ArrayList();
			form.Invoke(MSG.TreeList, 0, list);
			return list.OfType<Document>().Single();
		}

		static Control Content(ApexMDI form, string name) => form.Controls.OfType<DynaForm.Window>().Select(w => w.Content).Single(c => c.GetType().Name == name);

		/// <summary>What the properties window shows after the idle timer's second tick (the selection reaches it then).</summary>
		static PropertyGrid Properties(ApexMDI form)
		{
			for (int tick = 0; tick < 2; tick++)
				typeof(AppRootForm).GetMethod("OnTimer", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
			var properties = Content(form, "PropertiesView");
			return (PropertyGrid)properties.GetType().GetField("grid", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(properties);
		}

		/// <summary>Loads the small model and lets the load's updates reach the windows, as the program idles before a click; gives the tree.</summary>
		static Control LoadedTree(ApexMDI form, string folder)
		{
			Assert.True(Load(form, Copy(folder, "small2x3.ifc")));
			Properties(form);
			return Content(form, "TreeView");
		}

		[Fact]
		public void OpenIfcLoadsTheModelIntoTheTree()
		{
			WithWindow((form, folder) =>
			{
				var path = Copy(folder, "small2x3.ifc");
				Assert.True(Load(form, path));
				var document = Loaded(form);
				Assert.Equal("small2x3", document.Name);
				Assert.NotEmpty(document.Nodes.OfType<IfcQuickLoad>());
				Assert.True(File.Exists(Path.ChangeExtension(path, ".qbim")));
				Assert.EndsWith(path, form.Text);
			});
		}

		[Fact]
		public void SaveAsApexAndOpenItAgain()
		{
			WithWindow((form, folder) =>
			{
				Assert.True(Load(form, Copy(folder, "small2x3.ifc")));
				var apex = Path.Combine(folder, "saved.apex");
				Assert.True(Save(form, apex));
				Assert.True(Load(form, apex));
				var document = Loaded(form);
				Assert.Equal("saved", document.Name);
				Assert.NotEmpty(document.Nodes.OfType<IfcQuickLoad>());
				Assert.EndsWith(apex, form.Text);
			});
		}

		[Fact]
		public void RecentFileReopensAtTheTopOfTheList()
		{
			WithWindow((form, folder) =>
			{
				var first = Copy(folder, "small2x3.ifc");
				Assert.True(Load(form, first));
				Assert.True(Load(form, Copy(folder, "small4.ifc")));
				Assert.Equal(0, form.Invoke(MSG.Command, Command.FileMru, first));
				Assert.Equal("small2x3", Loaded(form).Name);
				Assert.Equal(first, new RegStrings("mru").Cast<string>().First());
			});
		}

		[Fact]
		public void OpenTwoIfcFilesComparesThemAndLoadsTheFirst()
		{
			WithWindow((form, folder) =>
			{
				// The Open dialog's two-file path: the comparison reads both models (its result is not
				// shown), then the first one loads.
				var first = Copy(folder, "small2x3.ifc");
				typeof(ApexMDI).GetMethod("CompareFiles", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { first, Copy(folder, "small4.ifc") });
				Assert.True(Load(form, first));
				Assert.Equal("small2x3", Loaded(form).Name);
			});
		}

		[Fact]
		public void SaveAsQuickLoadAndOpenIt()
		{
			WithWindow((form, folder) =>
			{
				Assert.True(Load(form, Copy(folder, "small2x3.ifc")));
				var qbim = Path.Combine(folder, "saved.qbim");
				Assert.True(Save(form, qbim));
				Assert.True(Load(form, qbim));
				var document = Loaded(form);
				Assert.Equal("saved", document.Name);
				Assert.Contains(document.Nodes.OfType<IfcQuickLoad>().Single().Descendants.OfType<IfcStub>(), stub => stub.RepresentedClassID == ClassID.IfcWallStandardCase && stub.HasMesh);
				Assert.EndsWith(qbim, form.Text);
			});
		}

		[Fact]
		public void SaveAsStlWritesTheShownModelAndO2cSaysItFailed()
		{
			WithWindow((form, folder) =>
			{
				Assert.True(Load(form, Copy(folder, "small2x3.ifc")));
				var stl = Path.Combine(folder, "saved.stl");
				var o2c = Path.Combine(folder, "saved.o2c");
				// The exports report their result in a message box; the renderer stand-in writes no .o2c.
				var said = Answering(() =>
				{
					Assert.True(Save(form, stl));
					Assert.True(Save(form, o2c));
				});
				Assert.Equal(new[] { stl + " saved successfully.", "Failed to write " + o2c }, said);
				var lines = File.ReadAllLines(stl);
				Assert.Equal("solid apex", lines[0]);
				// The wall and the slab (12 triangles each) and the project's marker, a shrunk cone (30).
				Assert.Equal((12 + 12 + 30) * 3, lines.Count(line => line.StartsWith("vertex ")));
			});
		}

		[Fact]
		public void PropertiesWindowShowsTheNodeSelectedInTheTree()
		{
			WithWindow((form, folder) =>
			{
				var tree = LoadedTree(form, folder);
				void Send(int msg, int wParam, int lParam) => typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic)
					.Invoke(tree, new object[] { Message.Create(tree.Handle, msg, (IntPtr)wParam, (IntPtr)lParam) });
				// A click on the icon of the second row (the document; rows are 23 pixels high from 4),
				// then Right opens it and Right again steps to its first child, the plan.
				Send(0x0201, 1, 30 | (36 << 16));
				Send(0x0202, 0, 30 | (36 << 16));
				Send(0x0100, (int)Keys.Right, 0);
				Send(0x0100, (int)Keys.Right, 0);
				var grid = Properties(form);
				Assert.IsType<Plan>(grid.SelectedObject);
				var root = grid.SelectedGridItem;
				while (root.Parent != null)
					root = root.Parent;
				// Listed under their categories; a length shows with its unit (millimetres).
				var paper = root.GridItems.Cast<GridItem>().SelectMany(category => category.GridItems.Cast<GridItem>()).Single(item => item.Label == "PaperSize");
				Assert.Equal("297; 210 mm", paper.PropertyDescriptor.Converter.ConvertToString(paper.Value));
			});
		}

		/// <summary>
		/// A failed open (a text file named .ifc) shows the reader's error, then fails with it; the view
		/// that the load opened stays usable (it paints, takes the mouse and drops the wait cursor) and a
		/// good model loads after it.
		/// </summary>
		[Fact]
		public void FailedOpenLeavesTheWindowUsable()
		{
			WithWindow((form, folder) =>
			{
				var notes = Path.Combine(folder, "notes.ifc");
				File.WriteAllText(notes, "These are my notes.");
				bool loaded = true;
				var said = Answering(() => loaded = Load(form, notes));
				Assert.False(loaded);
				var view = (Plan.View)Content(form, "EmbeddableViewerControl");
				string message = new InvalidIfcFileException().Message;
				Assert.Equal(2, said.Count);
				Assert.StartsWith(message, said[0]);
				Assert.Equal(string.Join(Environment.NewLine, message, "Read failure", "Couldn't load " + notes), said[1]);
				Assert.Equal(Cursors.Arrow, view.Cursor);
				bool painted = false;
				view.OnRenderStarting += (s, e) => painted = true;
				ViewJobTests.Mouse(view, 0x0F, 0, 0, 0);
				Assert.True(painted);
				ViewJobTests.Mouse(view, 0x200, 10, 10, 0);
				ViewJobTests.Click(view, 10, 10);
				Assert.True(Load(form, Copy(folder, "small2x3.ifc")));
				Assert.Equal("small2x3", Loaded(form).Name);
			});
		}

		/// <summary>
		/// Points stored at an archive version before 10 (as floats) read back as they were, and the
		/// stored array is left as it was.
		/// </summary>
		[Fact]
		public void PointsStoredAtAnOldArchiveVersionReadBack()
		{
			var points = new[] { new WideVector3(1, 2, 3), new WideVector3(4.5, 5, 6) };
			var stored = points;
			var stream = new MemoryStream();
			new Archive(stream, true) { Version = 9 }.Serialize(ref stored);
			stream.Position = 0;
			WideVector3[] read = null;
			new Archive(stream, false) { Version = 9 }.Serialize(ref read);
			Assert.Same(points, stored);
			Assert.Equal(points, read);
		}

		/// <summary>
		/// The properties follow the window last clicked: a tree row, then the view, then a tree row
		/// again (the document's, which the view's list does not hold).
		/// </summary>
		[Fact]
		public void PropertiesFollowTheTreeAgainAfterAClickInTheView()
		{
			WithWindow((form, folder) =>
			{
				var tree = LoadedTree(form, folder);
				ViewJobTests.Click(tree, 30, 36);
				Assert.IsType<Document>(Properties(form).SelectedObject);
				var view = Content(form, "EmbeddableViewerControl");
				ViewJobTests.Mouse(view, 0x0F, 0, 0, 0);
				ViewJobTests.Click(view, 10, 10);
				Assert.IsNotType<Document>(Properties(form).SelectedObject);
				ViewJobTests.Click(tree, 30, 36);
				Assert.IsType<Document>(Properties(form).SelectedObject);
			});
		}

		/// <summary>
		/// A plain click on a row under the file section selects that row alone, as it does elsewhere
		/// in the tree.
		/// </summary>
		[Fact]
		public void PlainClicksOnTheFileRowsSelectTheLastOneAlone()
		{
			WithWindow((form, folder) =>
			{
				var tree = LoadedTree(form, folder);
				// The document's box (second row), the section's (fourth), then its header and data rows.
				ViewJobTests.Click(tree, 10, 38);
				ViewJobTests.Click(tree, 26, 84);
				ViewJobTests.Click(tree, 62, 107);
				ViewJobTests.Click(tree, 62, 130);
				var rows = Loaded(form).Nodes.OfType<IfcFileSection>().Single().Nodes.Cast<Node>();
				Assert.Equal(new[] { false, true }, rows.Select(row => row.IsSelected));
			});
		}

		/// <summary>
		/// A plain click on a product in the view (wide enough to show it) selects nothing new, yet the
		/// properties follow the view from then on: they show its plan in place of the tree's row.
		/// </summary>
		[Fact]
		public void PropertiesFollowTheViewAfterAClickOnAProduct()
		{
			WithWindow((form, folder) =>
			{
				var tree = LoadedTree(form, folder);
				ViewJobTests.Click(tree, 30, 36);
				Assert.IsType<Document>(Properties(form).SelectedObject);
				form.Width = 1000;
				var view = (EmbeddableViewer.EmbeddableViewerControl)Content(form, "EmbeddableViewerControl");
				view.RotateCameraToLookAt(Assert.Single(view.GetProductsOfType(new[] { "IfcWallStandardCase" }, true)));
				ViewJobTests.Mouse(view, 0x0F, 0, 0, 0);
				ViewJobTests.Click(view, view.ClientSize.Width / 2, view.ClientSize.Height / 2);
				Assert.IsType<Plan>(Properties(form).SelectedObject);
			});
		}
	}
}

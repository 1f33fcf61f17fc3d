using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using Apex;
using MiviVan;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The main window's File jobs (issue 14) on copies of the small test models in a temporary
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
						// Shown as the user sees it (the view takes its plan when its handle is made),
						// marked created first so that OnCreateControl does not open the runner's arguments.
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

		static Document Loaded(ApexMDI form)
		{
			var list = new ArrayList();
			form.Invoke(MSG.TreeList, 0, list);
			return list.OfType<Document>().Single();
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
				Assert.True((bool)typeof(ApexMDI).GetMethod("SaveDocument", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { apex }));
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
	}
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddableViewer;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The 3D view's jobs (issue 15) driven as a user drives them: mouse messages reach the view's own
	/// window procedure, on the small IFC2x3 model loaded in the viewer control.
	/// </summary>
	public class ViewJobTests
	{
		internal static void OnSta(Action<EmbeddableViewerControl> job, string modelName = "small2x3.ifc")
		{
			Exception failure = null;
			var thread = new System.Threading.Thread(() =>
			{
				var folder = Path.Combine(Path.GetTempPath(), "view" + Guid.NewGuid().ToString("N"));
				try
				{
					using (var form = new Form { Width = 640, Height = 480 })
					{
						var viewer = new EmbeddableViewerControl { Dock = DockStyle.Fill };
						form.Controls.Add(viewer);
						form.Show();
						Directory.CreateDirectory(folder);
						var model = Path.Combine(folder, modelName);
						File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", modelName), model);
						viewer.LoadIfcDocument(model);
						job(viewer);
					}
				}
				catch (Exception e)
				{
					failure = e;
				}
				finally
				{
					Directory.Delete(folder, true);
				}
			});
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
				throw new Exception(failure.ToString());
		}

		/// <summary>A mouse message at a client point, as the window system hands it to the view.</summary>
		internal static void Mouse(Control view, int msg, int x, int y, int buttons)
		{
			var m = Message.Create(view.Handle, msg, (IntPtr)buttons, (IntPtr)((y << 16) | (x & 0xffff)));
			typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(view, new object[] { m });
		}

		internal static void Click(Control view, int x, int y)
		{
			Mouse(view, 0x201, x, y, 1);
			Mouse(view, 0x202, x, y, 0);
		}

		/// <summary>
		/// A click picks the product under the cursor from the view's ID buffer; in multi-select mode it
		/// toggles that product's selection, so a second click on the same spot deselects it.
		/// </summary>
		[Fact]
		public void ClickOnAProductTogglesItsSelection()
		{
			OnSta(v =>
			{
				var wall = Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true));
				v.RotateCameraToLookAt(wall);
				v.SetSelectionMode(true);
				Mouse(v, 0x0F, 0, 0, 0); // WM_PAINT: the scene is drawn, its ID buffer with it
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				Click(v, x, y);
				Assert.Contains(Assert.Single(v.GetSelectedProducts()), v.GetAllProducts());
				Click(v, x, y);
				Assert.Empty(v.GetSelectedProducts());
			});
		}
	}
}

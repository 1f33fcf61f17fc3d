using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EmbeddableViewer;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The viewer control's jobs, run through the control hosted in a form as a container
	/// hosts it, on a copy of the small IFC2x3 model (the quick-load cache is written beside it).
	/// </summary>
	public class ViewerControlTests
	{
		/// <summary>
		/// The field initialisers run in the constructor, so the form and viewer are made on the
		/// thread that builds the Host, which is the STA thread.
		/// </summary>
		sealed class Host : IDisposable
		{
			public readonly Form Form = new Form { Width = 640, Height = 480 };
			public readonly EmbeddableViewerControl Viewer = new EmbeddableViewerControl { Dock = DockStyle.Fill };
			readonly string folder = Path.Combine(Path.GetTempPath(), "viewer" + Guid.NewGuid().ToString("N"));

			public Host()
			{
				Form.Controls.Add(Viewer);
				Form.Show();
				Directory.CreateDirectory(folder);
				var model = Path.Combine(folder, "small2x3.ifc");
				File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "small2x3.ifc"), model);
				Viewer.LoadIfcDocument(model);
			}

			public void Dispose()
			{
				// The viewer is disposed with the form before the folder and the cache beside the
				// model are deleted.
				Form.Dispose();
				Directory.Delete(folder, true);
			}
		}

		/// <summary>The control wants a single-threaded apartment, as a container gives it.</summary>
		static void OnSta(Action<Host> job)
		{
			// The exception is carried back from the STA thread and rethrown with its full trace.
			Exception failure = null;
			var thread = new System.Threading.Thread(() =>
			{
				try
				{
					using (var host = new Host())
						job(host);
				}
				catch (Exception e)
				{
					failure = e;
				}
			});
			thread.SetApartmentState(System.Threading.ApartmentState.STA);
			thread.Start();
			thread.Join();
			if (failure != null)
				throw new Exception(failure.ToString());
		}

		[Fact]
		public void ModelLoadsItsProductsAndUnloads()
		{
			OnSta(host =>
			{
				// The small model holds 4 products.
				Assert.Equal(4, host.Viewer.GetAllProducts().Length);
				host.Viewer.UnloadModel("");
				Assert.Empty(host.Viewer.GetAllProducts());
			});
		}

		[Fact]
		public void ProductsAreSelectedColouredAndHiddenByGuidAndType()
		{
			OnSta(host =>
			{
				var v = host.Viewer;
				var walls = v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true);
				var wall = Assert.Single(walls);
				v.SetOverrideColour(walls, 0x00ff00);
				// Only the low 24 bits are compared, so whatever the top byte holds does not
				// matter.
				Assert.Equal(0x00ff00u, v.GetOverrideColour(wall) & 0xffffff);
				v.SelectProductsOfType("IfcSlab");
				Assert.Equal(v.GetProductsOfType(new[] { "IfcSlab" }, true), v.GetSelectedProducts());
				v.ShowProducts(walls, false);
				Assert.Equal(walls, v.FilterByVisibility(v.GetAllProducts(), true, false, false));
			});
		}

		/// <summary>
		/// Each product type and predefined type takes a slot of the colour table; past its
		/// 512 slots the colours are still looked up.
		/// </summary>
		[Fact]
		public void ManyProductTypesGetAColour()
		{
			OnSta(host =>
			{
				var colours = host.Viewer.TexAndColourManager;
				// Running 10 past the table's size takes the lookup past its end. The test passes
				// if nothing throws.
				for (int i = 0; i < TextureLookupManager.MaxIfcClasses + 10; i++)
					colours.GetMaterialARGB(ColourUse.FigureDiffuse, new MiviVan.IfcStub { PredefinedType = i });
			});
		}

		[Fact]
		public void ClippingPlaneIsDefinedActivatedAndDeleted()
		{
			OnSta(host =>
			{
				var v = host.Viewer;
				var id = Guid.NewGuid();
				Assert.True(v.DefineClippingPlane(id, 0, 1, 0, -1, 0xff0000, true));
				Assert.Equal(1, v.GetClippingPlanes(out var ids, false));
				Assert.Equal(id, ids[0]);
				Assert.True(v.GetClippingPlaneInfo(id, out _, out double b, out _, out _, out _, out _, out _, out _));
				// The normal's b read back must equal the 1 that was defined, to 6 places.
				Assert.Equal(1, b, 6);
				v.DeleteClippingPlane(id);
				Assert.Equal(0, v.GetClippingPlanes(out _, false));
			});
		}

		[Fact]
		public void CameraMovesAndTurnsOrthographic()
		{
			OnSta(host =>
			{
				var v = host.Viewer;
				v.SetCameraPosition(10.0, 5.0, 20.0);
				v.GetCameraPosition(out double x, out double y, out double z);
				// Rounding to 3 places allows for the precision lost in the position's round trip.
				Assert.Equal(new[] { 10.0, 5.0, 20.0 }, new[] { x, y, z }.Select(c => Math.Round(c, 3)));
				v.SetPerspective(false);
				Assert.False(v.GetPerspective());
			});
		}

		/// <summary>A container asking whether the control may be scripted or fed untrusted data is told no.</summary>
		[Fact]
		public void ControlIsNotSafeForScriptingOrUntrustedData()
		{
			OnSta(host =>
			{
				IObjectSafety safety = host.Viewer;
				// This is the well-known interface ID of IDispatch.
				var dispatch = new Guid("00020400-0000-0000-C000-000000000046");
				Assert.Equal(0, safety.GetInterfaceSafetyOptions(ref dispatch, out int supported, out int enabled));
				// S_OK is returned, but with no safety option supported or enabled.
				Assert.Equal(0, supported | enabled);
				// The value 3 asks for both the untrusted-caller (1) and untrusted-data (2)
				// options; a nonzero HRESULT refuses them.
				Assert.NotEqual(0, safety.SetInterfaceSafetyOptions(ref dispatch, 3, 3));
			});
		}

		[Fact]
		public void ModelIsExportedAsGlb()
		{
			OnSta(host =>
			{
				var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".glb");
				Assert.True(host.Viewer.SaveAsGLB(file, ""));
				var bytes = File.ReadAllBytes(file);
				File.Delete(file);
				Assert.Equal("glTF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
				// A GLB file has a 12-byte header, then the first chunk's length at byte 12, its
				// type at 16 and its JSON at 20.
				var json = System.Text.Encoding.UTF8.GetString(bytes, 20, BitConverter.ToInt32(bytes, 12));
				Assert.Contains("\"meshes\"", json);
				Assert.Contains("\"nodes\"", json);
			});
		}

		/// <summary>With a second model loaded beside the first, the model asked for by its ID is the one exported.</summary>
		[Fact]
		public void SecondModelIsExportedAsGlbByItsId()
		{
			OnSta(host =>
			{
				var folder = Path.Combine(Path.GetTempPath(), "glb" + Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(folder);
				try
				{
					var second = Path.Combine(folder, "boxes2x3.ifc");
					File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "boxes2x3.ifc"), second);
					Assert.True(host.Viewer.LoadAdditionalModel(second, "second", ""));
					string first = Path.Combine(folder, "first.glb"), other = Path.Combine(folder, "second.glb");
					Assert.True(host.Viewer.SaveAsGLB(first, ""));
					Assert.True(host.Viewer.SaveAsGLB(other, "second"));
					// If the exports differed only by the model ID, their bytes would still be
					// equal, so differing bytes show the second model was exported.
					Assert.NotEqual(File.ReadAllBytes(first), File.ReadAllBytes(other));
				}
				finally
				{
					Directory.Delete(folder, true);
				}
			});
		}
	}
}

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddableViewer;
using MiviVan;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The 3D view's jobs driven as a user drives them: mouse messages reach the view's own
	/// window procedure, on the small IFC2x3 model loaded in the viewer control.
	/// </summary>
	public class ViewJobTests
	{
		/// <summary>Loads a copy of the model into the viewer control in a form, on a single-threaded apartment (beforeLoad sets the control up first).</summary>
		internal static void OnSta(Action<EmbeddableViewerControl> job, string modelName = "small2x3.ifc", Action<EmbeddableViewerControl> beforeLoad = null)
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
						beforeLoad?.Invoke(viewer);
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
					if (Directory.Exists(folder)) Directory.Delete(folder, true);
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
		/// A drag as the user makes it: the cursor travels on screen (the renderer reads that travel
		/// as the raw mouse movement) while the view gets the button and move messages; between
		/// them the camera is processed, as the view's timer does while the view has focus.
		/// </summary>
		static void Drag(EmbeddableViewerControl view, int downMsg, int button, int x0, int y0, int x1, int y1)
		{
			var portal = view.Plan.Nodes.Single(n => n.GetType().Name == "ViewPort3D");
			Cursor.Position = view.PointToScreen(new System.Drawing.Point(x0, y0));
			Mouse(view, downMsg, x0, y0, button);
			Cursor.Position = view.PointToScreen(new System.Drawing.Point(x1, y1));
			Mouse(view, 0x200, x1, y1, button);
			portal.GetType().GetMethod("ProcessCamera").Invoke(portal, null);
			Mouse(view, downMsg + 1, x1, y1, 0);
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

		/// <summary>
		/// A free measurement: each click on the slab snaps to its nearest corner, and the distance
		/// between the two corners is recorded for the model.
		/// </summary>
		[Fact]
		public void TwoClicksMeasureADistance()
		{
			OnSta(v =>
			{
				var wall = Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true));
				v.RotateCameraToLookAt(wall);
				Mouse(v, 0x0F, 0, 0, 0);
				v.SetMeasurementDimension(0);
				v.StartMeasurement(false, false);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				Click(v, x - 40, y);
				Click(v, x + 40, y);
				Assert.Equal(1, v.GetModelMeasurements("", out _, out _, out var distance, out _));
				Assert.Equal(6, distance[0], 3);
			});
		}

		/// <summary>
		/// The view's context menu sets a display layer per type: walls go to the hidden layer,
		/// slabs to the transparent one, as the user picks them from its Hidden and Transparent menus.
		/// </summary>
		[Fact]
		public void TypesAreHiddenAndMadeTransparentByLayer()
		{
			OnSta(v =>
			{
				var menu = new DynaForm.ContextMenu(v);
				typeof(ContextMenuStrip).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new System.ComponentModel.CancelEventArgs() });
				DynaForm.MenuItem Item(string group, string type) => menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == group)
					.DropDownItems.OfType<DynaForm.MenuItem>().Single(i => i.Text.Contains(type));
				Item("Hidden", "Wall Standard Case").PerformClick();
				Item("Transparent", "Slab").PerformClick();
				var all = v.GetAllProducts();
				Assert.Equal(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true), v.FilterByVisibility(all, true, false, false));
				Assert.Equal(v.GetProductsOfType(new[] { "IfcSlab" }, true), v.FilterByVisibility(all, false, true, false));
			});
		}

		/// <summary>
		/// A wall hidden from the view's context menu is passed over: a multi-select click where it
		/// was and a rubber band around the whole view leave it unselected.
		/// </summary>
		[Fact]
		public void HiddenWallIsNeitherClickedNorBanded()
		{
			OnSta(v =>
			{
				var wall = Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true));
				v.RotateCameraToLookAt(wall);
				var menu = new DynaForm.ContextMenu(v);
				typeof(ContextMenuStrip).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new System.ComponentModel.CancelEventArgs() });
				menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Hidden").DropDownItems.OfType<DynaForm.MenuItem>().Single(i => i.Text.Contains("Wall Standard Case")).PerformClick();
				v.SetSelectionMode(true);
				Mouse(v, 0x0F, 0, 0, 0);
				int w = v.ClientSize.Width, h = v.ClientSize.Height;
				Click(v, w / 2, h / 2 + 40); // where the wall shows below the slab
				Assert.DoesNotContain(wall, v.GetSelectedProducts());
				v.SetMouseButtonMode(true, "l", "rubber band");
				Drag(v, 0x201, 1, 2, 2, w - 2, h - 2);
				Assert.DoesNotContain(wall, v.GetSelectedProducts());
			});
		}

		/// <summary>
		/// A click after asking for a horizontal clipping plane puts the plane through the clicked
		/// point of the slab; its solid cap (the section through what it cuts) is made and drawn.
		/// </summary>
		[Fact]
		public void ClickMakesAClippingPlaneThatTakesACap()
		{
			OnSta(v =>
			{
				v.RotateCameraToLookAt(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single());
				Mouse(v, 0x0F, 0, 0, 0);
				Assert.True(v.CreateClippingPlaneFromClick(EmbeddableViewerControl.PlaneType.Horizontal));
				Click(v, v.ClientSize.Width / 2, v.ClientSize.Height / 2);
				Assert.Equal(1, v.GetClippingPlanes(out var ids, true));
				v.GenerateClippingPlaneCap(ids[0]);
				Mouse(v, 0x0F, 0, 0, 0);
				Assert.True(v.GetClippingPlaneInfo(ids[0], out var a, out var b, out var c, out var d, out _, out _, out _, out var hasCap));
				Assert.Equal(new[] { 0.0, 1.0, 0.0, 0.0 }, new[] { a, b, c, d }.Select(n => Math.Round(n, 6)));
				Assert.True(hasCap);
			});
		}

		/// <summary>
		/// A box dragged around the wall with the rubber band button selects it; a box of no size
		/// selects nothing.
		/// </summary>
		[Fact]
		public void RubberBandAroundTheWallSelectsIt()
		{
			OnSta(v =>
			{
				var wall = Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true));
				v.RotateCameraToLookAt(wall);
				v.SetMouseButtonMode(true, "l", "rubber band");
				Mouse(v, 0x0F, 0, 0, 0);
				int w = v.ClientSize.Width, h = v.ClientSize.Height;
				Drag(v, 0x201, 1, w / 2, h / 2, w / 2, h / 2);
				Assert.Empty(v.GetSelectedProducts());
				Drag(v, 0x201, 1, 2, 2, w - 2, h - 2);
				Assert.Contains(wall, v.GetSelectedProducts());
			});
		}

		/// <summary>
		/// The view's context menu switches to orthographic, where a middle drag up scales the view;
		/// a menu closed without a choice leaves the perspective.
		/// </summary>
		[Fact]
		public void ContextMenuSwitchesToOrthographic()
		{
			OnSta(v =>
			{
				var menu = new MiviVan.DynaForm.ContextMenu(v);
				v.ContextMenuStrip = menu; // as the main window's view window gives its view
				Mouse(v, 0x0F, 0, 0, 0);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				var screen = v.PointToScreen(new System.Drawing.Point(x, y));
				Action rightClick = () =>
				{
					Mouse(v, 0x204, x, y, 2);
					Mouse(v, 0x205, x, y, 0);
					Mouse(v, 0x7B, screen.X, screen.Y, 0); // WM_CONTEXTMENU, which the release brings
				};
				rightClick();
				menu.Close();
				Assert.True(v.GetPerspective());
				rightClick();
				menu.Items.OfType<MiviVan.DynaForm.MenuItem>().Single(i => i.Command == Command.TogglePerspective).PerformClick();
				Assert.False(v.GetPerspective());
				float zoom = v.GetZoom();
				Drag(v, 0x207, 0x10, x, y, x, y - 50);
				Assert.True(v.GetZoom() > zoom, $"zoom {zoom} -> {v.GetZoom()}");
			});
		}

		/// <summary>
		/// A middle drag that starts on the wall orbits the camera: it turns and its eye moves; a
		/// press and release on the spot leaves it where it was.
		/// </summary>
		[Fact]
		public void MiddleDragOrbitsTheCamera()
		{
			OnSta(v =>
			{
				v.RotateCameraToLookAt(Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true)));
				Mouse(v, 0x0F, 0, 0, 0);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				v.GetCameraAngles(out _, out _, out float yaw);
				v.GetCameraPosition(out double ex, out double ey, out double ez);
				Drag(v, 0x207, 0x10, x, y, x, y);
				v.GetCameraAngles(out _, out _, out float still);
				Assert.Equal(yaw, still, 3);
				Drag(v, 0x207, 0x10, x, y, x + 100, y);
				v.GetCameraAngles(out _, out _, out float turned);
				v.GetCameraPosition(out double nx, out double ny, out double nz);
				Assert.InRange(yaw - turned, 1f, 90f);
				Assert.True(Math.Abs(nx - ex) + Math.Abs(nz - ez) > 0.01, $"eye {ex},{ez} -> {nx},{nz}");
			});
		}

		/// <summary>
		/// With Alt and the middle button bound to another camera, a middle drag without Alt still
		/// orbits.
		/// </summary>
		[Fact]
		public void MiddleDragOrbitsWithAnAltBindingBeside()
		{
			OnSta(v =>
			{
				v.SetMouseButtonMode(true, "m", "slide vertical", "alt");
				v.RotateCameraToLookAt(Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true)));
				Mouse(v, 0x0F, 0, 0, 0);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				v.GetCameraAngles(out _, out _, out float yaw);
				Drag(v, 0x207, 0x10, x, y, x + 100, y);
				v.GetCameraAngles(out _, out _, out float turned);
				Assert.InRange(yaw - turned, 1f, 90f);
			});
		}

		/// <summary>
		/// The other perspective cameras, each from its own drag: a left drag looks round (the eye
		/// stays, the view turns), a right drag slides (the eye moves, the view keeps its direction),
		/// and a middle click while the left button is held switches to flying, where moving up
		/// carries the eye along the view direction.
		/// </summary>
		[Fact]
		public void LeftRightAndFlyDragsLookSlideAndFly()
		{
			OnSta(v =>
			{
				v.RotateCameraToLookAt(Assert.Single(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true)));
				Mouse(v, 0x0F, 0, 0, 0);
				var portal = v.Plan.Nodes.Single(n => n.GetType().Name == "ViewPort3D");
				var camera = (global::Apex.ICamera)portal.GetType().GetProperty("Camera").GetValue(portal);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				var eye = camera.WorldPosWide;
				var look = camera.ZDirectionWorld;
				Drag(v, 0x201, 1, x, y, x + 100, y + 20);
				Assert.True((camera.WorldPosWide - eye).Length < 1e-3, $"eye {eye} -> {camera.WorldPosWide}");
				Assert.InRange(camera.ZDirectionWorld.Dot(look), 0, 0.99);

				eye = camera.WorldPosWide;
				look = camera.ZDirectionWorld;
				Drag(v, 0x204, 2, x, y, x + 50, y + 20);
				Assert.True((camera.WorldPosWide - eye).Length > 0.01, $"eye {eye} -> {camera.WorldPosWide}");
				Assert.Equal(1, camera.ZDirectionWorld.Dot(look), 6);

				eye = camera.WorldPosWide;
				Cursor.Position = v.PointToScreen(new System.Drawing.Point(x, y));
				Mouse(v, 0x201, x, y, 1);
				Mouse(v, 0x207, x, y, 0x11);
				Mouse(v, 0x208, x, y, 1);
				Cursor.Position = v.PointToScreen(new System.Drawing.Point(x, y - 50));
				Mouse(v, 0x200, x, y - 50, 1);
				portal.GetType().GetMethod("ProcessCamera").Invoke(portal, null);
				Mouse(v, 0x202, x, y - 50, 0);
				var moved = camera.WorldPosWide - eye;
				Assert.True(moved.Length > 0.01, $"eye {eye} -> {camera.WorldPosWide}");
				Assert.Equal(1, moved.Dot(camera.ZDirectionWorld) / moved.Length, 3);
			});
		}

		/// <summary>A line event hands its handlers both ends with Y flipped and Z kept.</summary>
		[Fact]
		public void LineEventKeepsBothEndsZ()
		{
			using (var form = new AppRootForm())
			{
				AppRootForm.LineEventArgs seen = null;
				form.Line += (sender, e) => seen = e;
				form.OnLine(false, new Vector3(1, 2, 3), new Vector3(4, 5, 6));
				Assert.Equal(new Vector3(1, -2, 3), seen.StartPos);
				Assert.Equal(new Vector3(4, -5, 6), seen.EndPos);
			}
		}

		/// <summary>
		/// The aligned window size leaves room for each scroll bar its style bit asks for: the
		/// vertical bar (0x200000) narrows the client width, the horizontal one (0x100000) its height;
		/// the client size is aligned and the window grows back by the bar, so it never shrinks.
		/// </summary>
		[Theory]
		[InlineData(0x200000, true, false)]
		[InlineData(0x100000, false, true)]
		public void AlignedWindowSizeLeavesRoomForTheStyledScrollBar(int style, bool vertical, bool horizontal)
		{
			var assembly = typeof(Plan).Assembly;
			var position = Activator.CreateInstance(assembly.GetType("Apex.Win32+WINDOWPOS"));
			position.GetType().GetField("cx").SetValue(position, 200);
			position.GetType().GetField("cy").SetValue(position, 100);
			var args = new object[] { position, style, 0, null, null };
			typeof(Plan.View).GetMethod("AlignWindowSize", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
			int width = 200 - (vertical ? SystemInformation.VerticalScrollBarWidth : 0);
			int height = 100 - (horizontal ? SystemInformation.HorizontalScrollBarHeight : 0);
			Assert.Equal(((width + 3) & ~3) + 1 + 200 - width, (int)args[3]);
			Assert.Equal(((height + 3) & ~3) + 1 + 100 - height, (int)args[4]);
		}

		/// <summary>
		/// A selected rectangle draws its eight grab handles into the HUD list when the view is
		/// drawn, so a pick on that list's primitives finds the handle by its order.
		/// </summary>
		[Fact]
		public void SelectedRectangleDrawsItsGrabHandles()
		{
			OnSta(v =>
			{
				var type = typeof(Plan).Assembly.GetType("Apex.Rectangle2D");
				var rectangle = (Node)Activator.CreateInstance(type);
				type.GetField("size", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rectangle, new Vector2(2, 1));
				v.Plan.AddNodes(rectangle);
				rectangle.IsSelected = true;
				Mouse(v, 0x0F, 0, 0, 0);
				int first = (int)type.GetField("FirstGrabHandle").GetValue(rectangle);
				Assert.NotEqual(-1, first);
				var pick = new PickInfo(new System.Drawing.Point()) { IsBatched = true, Primitive = first + 4, DisplayListPtr = (IntPtr)type.GetField("GrabDisplayListPtr").GetValue(rectangle) };
				var handle = type.GetMethod("IsGrabPrimitive").Invoke(rectangle, new object[] { pick });
				Assert.Equal("TopRight", handle.ToString());
			});
		}

		/// <summary>
		/// An octree of the wall's and the slab's silhouettes, flattened onto X and Y, spans both:
		/// each silhouette goes in with its own bounds.
		/// </summary>
		[Fact]
		public void OctreeOfSilhouettesSpansTheProducts()
		{
			OnSta(v =>
			{
				var stubs = v.GetProductsOfType(new[] { "IfcWallStandardCase", "IfcSlab" }, true).Select(guid => (IfcStub)v.Plan.CombinedQuickLoads.GuidToProduct(guid, Meshness.Yes)).ToList();
				Assert.Equal(2, stubs.Count);
				var context = new RenderContext(v.DDC, v);
				var octree = typeof(IfcStub).GetMethod("MakeOctreeOfSilhouettes", BindingFlags.Static | BindingFlags.NonPublic)
					.Invoke(null, new object[] { context, stubs, WideMatrix43.Identity });
				var cube = (WideRange3)octree.GetType().GetProperty("BoundingCube").GetValue(octree);
				var silhouette = typeof(IfcStub).GetMethod("GetSilhouette", BindingFlags.Instance | BindingFlags.NonPublic);
				foreach (var stub in stubs)
				{
					var box = ((FlatTriangleSoup)silhouette.Invoke(stub, new object[] { context, WideMatrix43.Identity, null })).BoundingBox;
					Assert.False(box.IsEmpty);
					Assert.InRange(box.X.Min, cube.X.Min - 1e-6, cube.X.Max + 1e-6);
					Assert.InRange(box.X.Max, cube.X.Min - 1e-6, cube.X.Max + 1e-6);
					Assert.InRange(box.Y.Min, cube.Y.Min - 1e-6, cube.Y.Max + 1e-6);
					Assert.InRange(box.Y.Max, cube.Y.Min - 1e-6, cube.Y.Max + 1e-6);
				}
				Assert.Equal(stubs.Count, ((System.Collections.IEnumerable)octree.GetType().GetMethod("GetContents").Invoke(octree, null)).Cast<object>().Count());
			});
		}
	}
}

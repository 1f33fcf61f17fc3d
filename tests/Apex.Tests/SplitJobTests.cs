using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EmbeddableViewer;
using MiviVan;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The split jobs started as a user starts them: the view's context menu on the
	/// selected products, or the mouse in the view; on two overlapping boxes (boxes2x3.ifc: box A
	/// 4 x 1 x 1 m, box B 1 x 2 x 2 m standing across its middle).
	/// </summary>
	public class SplitJobTests
	{
		const string BoxA = "1DWgwt6o1FOx7466fPk$jl", BoxB = "3Jf8PqSx9Dz9dLk1mNnRt3";

		static void OnBoxes(Action<EmbeddableViewerControl> job) => ViewJobTests.OnSta(job, "boxes2x3.ifc");

		static IfcStub Stub(EmbeddableViewerControl v, Guid guid) => (IfcStub)v.Plan.CombinedQuickLoads.GuidToProduct(guid, Meshness.Yes);

		static Guid Box(EmbeddableViewerControl v, string encoded) => v.GetProductsOfType(new[] { "IfcBuildingElementProxy" }, true).Single(g => Stub(v, g).EncodedGlobalId == encoded);

		static double Volume(EmbeddableViewerControl v, Guid guid) => Math.Abs(MeshWrapper.ToGeometry(v.DDC.dc, Stub(v, guid).MeshPtr, out _).Volume);

		/// <summary>Opens the view's context menu and clicks the command's entry, which must be enabled.</summary>
		static void Menu(EmbeddableViewerControl v, Command command)
		{
			var menu = v.ContextMenuStrip;
			typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { new CancelEventArgs() });
			var item = menu.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<DynaForm.MenuItem>()).Single(i => i.Command == command);
			Assert.True(item.Enabled, command + " is disabled");
			item.PerformClick();
			menu.Close();
		}

		/// <summary>
		/// Grid split of box A from the context menu: 2 x 3 parts whose volumes add up to the box's.
		/// </summary>
		[Fact]
		public void GridSplitFromTheContextMenu()
		{
			OnBoxes(v =>
			{
				var a = Box(v, BoxA);
				double whole = Volume(v, a);
				v.SelectProducts(new[] { a });
				Menu(v, Command.GridSplitSelectedGlobal);
				var parts = v.GetProductSplits(a);
				Assert.Equal(6, parts.Length);
				Assert.Equal(whole, parts.Sum(p => Volume(v, p)), 6);
			});
		}

		/// <summary>
		/// Box B marked as the splitter from the context menu, then box A split by it at B's middle:
		/// two parts, 1 and 3 of A's 4 metres long.
		/// </summary>
		[Fact]
		public void SplitByAnotherObject()
		{
			OnBoxes(v =>
			{
				Guid a = Box(v, BoxA), b = Box(v, BoxB);
				double whole = Volume(v, a);
				v.SelectProducts(new[] { b });
				Menu(v, Command.MarkAsObjectSplitter);
				v.SelectProducts(new[] { a });
				Menu(v, Command.SplitByObjectMiddles);
				var parts = v.GetProductSplits(a).Select(p => Volume(v, p) / whole).OrderBy(f => f).ToArray();
				Assert.Equal(new[] { 0.25, 0.75 }, parts.Select(f => Math.Round(f, 6)));
			});
		}

		/// <summary>
		/// Freehand split of box A as the host starts it: a click on the box in the view places the
		/// cutting line across its middle; a drag on the drawn line puts a new point there and pulls
		/// it up, closing the line to a triangle, and applying cuts that triangle out of the box.
		/// </summary>
		[Fact]
		public void FreehandSplitDrawnInTheView()
		{
			OnBoxes(v =>
			{
				var a = Box(v, BoxA);
				double whole = Volume(v, a);
				ViewJobTests.Mouse(v, 0x0F, 0, 0, 0);
				v.FreehandSplit(new[] { a });
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				ViewJobTests.Mouse(v, 0x0F, 0, 0, 0);
				ViewJobTests.Click(v, x, y);
				Assert.NotNull(v.FindInteractiveSplit());
				ViewJobTests.Mouse(v, 0x0F, 0, 0, 0);
				ViewJobTests.Mouse(v, 0x201, x, y, 1);
				ViewJobTests.Mouse(v, 0x200, x, y - 20, 1);
				ViewJobTests.Mouse(v, 0x202, x, y - 20, 0);
				var parts = v.ApplyInteractiveSplit().Select(p => Volume(v, p) / whole).OrderBy(f => f).ToArray();
				Assert.Equal(2, parts.Length);
				Assert.Equal(1, parts.Sum(), 6);
				Assert.InRange(parts[0], 0.01, 0.45);
			});
		}

		/// <summary>
		/// The opening that voids box B (0.5 x 0.5 m, through and past its 2 m height) is cut out of it as the
		/// model is read: B keeps 3.5 of its 4 m³.
		/// </summary>
		[Fact]
		public void OpeningCookieCutsTheProductItVoids()
		{
			OnBoxes(v => Assert.Equal(3.5, Volume(v, Box(v, BoxB)) / 1e9, 6));
		}

		/// <summary>
		/// Box B held twice under its GUID (a copy as the model makes for a second floor): the host's
		/// merge of A and B takes both copies of B out of the tree and the lookup, and its unmerge puts
		/// both back.
		/// </summary>
		[Fact]
		public void MergeTakesEveryCopyOfAProduct()
		{
			OnBoxes(v =>
			{
				Guid a = Box(v, BoxA), b = Box(v, BoxB);
				var original = Stub(v, b);
				var parent = original.Parent;
				var model = (IfcQuickLoad)v.Plan.CombinedQuickLoads.Locate(b, Meshness.Yes);
				var copy = new IfcStub(b);
				model.CopyProductRecursive(v.Plan, original, copy, model.SolidDisplayList.PipeInto, false);
				parent.AddNodes(copy);
				Assert.True(v.MergeSplitProducts(new[] { a, b }, out Guid merged));
				Assert.Empty(v.Plan.CombinedQuickLoads.GuidToProducts(b, Meshness.Yes));
				Assert.DoesNotContain(parent.Nodes, n => n == original || n == copy);
				v.UnmergeProduct(merged);
				Assert.Equal(new[] { original, copy }, v.Plan.CombinedQuickLoads.GuidToProducts(b, Meshness.Yes));
			});
		}

		/// <summary>Grid parts selected together and merged from the context menu make one product of the whole volume.</summary>
		[Fact]
		public void MergeSplitPartsBack()
		{
			OnBoxes(v =>
			{
				var a = Box(v, BoxA);
				double whole = Volume(v, a);
				v.SelectProducts(new[] { a });
				Menu(v, Command.GridSplitSelectedGlobal);
				v.SelectProducts(v.GetProductSplits(a));
				Menu(v, Command.MergeSplits);
				var merged = v.GetProductsOfType(new[] { "IfcBuildingElementProxy" }, true).Where(g => Stub(v, g).MeshPtr != IntPtr.Zero).Except(new[] { Box(v, BoxB) }).ToArray();
				Assert.Equal(1, Volume(v, Assert.Single(merged)) / whole, 6);
			});
		}
	}
}

using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EmbeddableViewer;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// The viewer control's remaining jobs: events, measurement, splitting and the view's
	/// image, called as the example host calls the control, on a copy of the small IFC2x3 model.
	/// </summary>
	public class ViewerControlJobTests
	{
		/// <summary>
		/// This uses the shared single-threaded apartment helper with its default model.
		/// </summary>
		static void OnHost(Action<EmbeddableViewerControl> job) => ViewJobTests.OnSta(job);

		[Fact]
		public void SelectionEventReachesTheHost()
		{
			OnHost(v =>
			{
				object seen = null;
				// Only the sender is checked; it must be the selected product itself.
				v.AlterSelectionChangedEventHandling((s, e) => seen = s, true);
				var wall = v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single();
				v.SelectProducts(new[] { wall });
				Assert.Equal(wall, seen);
			});
		}

		[Fact]
		public void ProductSplitsIntoMembers()
		{
			OnHost(v =>
			{
				var wall = v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single();
				var members = v.SplitProduct(wall, 2, 1);
				Assert.Equal(2, members.Length);
				// Both lists are sorted first, as the split list may come back in another order.
				Assert.Equal(members.OrderBy(g => g), v.GetProductSplits(wall).OrderBy(g => g));
				Assert.Equal(wall, v.GetParentOfSplitProduct(members[0]));
			});
		}

		[Fact]
		public void HorizontalMeasurementReachesTheHost()
		{
			OnHost(v =>
			{
				var added = Guid.Empty;
				v.MeasurementAdded += (s, id) => added = id;
				v.RotateCameraToLookAt(v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single());
				ViewJobTests.Mouse(v, 0x0F, 0, 0, 0);
				v.SetMeasurementDimension(0);
				v.StartMeasurement(true, false);
				int x = v.ClientSize.Width / 2, y = v.ClientSize.Height / 2;
				ViewJobTests.Click(v, x - 40, y);
				ViewJobTests.Click(v, x + 40, y);
				Assert.Equal(1, v.GetModelMeasurements("", out var ids, out _, out _, out var dimensions));
				Assert.Equal(ids[0], added);
				// The top bits of each dimension value are what is checked here.
				Assert.Equal(2, dimensions[0] >> 4); // along the horizontal only
			});
		}

		[Fact]
		public void ImageOfTheViewHasTheViewSize()
		{
			OnHost(v =>
			{
				using (var image = v.GetImage(320, 200))
				{
					Assert.NotNull(image);
					Assert.Equal(320, image.Width);
					Assert.Equal(200, image.Height);
				}
			});
		}

		[Fact]
		public void ImageAndSavedImageWithoutASizeHaveTheViewSize()
		{
			OnHost(v =>
			{
				// Without a size, the image takes the client size of the view.
				using (var image = v.GetImage())
					Assert.Equal(v.ClientSize, image.Size);
				var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bmp");
				Assert.True(v.SaveImage(file));
				// GDI+ keeps the file open while the Bitmap lives, so the file is deleted only
				// after the Bitmap is disposed.
				using (var saved = new System.Drawing.Bitmap(file))
					Assert.Equal(v.ClientSize, saved.Size);
				File.Delete(file);
			});
		}
	}
}

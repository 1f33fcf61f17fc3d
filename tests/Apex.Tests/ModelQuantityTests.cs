using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EmbeddableViewer;
using Xunit;

namespace Apex.Tests
{
	/// <summary>
	/// Quantities, unit conversions, cross-sections and hulls of the small IFC2x3 model read from its file: a wall
	/// 5 x 0.2 x 3 m (volume 3 m³) and a slab 6 x 4 x 0.25 m (volume 6 m³).
	/// </summary>
	public class ModelQuantityTests
	{
		/// <summary>Loads a copy of the model into the viewer control in a form, on a single-threaded apartment.</summary>
		static void WithModel(Action<EmbeddableViewerControl> job) => ViewJobTests.OnSta(job, beforeLoad: viewer => viewer.GenerateAllQuantities(true));

		/// <summary>What the properties window hands a converter: the property being edited.</summary>
		sealed class Context : System.ComponentModel.ITypeDescriptorContext
		{
			public Context(System.ComponentModel.PropertyDescriptor property) { PropertyDescriptor = property; }
			public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get; }
			public System.ComponentModel.IContainer Container => null;
			public object Instance => null;
			public void OnComponentChanged() { }
			public bool OnComponentChanging() => true;
			public object GetService(Type serviceType) => null;
		}

		static float Quantity(EmbeddableViewerControl v, Guid product, string name, bool aggregate = false)
		{
			int n = v.GetQuantities(product, aggregate, out var names, out var values, out _, out _);
			return values[Array.IndexOf(names, name, 0, n)];
		}

		[Fact]
		public void QuantitiesOfAReadModel()
		{
			WithModel(v =>
			{
				var wall = v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single();
				v.GetVolumes(wall, out float gross, out float volume);
				Assert.Equal(3, gross, 4);
				Assert.Equal(3, volume, 4);
				// footprint 5 x 0.2, face 5 x 3, skin 2 (1 + 15 + 0.6)
				Assert.Equal(1, Quantity(v, wall, "Net Horizontal Area"), 3);
				Assert.Equal(15, Quantity(v, wall, "Net Forward Area"), 4);
				Assert.Equal(33.2, Quantity(v, wall, "Net Skin Area"), 4);
				Assert.Equal(10.4, Quantity(v, wall, "Horizontal Perimeter"), 3);
				Assert.Equal(0.2, Quantity(v, wall, "Bounding Box Horizontal Depth"), 4);
				// its model box: 1 m along x from the storey's origin, 3 m high
				Assert.Equal(1, Quantity(v, wall, "Relative Horizontal Position"), 4);
				Assert.Equal(3, Quantity(v, wall, "Top Vertical Position"), 4);

				var slab = v.GetProductsOfType(new[] { "IfcSlab" }, true).Single();
				v.GetProductVolumesAndAreas(new[] { slab }, out var volumes, out var areas);
				Assert.Equal(6, volumes[0], 4);
				Assert.Equal(24, areas[0], 4);
				Assert.Equal(1.5, Quantity(v, slab, "Net Forward Area"), 4);

				// the storey's products together: the wall, placed 1 m along x, rises from the slab's underside
				// and sticks 0.5 m out of its end, so the footprint's silhouette is the slab's and 0.5 x 0.2 more
				// (perimeter 20 + 2 x 0.5); the volumes add up, the wall's underside merges into the slab's but
				// for that 0.1 (skin 53 + 33.2 - 1 + 0.1) and the roofs are the slab's top and the wall's, flat
				var storey = v.GetProductsOfType(new[] { "IfcBuildingStorey" }, true).Single();
				Assert.Equal(24.1, Quantity(v, storey, "Net Horizontal Area", true), 3);
				Assert.Equal(21, Quantity(v, storey, "Horizontal Perimeter", true), 4);
				Assert.Equal(6.5, Quantity(v, storey, "Bounding Box Horizontal Width", true), 4);
				Assert.Equal(3, Quantity(v, storey, "Bounding Box Vertical Height", true), 4);
				Assert.Equal(9, Quantity(v, storey, "Net Volume", true), 4);
				Assert.Equal(9, Quantity(v, storey, "Gross Volume", true), 4);
				Assert.Equal(85.3, Quantity(v, storey, "Net Skin Area", true), 4);
				Assert.Equal(25, Quantity(v, storey, "Roof Area", true), 4);
				v.GetQuantities(storey, true, out var names, out _, out _, out _);
				Assert.DoesNotContain(names, n => n.StartsWith("Roof Angle") || n == "Roof Average Angle");
			});
		}

		/// <summary>
		/// Members 10 m long: a channel 200 deep, 100 wide, wall 10, lips 30 (section 4200 mm²), an I 300 deep with a
		/// 200 wide bottom and a 100 wide top flange, both 20 thick as the top's thickness is left out (8600 mm²), and
		/// a 100 x 100 bar (10000 mm²) that the others are measured against.
		/// </summary>
		[Theory]
		[InlineData("profiles2x3.ifc")]
		[InlineData("profiles4.ifc")]
		public void VolumesOfAChannelAndAnAsymmetricIMember(string file)
		{
			ViewJobTests.OnSta(v =>
			{
				var volumes = v.GetProductsOfType(new[] { "IfcMember" }, true).Select(member =>
				{
					v.GetVolumes(member, out float gross, out float volume);
					return (double)volume;
				}).OrderBy(volume => volume).ToArray();
				Assert.Equal(new[] { 0.42, 0.86, 1 }, volumes.Select(volume => Math.Round(volume / volumes.Last(), 5)));
			}, file, viewer => viewer.GenerateAllQuantities(true));
		}

		[Fact]
		public void PropertiesWindowConvertsLengthUnits()
		{
			WithModel(v =>
			{
				var paper = System.ComponentModel.TypeDescriptor.GetProperties(v.Plan)["PaperSize"];
				var converter = paper.Converter;
				Assert.Equal("420; 297 mm", converter.ConvertTo(null, null, new Vector2(420, 297), typeof(string)));
				Assert.Equal(new Vector2(500, 300), converter.ConvertFrom(new Context(paper), null, "0.5m; 2*150"));
				var imperial = (Vector2)converter.ConvertFrom(new Context(paper), null, "1ft; 10in+2cm");
				Assert.Equal(304.8, imperial.X, 1);
				Assert.Equal(274, imperial.Y, 1);
			});
		}

		/// <summary>
		/// Cuts each product of the storey as the clipping-plane cap does, 0.1 m into the model (world y
		/// runs opposite to the file's z): the slab's section is 6 x 4 m and the wall's 5 x 0.2 m, in mm².
		/// </summary>
		[Fact]
		public void CrossSectionOfAStorey()
		{
			WithModel(v =>
			{
				var world = new Plane(new WideVector3(0, 1, 0), 0.1);
				double area = 0;
				foreach (var guid in v.GetProductsOfType(new[] { "IfcWallStandardCase", "IfcSlab" }, true))
				{
					var stub = Stub(v, guid);
					var o2w = stub.ObjectToWorldTransform.Wide;
					var mesh = new Geometry();
					stub.GetMeshData(out var indices, out var vertices);
					for (int n = 0; n < indices.Length; n += 3)
						mesh.Add(new Geometry.LoopyFace(vertices[indices[n]].Wide, vertices[indices[n + 1]].Wide, vertices[indices[n + 2]].Wide));
					area += BIM.ProductSplitDefinitionGrid.SplitGeometryReturningCap(v, BSPTree.BspUnits, mesh, world.Transform(o2w.Inverted, true, o2w)).Area;
				}
				Assert.Equal(25e6, area, 0);
			});
		}

		static MiviVan.IfcStub Stub(EmbeddableViewerControl v, Guid product) =>
			(MiviVan.IfcStub)v.Plan.CombinedQuickLoads.GuidToProduct(ref product, MiviVan.Meshness.Yes);

		/// <summary>The wall's hull is the wall (in the file's mm), wound as the viewer's solids are (volume positive).</summary>
		[Fact]
		public void ConvexHullOfAReadProduct()
		{
			WithModel(v =>
			{
				var hull = Hull.HullGeometry(v.DDC.dc, Stub(v, v.GetProductsOfType(new[] { "IfcWallStandardCase" }, true).Single()));
				Assert.Equal(3e9, hull.Volume, 0);
				Assert.Equal(33.2e6, hull.Area, 0);
			});
		}
	}
}

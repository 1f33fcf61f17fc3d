using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Apex;
using Apex.BIM;
using Xunit;

namespace Apex.Tests
{
	public class GeometryTests
	{
		/// <summary>
		/// A box of loop faces wound as the viewer winds them (their normals point inwards, so the
		/// volume comes out positive).
		/// </summary>
		static Geometry Box(double x0, double y0, double z0, double x1, double y1, double z1)
		{
			var p = new WideVector3[8];
			for (int i = 0; i < 8; i++)
				p[i] = new WideVector3((i & 1) != 0 ? x1 : x0, (i & 2) != 0 ? y1 : y0, (i & 4) != 0 ? z1 : z0);
			int[][] quads = { new[] { 0, 1, 3, 2 }, new[] { 4, 6, 7, 5 }, new[] { 0, 4, 5, 1 }, new[] { 2, 3, 7, 6 }, new[] { 0, 2, 6, 4 }, new[] { 1, 5, 7, 3 } };
			var box = new Geometry();
			foreach (var q in quads)
				box.Add(new Geometry.LoopyFace(p[q[0]], p[q[1]], p[q[2]], p[q[3]]));
			return box;
		}

		static double Volume(BSPTree tree) => new Geometry(tree.FacesInAllNodes()).Volume;

		[Fact]
		public void QuantitiesOfABox()
		{
			var box = Box(0, 0, 0, 2, 3, 4);
			Assert.Equal(24, box.Volume, 9);
			Assert.Equal(52, box.Area, 9);
		}

		/// <summary>
		/// A roof rising 1 in √3 (30°) over a 4 x √3 floor, wound outwards as the viewer's meshes are
		/// (world Y points down): the roof is the sloping face only.
		/// </summary>
		[Fact]
		public void RoofSlopes()
		{
			double run = Math.Sqrt(3);
			var verts = new List<WideVector3> { new WideVector3(0, 0, 0), new WideVector3(4, 0, 0), new WideVector3(4, -1, run), new WideVector3(0, -1, run), new WideVector3(4, 0, run), new WideVector3(0, 0, run) };
			var roof = MiviVan.IfcPreAndPostStats.GetRoofStats(new List<uint> { 0, 1, 2, 0, 2, 3, 0, 4, 1, 0, 5, 4 }, verts);
			Assert.Equal(8, roof.Item1, 9);
			Assert.Equal(new byte[] { 30 }, roof.Item2);
			Assert.Equal(30, roof.Item3);
		}

		[Fact]
		public void CookieCutOneSolidWithAnother()
		{
			var rnd = new Random(1);
			var a = new BSPTree(Box(0, 0, 0, 2, 2, 2), rnd, null);
			var b = new BSPTree(Box(1, 1, 1, 3, 3, 3), rnd, null);
			Assert.Equal(7, Volume(a.Subtract(b, rnd, null)), 6);
			Assert.Equal(15, Volume(a.Union(b, rnd, null)), 6);
			Assert.Equal(1, Volume(a.Intersect(b, rnd, null)), 6);
			// the operands are left as they were
			Assert.Equal(8, Volume(a), 6);
		}

		[Fact]
		public void CookieCutAConcaveSolid()
		{
			var rnd = new Random(4);
			IDC dc = new ApexRenderer.DC(null);
			var outline = new List<WideVector3> { new WideVector3(0, 0, 0), new WideVector3(0, 3, 0), new WideVector3(1, 3, 0), new WideVector3(1, 1, 0), new WideVector3(3, 1, 0), new WideVector3(3, 0, 0) };
			var ell = new Geometry.LoopyFace(outline).Extrude(1, new WideVector3(0, 0, 1));
			if (ell.Volume < 0)
				foreach (var face in ell)
					face.Reverse();
			Assert.Equal(5, ell.Volume, 9);
			var cut = new BSPTree(ell, rnd, dc).Subtract(new BSPTree(Box(0.5, 0.5, -1, 2, 2, 2), rnd, dc), rnd, dc);
			Assert.Equal(3.75, Volume(cut), 6);
		}

		/// <summary>
		/// The plane y = 1.5 crosses both arms of a U, four times, so the U is tessellated and its
		/// triangles split; the pieces cover the U once.
		/// </summary>
		[Fact]
		public void SplitPiecesOfAUAddUpToTheWhole()
		{
			var outline = new List<WideVector3> { new WideVector3(0, 0, 0), new WideVector3(0, 3, 0), new WideVector3(1, 3, 0), new WideVector3(1, 1, 0), new WideVector3(2, 1, 0), new WideVector3(2, 3, 0), new WideVector3(3, 3, 0), new WideVector3(3, 0, 0) };
			var u = new Geometry.LoopyFace(outline);
			var left = new List<FlatGeometry>();
			var right = new List<FlatGeometry>();
			u.GenerateSplitsAcrossPlane(new Plane(new WideVector3(0, 1, 0), -1.5, false), left, right, SplitFlags.AreaTests, BSPTree.BspUnits, null, new ApexRenderer.DC(null));
			Assert.Equal(7, left.Concat(right).Sum(piece => piece.Area), 6);
		}

		[Fact]
		public void SplitPartsAddUpToTheWhole()
		{
			var rnd = new Random(2);
			var whole = Box(0, 0, 0, 4, 1, 1);
			var cutter = new BSPTree(Box(1, -1, -1, 2.5, 2, 2), rnd, null);
			double inside = Volume(new BSPTree(whole, rnd, null).Intersect(cutter, rnd, null));
			double outside = Volume(new BSPTree(whole, rnd, null).Subtract(cutter, rnd, null));
			Assert.Equal(1.5, inside, 6);
			Assert.Equal(whole.Volume, inside + outside, 6);
		}

		[Fact]
		public void TunnelLeavesAClosedSolid()
		{
			var rnd = new Random(3);
			var block = new BSPTree(Box(0, 0, 0, 2, 2, 2), rnd, null);
			block.InPlaceSubtract(new BSPTree(Box(0.5, 0.5, -1, 1.5, 1.5, 3), rnd, null), rnd, null);
			Assert.False(block.IsLeaky());
			Assert.Equal(6, Volume(block), 6);
			Assert.False(block.PointIsInside(new WideVector3(1, 1, 1)));
			Assert.True(block.PointIsInside(new WideVector3(0.25, 1, 1)));
		}

		[Fact]
		public void GridFractions()
		{
			Assert.Equal(new[] { 1 / 3f, 2 / 3f }, ProductSplitDefinitionGrid.DefaultSplitFractions(3));
			Assert.Empty(ProductSplitDefinitionGrid.DefaultSplitFractions(1));
			Assert.Equal(new[] { 0.25f, 0.5f }, ProductSplitDefinitionGrid.SanitizeFractions(new[] { 0.5f, 0, 1.2f, 0.25f, 0.5f }));
		}

		[Fact]
		public void ConvexHullOfPoints()
		{
			var points = Enumerable.Range(0, 8).Select(i => new WideVector3(i & 1, (i >> 1) & 1, (i >> 2) & 1)).ToList();
			points.Add(new WideVector3(0.5, 0.5, 0.5));
			Hull.GetConvexHullStats(points, out double area, out double volume);
			Assert.Equal(6, area, 9);
			Assert.Equal(1, volume, 9);
		}

		/// <summary>
		/// A small triangle is inside the triangle (0,0)-(2,0)-(0,2) only on the inner side of every
		/// edge: not below the x axis, although the weights of the first two corners stay between 0
		/// and 1 there (their sum passes 1).
		/// </summary>
		[Fact]
		public void CoplanarTriangleInsideATriangle()
		{
			ArrayGroup<WideVector3> Triangle(double x, double y) => new ArrayGroup<WideVector3>(new[] { new WideVector3(x, y, 0), new WideVector3(x + 0.2, y, 0), new WideVector3(x, y + 0.2, 0) });
			var outer = new ArrayGroup<WideVector3>(new[] { new WideVector3(0, 0, 0), new WideVector3(2, 0, 0), new WideVector3(0, 2, 0) });
			Assert.True(WideTriangle3.CoplanarTriangleCompletelyInsideTriangle(Triangle(0.5, 0.5), outer));
			Assert.False(WideTriangle3.CoplanarTriangleCompletelyInsideTriangle(Triangle(0.5, -0.5), outer));
		}

		[Fact]
		public void TransformsChainInOrder()
		{
			var turn = WideMatrix43.Rotated(Math.PI / 2, new WideVector3(0, 0, 2), true);
			var p = new WideVector3(1, 0, 0);
			Assert.True(turn.TransformCoord(p).DistanceSquared(WideMatrix43.RotatedZ(Math.PI / 2).TransformCoord(p)) < 1e-20);
			var chained = WideMatrix43.Scaled(2).Translate(new WideVector3(1, 0, 0)).RotateZ(Math.PI / 2).TransformCoord(p);
			Assert.True(chained.DistanceSquared(new WideVector3(0, 3, 0)) < 1e-20);
			var line = Plane.PlaneIntersectPlane(new Plane(new WideVector3(1, 0, 0), -1, false), new Plane(new WideVector3(0, 1, 0), -2, false)).Value;
			Assert.True(line.Start.DistanceSquared(new WideVector3(1, 2, 0)) < 1e-20);
			Assert.Null(Plane.PlaneIntersectPlane(new Plane(new WideVector3(1, 0, 0), -1, false), new Plane(new WideVector3(1, 0, 0), -2, false)));
		}

		/// <summary>
		/// A level measure from a corner to a face at another height leaves the face's triangles at
		/// their own height for the measures that follow (a multi-point measure reuses them).
		/// </summary>
		[Fact]
		public void LevelMeasureToAFaceLeavesItsHeights()
		{
			var face = new List<IGroup<WideVector3>> { new ArrayGroup<WideVector3>(new[] { new WideVector3(1, 2, 0), new WideVector3(3, 2, 0), new WideVector3(1, 2, 2) }) };
			var findSegment = typeof(DistanceMeasurement).GetMethod("FindSegment", BindingFlags.Static | BindingFlags.NonPublic, null,
				new[] { typeof(Plan.View), typeof(GizmoPickAction), typeof(WideVector3), typeof(List<IGroup<WideVector3>>), typeof(WideLine3?) }, null);
			Assert.NotNull(findSegment.Invoke(null, new object[] { null, GizmoPickAction.MeasureHoriz, new WideVector3(0, 0, 1), face, null }));
			Assert.Equal(new double[] { 2, 2, 2 }, Enumerable.Range(0, 3).Select(i => face[0].pos(i).Y));
		}
	}
}

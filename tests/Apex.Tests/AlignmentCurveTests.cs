using System;
using System.IO;
using System.Linq;
using Apex;
using MiviVan;
using MiviVan.Api;
using Xunit;

namespace Apex.Tests
{
	public class AlignmentCurveTests
	{
		/// <summary>small4.ifc under <paramref name="schema"/>, with <paramref name="lines"/> added at the end of its data section.</summary>
		static IfcNode ReadSmall4With(string schema, params string[] lines) => IfcModelTests.Read(IfcModelTests.DataWith("small4.ifc", schema, lines));

		/// <summary>A convex (crest) arc ends below its start tangent, a concave (sag) arc above it.</summary>
		[Theory]
		[InlineData(".T.", -1)]
		[InlineData(".F.", 1)]
		public void VerticalCircularArc_CrestBendsBelowAndSagAboveItsStartTangent(string isConvex, int side)
		{
			var root = ReadSmall4With("IFC4", "#70=IFCALIGNMENT2DVERSEGCIRCULARARC($,$,$,0.,100.,10.,0.05,1000.," + isConvex + ");");
			var arc = root.GetIfcNodes<MiviVan.IFC4.IfcAlignment2DVerSegCircularArc>().Single();
			var context = new RenderContext(null, null);
			// on the tangent the end would lie at 10 + 0.05 · 100 = 15; the arc leaves it by about 100² / (2 · 1000) = 5
			var y = arc.GetYAtT01(context, 1);
			Assert.Equal(15 + side * 5, y, 0);
		}

		/// <summary>An edge against its curve's sense runs from its end to its start, whether the curve trims it (a line) or not (a trimmed curve).</summary>
		[Fact]
		public void EdgeCurve_AgainstTheCurveSenseRunsEndFirstOnBothPaths()
		{
			var root = ReadSmall4With("IFC4",
				"#70=IFCCARTESIANPOINT((0.,0.,0.));",
				"#71=IFCCARTESIANPOINT((10.,0.,0.));",
				"#72=IFCVERTEXPOINT(#70);",
				"#73=IFCVERTEXPOINT(#71);",
				"#74=IFCVECTOR(#12,1.);",
				"#75=IFCLINE(#70,#74);",
				"#76=IFCTRIMMEDCURVE(#75,(IFCPARAMETERVALUE(0.)),(IFCPARAMETERVALUE(10.)),.T.,.PARAMETER.);",
				"#77=IFCEDGECURVE(#72,#73,#76,.F.);",
				"#78=IFCEDGECURVE(#72,#73,#75,.F.);");
			var edges = root.GetIfcNodes<MiviVan.IFC4.IfcEdgeCurve>().OrderBy(e => e.IDNumber).ToArray();
			var context = new RenderContext(null, null);
			var viaLine = edges[1].GetPoints(context, true);
			var viaFallback = edges[0].GetPoints(context, true);
			Assert.Equal(new[] { 10d, 0d }, viaLine.Select(p => p.X));
			Assert.Equal(new[] { 10d, 0d }, viaFallback.Select(p => p.X));
		}

		/// <summary>An IFC2x3 edge whose curve runs from its end to its start yields its points from start to end, whether the curve gives points (a polyline) or not (a line).</summary>
		[Fact]
		public void EdgeCurve2x3_AgainstTheCurveSenseRunsFromTheEdgeStartOnBothPaths()
		{
			var file = IfcModelTests.DataWith("small2x3.ifc", null,
				"#70=IFCCARTESIANPOINT((0.,0.,0.));",
				"#71=IFCCARTESIANPOINT((10.,0.,0.));",
				"#72=IFCVERTEXPOINT(#70);",
				"#73=IFCVERTEXPOINT(#71);",
				"#74=IFCPOLYLINE((#71,#70));",
				"#75=IFCDIRECTION((-1.,0.,0.));",
				"#76=IFCVECTOR(#75,10.);",
				"#77=IFCLINE(#71,#76);",
				"#78=IFCEDGECURVE(#72,#73,#74,.F.);",
				"#79=IFCEDGECURVE(#72,#73,#77,.F.);");
			var edges = IfcModelTests.Read(file).GetIfcNodes<MiviVan.IFC2x3.IfcEdgeCurve>().OrderBy(e => e.IDNumber).ToArray();
			var context = new RenderContext(null, null);
			Assert.Equal(new[] { 0d, 10d }, edges[0].GetPoints(context).Select(p => p.X));
			Assert.Equal(new[] { 0d, 10d }, edges[1].GetPoints(context).Select(p => p.X));
		}

		/// <summary>A bloss curve read back from the .pbim cache keeps its length and radius.</summary>
		[Fact]
		public void BlossCurve_KeepsItsLengthAndRadiusThroughTheCache()
		{
			var file = IfcModelTests.DataWith("small4.ifc", "IFC4X3_RC2", "#70=IFCAXIS2PLACEMENT2D(#10,$);", "#71=IFCBLOSSCURVE(#70,100.,500.);");
			var curve = IfcModelTests.ReadThroughCache(file).GetIfcNodes<MiviVan.IFC4x3rc2.IfcBlossCurve>().Single();

			Assert.Equal(new[] { 100d, 500d }, new[] { curve.CurveLength, curve.Radius });
		}

		/// <summary>A span placement's effective distance is its start distance plus half the span.</summary>
		[Fact]
		public void LinearSpanPlacement_EffectiveDistanceIsTheMidSpan()
		{
			var root = ReadSmall4With("IFC4X3_RC2",
				"#70=IFCCARTESIANPOINT((0.,0.,0.));",
				"#74=IFCVECTOR(#12,1.);",
				"#75=IFCLINE(#70,#74);",
				"#76=IFCPOINTBYDISTANCEEXPRESSION(IFCNONNEGATIVELENGTHMEASURE(100.),$,$,$,#75);",
				"#77=IFCLINEARSPANPLACEMENT($,#75,#76,$,20.);");
			var placement = root.GetIfcNodes<MiviVan.IFC4x3rc2.IfcLinearSpanPlacement>().Single();
			var context = new RenderContext(null, null);
			Assert.Equal(110, placement.EffectiveDistanceExpression(context).EvalDistanceAlong(context), 9);
		}
	}
}

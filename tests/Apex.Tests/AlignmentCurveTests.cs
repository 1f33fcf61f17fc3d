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
		static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

		static string Temp(string name) => Path.Combine(Path.GetTempPath(), "apex-tests-" + Guid.NewGuid().ToString("N") + "-" + name);

		/// <summary>small4.ifc under <paramref name="schema"/>, with <paramref name="lines"/> added at the end of its data section.</summary>
		static IfcNode ReadSmall4With(string schema, params string[] lines)
		{
			var file = Temp("alignment.ifc");
			File.WriteAllText(file, File.ReadAllText(Data("small4.ifc")).Replace("FILE_SCHEMA(('IFC4'))", "FILE_SCHEMA(('" + schema + "'))")
				.Replace("ENDSEC;\nEND-ISO", string.Join("\n", lines) + "\nENDSEC;\nEND-ISO"));
			var root = new IFCHandler().ReadFile(file, null);
			root.Parent = root;
			return root;
		}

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
	}
}

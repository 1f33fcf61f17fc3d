using System;
using System.IO;
using System.Linq;
using MiviVan;
using MiviVan.Api;
using MiviVan.IFC2x3;
using Xunit;

namespace Apex.Tests
{
	public class Ifc2x3AttributeTests
	{
		/// <summary>small2x3.ifc with <paramref name="lines"/> added at the end of its data section.</summary>
		static IfcNode ReadSmall2x3With(params string[] lines) => IfcModelTests.Read(IfcModelTests.DataWith("small2x3.ifc", null, lines));

		static double Real(IfcSelect select) => ((IfcReal)select.Value).Value;

		[Fact]
		public void CostValue_KeepsApplicableAndFixedUntilDatesApart()
		{
			var root = ReadSmall2x3With(
				"#70=IFCCALENDARDATE(1,1,2020);",
				"#71=IFCCALENDARDATE(31,12,2025);",
				"#72=IFCCOSTVALUE('Cost',$,IFCMONETARYMEASURE(100.),$,#70,#71,'Estimate',$);");
			var cost = root.GetIfcNodes<IfcCostValue>().Single();

			Assert.Equal(70, cost.ApplicableDate.Value.IDNumber);
			Assert.Equal(71, cost.FixedUntilDate.Value.IDNumber);
		}

		[Fact]
		public void PropertyBoundedValue_ReadsTheLowerBound()
		{
			var root = ReadSmall2x3With("#70=IFCPROPERTYBOUNDEDVALUE('Range',$,IFCREAL(10.),IFCREAL(2.),$);");
			var property = root.GetIfcNodes<IfcPropertyBoundedValue>().Single();

			Assert.Equal(10d, Real(property.UpperBoundValue));
			Assert.Equal(2d, Real(property.LowerBoundValue));
		}

		[Fact]
		public void ServiceLifeFactor_ReadsUpperMostUsedAndLowerValues()
		{
			var root = ReadSmall2x3With("#70=IFCSERVICELIFEFACTOR('1Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Factor',$,.A_QUALITYOFCOMPONENTS.,IFCREAL(1.2),IFCREAL(1.),IFCREAL(0.8));");
			var factor = root.GetIfcNodes<IfcServiceLifeFactor>().Single();

			Assert.Equal(1.2, Real(factor.UpperValue));
			Assert.Equal(1.0, Real(factor.MostUsedValue));
			Assert.Equal(0.8, Real(factor.LowerValue));
		}

		[Fact]
		public void Stair_WithoutShapeTypeReportsNone()
		{
			var root = ReadSmall2x3With("#70=IFCSTAIR('2Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Stair',$,$,#40,$,$,$);");
			var stair = root.GetIfcNodes<IfcStair>().Single();

			Assert.Null(stair.ShapeType);
		}

		[Fact]
		public void Inventory_KeepsItsCostValuesThroughTheCache()
		{
			var file = IfcModelTests.DataWith("small2x3.ifc", null,
				"#70=IFCCOSTVALUE('Current',$,IFCMONETARYMEASURE(1200.),$,$,$,'Estimate',$);",
				"#71=IFCCOSTVALUE('Original',$,IFCMONETARYMEASURE(1500.),$,$,$,'Estimate',$);",
				"#72=IFCINVENTORY('1Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Stock',$,$,.ASSETINVENTORY.,#2,(#1),$,#70,#71);");
			var inventory = IfcModelTests.ReadThroughCache(file).GetIfcNodes<IfcInventory>().Single();

			Assert.Equal(70, inventory.CurrentValue.IDNumber);
			Assert.Equal(71, inventory.OriginalValue.IDNumber);
		}

		[Fact]
		public void TextStyleTextModel_ReadsEachSizeFromItsOwnSlot()
		{
			var root = ReadSmall2x3With(
				"#73=IFCTEXTSTYLETEXTMODEL(IFCLENGTHMEASURE(1.),$,$,IFCLENGTHMEASURE(2.),IFCLENGTHMEASURE(3.),$,IFCPOSITIVELENGTHMEASURE(4.));");
			var model = root.GetIfcNodes<IfcTextStyleTextModel>().Single();

			Assert.Equal(new[] { 1d, 2d, 3d, 4d }, new[] { model.TextIndent, model.LetterSpacing, model.WordSpacing, model.LineHeight }.Select(size => IfcNode.GetDouble(size, 0)));
		}

		[Fact]
		public void TextStyleForDefinedFont_ReadsTheBackgroundFromItsOwnSlot()
		{
			var root = ReadSmall2x3With(
				"#70=IFCCOLOURRGB($,1.,0.,0.);",
				"#71=IFCCOLOURRGB($,0.,0.,1.);",
				"#72=IFCTEXTSTYLEFORDEFINEDFONT(#70,$);",
				"#73=IFCTEXTSTYLEFORDEFINEDFONT(#70,#71);");
			var styles = root.GetIfcNodes<IfcTextStyleForDefinedFont>().OrderBy(s => s.IDNumber).ToArray();

			Assert.Null(styles[0].BackgroundColour?.Value);
			Assert.Equal(70, ((IfcNode)styles[1].Colour.Value).IDNumber);
			Assert.Equal(71, ((IfcNode)styles[1].BackgroundColour.Value).IDNumber);
		}
	}
}

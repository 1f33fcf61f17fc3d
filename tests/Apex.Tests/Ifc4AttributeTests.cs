using System.IO;
using System.Linq;
using Apex;
using MiviVan;
using MiviVan.IFC4;
using Xunit;

namespace Apex.Tests
{
	public class Ifc4AttributeTests
	{
		[Fact]
		public void MaterialProfileSetUsageTapering_ReadsItsEndSet()
		{
			var root = IfcModelTests.ReadSmall4With(
				"#70=IFCMATERIAL('Steel',$,$);",
				"#71=IFCMATERIALPROFILE($,$,#70,#35,$,$);",
				"#72=IFCMATERIALPROFILE($,$,#70,#41,$,$);",
				"#73=IFCMATERIALPROFILESET('Start',$,(#71),$);",
				"#74=IFCMATERIALPROFILESET('End',$,(#72),$);",
				"#75=IFCMATERIALPROFILESETUSAGETAPERING(#73,5,$,#74,5);");
			var usage = root.GetIfcNodes<IfcMaterialProfileSetUsageTapering>().Single();

			Assert.Equal("Start", usage.ForProfileSet.Name);
			Assert.Equal("End", usage.ForProfileEndSet.Name);
		}

		[Fact]
		public void PropertyBoundedValue_ReadsEachBoundFromItsOwnSlot()
		{
			var root = IfcModelTests.ReadSmall4With("#70=IFCPROPERTYBOUNDEDVALUE('Range',$,IFCREAL(10.),IFCREAL(2.),#6,IFCREAL(5.));");
			var range = root.GetIfcNodes<IfcPropertyBoundedValue>().Single();

			Assert.Equal(10.0, ((IfcReal)range.UpperBoundValue.Value).Value);
			Assert.Equal(2.0, ((IfcReal)range.LowerBoundValue.Value).Value);
			Assert.Equal(5.0, ((IfcReal)range.SetPointValue.Value).Value);
		}

		[Theory]
		[InlineData("IFC4", "")]
		[InlineData("IFC4X3_RC3", ",3.,$")]
		public void MapConversion_TurnsByItsXAxisDirection(string schema, string scalesYZ)
		{
			var file = IfcModelTests.DataWith("small4.ifc", schema,
				"#70=IFCPROJECTEDCRS('EPSG:1',$,$,$,$,$,$);", "#71=IFCMAPCONVERSION(#14,#70,100.,50.,10.,0.,1.,2." + scalesYZ + ");");
			var conversion = IfcModelTests.Read(file).GetIfcNodes<IfcMapConversion>().Single();

			var east = conversion.Transform.TransformCoord(new WideVector3(1, 0, 0));
			Assert.Equal(100.0, east.X, 9);
			Assert.Equal(52.0, east.Y, 9);
			Assert.Equal(10.0, east.Z, 9);
		}

		[Fact]
		public void RelSpaceBoundary2ndLevel_TellsItsParentFromItsCorrespondingBoundaryThroughTheCache()
		{
			var file = IfcModelTests.DataWith("small4.ifc", null,
				"#80=IFCSPACE('2Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Room',$,$,#40,$,$,.ELEMENT.,.INTERNAL.,$);",
				"#81=IFCRELSPACEBOUNDARY2NDLEVEL('3Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'A',$,#80,#39,$,.PHYSICAL.,.INTERNAL.,$,$);",
				"#82=IFCRELSPACEBOUNDARY2NDLEVEL('0Bb2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'B',$,#80,#39,$,.PHYSICAL.,.INTERNAL.,#81,#83);",
				"#83=IFCRELSPACEBOUNDARY2NDLEVEL('1Bb2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'C',$,#80,#39,$,.PHYSICAL.,.INTERNAL.,$,#82);");
			var boundaries = IfcModelTests.ReadThroughCache(file).GetIfcNodes<IfcRelSpaceBoundary2ndLevel>();
			var b = boundaries.Single(x => x.Name == "B");
			var c = boundaries.Single(x => x.Name == "C");

			Assert.Equal(81, b.ParentBoundary?.IDNumber);
			Assert.Equal(83, b.CorrespondingBoundary?.IDNumber);
			Assert.Null(c.ParentBoundary);
			Assert.Equal(82, c.CorrespondingBoundary?.IDNumber);
		}

		[Fact]
		public void TextStyleTextModel_ReadsEachSizeFromItsOwnSlot()
		{
			var root = IfcModelTests.ReadSmall4With("#70=IFCTEXTSTYLETEXTMODEL(IFCLENGTHMEASURE(1.),$,$,IFCLENGTHMEASURE(2.),IFCLENGTHMEASURE(3.),$,IFCLENGTHMEASURE(4.));");
			var model = root.GetIfcNodes<IfcTextStyleTextModel>().Single();

			Assert.Equal(1.0, ((IfcReal)model.TextIndent.Value).Value);
			Assert.Equal(2.0, ((IfcReal)model.LetterSpacing.Value).Value);
			Assert.Equal(3.0, ((IfcReal)model.WordSpacing.Value).Value);
			Assert.Equal(4.0, ((IfcReal)model.LineHeight.Value).Value);
		}

		[Fact]
		public void SimplePropertyTemplate_ReadsEachUnitFromItsOwnSlot()
		{
			var root = IfcModelTests.ReadSmall4With(
				"#70=IFCSIMPLEPROPERTYTEMPLATE('1Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Both',$,.P_BOUNDEDVALUE.,'IfcLengthMeasure','IfcAreaMeasure',$,#6,#7,$,$);",
				"#71=IFCSIMPLEPROPERTYTEMPLATE('3Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Second only',$,.P_BOUNDEDVALUE.,$,'IfcAreaMeasure',$,$,#7,$,$);");
			var templates = root.GetIfcNodes<IfcSimplePropertyTemplate>();
			var both = templates.Single(t => t.Name == "Both");
			var secondOnly = templates.Single(t => t.Name == "Second only");

			Assert.Equal(6, both.PrimaryUnit?.Value?.IDNumber);
			Assert.Equal(7, both.SecondaryUnit?.Value?.IDNumber);
			Assert.Null(secondOnly.PrimaryUnit?.Value);
			Assert.Equal(7, secondOnly.SecondaryUnit?.Value?.IDNumber);
		}

		[Fact]
		public void MarineFacility_WithoutPredefinedTypeHasNone()
		{
			var root = IfcModelTests.ReadSmall4With(
				"#70=IFCMARINEFACILITY('2Zy1Xw2Vu3Ts4Rq5Po6Nm7',#5,'Port',$,$,#40,$,$,$,$);",
				"#71=IFCMARINEFACILITY('3Zy1Xw2Vu3Ts4Rq5Po6Nm7',#5,'Canal',$,$,#40,$,$,$,.CANAL.);");
			var facilities = root.GetIfcNodes<IfcMarineFacility>();

			Assert.Null(facilities.Single(f => f.Name == "Port").PredefinedType);
			Assert.Equal(IfcMarineFacilityTypeEnum.CANAL, facilities.Single(f => f.Name == "Canal").PredefinedType);
		}
	}
}

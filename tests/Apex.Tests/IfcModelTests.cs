using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Apex;
using MiviVan;
using MiviVan.Api;
using Xunit;

namespace Apex.Tests
{
	public class IfcModelTests
	{
		internal static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

		internal static IfcNode Read(string path)
		{
			var root = new IFCHandler().ReadFile(path, null);
			root.Parent = root;
			return root;
		}

		static IEnumerable<IfcNode> Entities(INode node)
		{
			foreach (var child in node.Nodes.OfType<IfcNode>().Where(n => !(n is IfcReference)))
			{
				if (child.IDNumber > 0) yield return child;
				foreach (var entity in Entities(child)) yield return entity;
			}
		}

		static string[] Signature(IfcNode root) =>
			Entities(root).Select(e => e.GetType().FullName + " " + ((e as IIfcGlobalID)?.GlobalId.ToString() ?? (e as IfcEntity)?.Name)).OrderBy(s => s).ToArray();

		internal static string Temp(string name) => Path.Combine(Path.GetTempPath(), "apex-tests-" + Guid.NewGuid().ToString("N") + "-" + name);

		[Theory]
		[InlineData("small2x3.ifc", "MiviVan.IFC2x3", "IfcWallStandardCase")]
		[InlineData("small4.ifc", "MiviVan.IFC4", "IfcWall")]
		public void ReadFile_TypesEveryEntityOfTheFilesSchema(string file, string schemaNamespace, string wallClass)
		{
			var root = Read(Data(file));

			var entities = Entities(root).ToArray();
			Assert.Equal(50, entities.Length);
			Assert.All(entities, e => Assert.Equal(schemaNamespace, e.GetType().Namespace));
			var wall = entities.OfType<IfcEntity>().Single(e => e.GetType().Name == wallClass);
			Assert.Equal("Wall 1", wall.Name);
			Assert.Equal("0DWgwt6o1FOx7466fPk$jl", IfcNode.EncodeGuid(((IIfcGlobalID)wall).GlobalId));
		}

		[Fact]
		public void ReadZipStream_ReadsTheIfcFileInsideTheZip()
		{
			var zip = Temp("small4.ifczip");
			using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
				archive.CreateEntryFromFile(Data("small4.ifc"), "small4.ifc");

			IfcNode root;
			using (var stream = File.OpenRead(zip))
				root = new IFCHandler().ReadZipStream(stream);

			Assert.Equal(Signature(Read(Data("small4.ifc"))), Signature(root));
		}

		[Theory]
		[InlineData("small2x3.ifc", IfcFileSchema.gs.IFC2X3)]
		[InlineData("small4.ifc", IfcFileSchema.gs.IFC4)]
		public void WriteFile_WritesAFileThatReadsBackToTheSameEntities(string file, IfcFileSchema.gs schema)
		{
			var root = Read(Data(file));
			var written = Temp(file);

			new IFCHandler().WriteFile(written, root, schema);

			Assert.Equal(Signature(root), Signature(Read(written)));
			Assert.True(IFCHandler.IfcFileCompare(Data(file), written));
		}

		[Fact]
		public void ReadFile_KeepsACommandThatFollowsAMultiLineCommandOnItsLastLine()
		{
			// The wall's command ends on the next line, where the placement #40 starts after its ';'.
			var split = Temp("split.ifc");
			File.WriteAllText(split, File.ReadAllText(Data("small2x3.ifc"))
				.Replace("#5,'Wall 1',", "#5,\n'Wall 1',").Replace("'W-1');\n#40=", "'W-1'); #40="));

			Assert.Equal(Signature(Read(Data("small2x3.ifc"))), Signature(Read(split)));
		}

		[Fact]
		public void IfcFileCompare_MatchesFilesByTheirObjectsGlobalIds()
		{
			// The comparison pairs the lines of both files by GlobalId: a file whose wall has another GlobalId differs.
			var edited = Temp("edited.ifc");
			File.WriteAllText(edited, File.ReadAllText(Data("small2x3.ifc")).Replace("0DWgwt6o1FOx7466fPk$jl", "1DWgwt6o1FOx7466fPk$jl"));

			Assert.True(IFCHandler.IfcFileCompare(Data("small2x3.ifc"), Data("small2x3.ifc")));
			Assert.False(IFCHandler.IfcFileCompare(Data("small2x3.ifc"), edited));
		}

		[Fact]
		public void ReadFile_WritesTheQuickLoadCacheAndReadsItBack()
		{
			var cacheName = "apex-tests-" + Guid.NewGuid().ToString("N");
			var first = Read(Data("small4.ifc"));

			var parsed = new IFCHandler().ReadFile(Data("small4.ifc"), cacheName);
			var cache = Path.Combine(TempFolders.GetQPBimPath(), cacheName + ".pbim");
			Assert.True(File.Exists(cache));
			// The second read finds the cache, so the text file is not needed any more.
			var cached = new IFCHandler().ReadFile(Data("missing.ifc"), cacheName);
			cached.Parent = cached;

			Assert.Equal(Signature(first), Signature(cached));
			Assert.Null(IfcCompare.TreeCompare(first, cached));
			File.Delete(cache);
		}

		[Fact]
		public void IfcQuery_AnswersProjectProductsLocationsAndPropertySets()
		{
			var root = Read(Data("small2x3.ifc"));

			var project = IfcQuery.GetProjectInfo(root, Data("small2x3.ifc"));
			Assert.Equal("Test Project", project.Name);
			Assert.Equal("Jane Doe", project.Person);
			var products = IfcQuery.GetProducts(root, null, null, null);
			Assert.Equal(new[] { "Building A", "Ground Floor", "Site", "Slab 1", "Wall 1" }, products.Select(p => p.Name).OrderBy(n => n));
			var storey = products.Single(p => p.Name == "Ground Floor").ID;
			Assert.Equal(storey, products.Single(p => p.Name == "Wall 1").SpatialStructureID);
			Assert.Equal(3, IfcQuery.GetLocations(root).Length);
			var wallCommon = IfcQuery.GetAllPropertySets(root, true).Single(s => s.Name == "Pset_WallCommon");
			Assert.Equal("REI60", wallCommon.Properties.Single(p => p.Name == "FireRating").Value);
			Assert.Equal(products.Single(p => p.Name == "Wall 1").ID, wallCommon.Products.Single());
		}

		[Fact]
		public void IfcQuery_NestsAClassificationReferenceListedBeforeItsParent()
		{
			var classified = Temp("classified4.ifc");
			File.WriteAllText(classified, File.ReadAllText(Data("small4.ifc")).Replace("#62=",
				"#90=IFCCLASSIFICATION('Source','1',$,'Uniclass',$,$,$);\n" +
				"#91=IFCCLASSIFICATIONREFERENCE($,'Ss_25_10','Walls child',#92,$,$);\n" +
				"#92=IFCCLASSIFICATIONREFERENCE($,'Ss_25','Walls',#90,$,$);\n" +
				"#93=IFCRELASSOCIATESCLASSIFICATION('1Re1DDDDDDDDDDDDDDDDD4',#5,$,$,(#39),#91);\n#62="));
			var root = Read(classified);

			var walls = IfcQuery.GetClassifications(root).Single().References.Single();
			Assert.Equal("Walls", walls.Name);
			var child = walls.References.Single();
			Assert.Equal("Walls child", child.Name);
			Assert.Equal(IfcQuery.GetProducts(root, null, null, null).Single(p => p.Name == "Wall 1").ID, child.Products.Single());
		}

		[Fact]
		public void IfcEdit_SetsAPropertyValueAndDeletesANode()
		{
			var root = Read(Data("small4.ifc"));
			var products = IfcQuery.GetProducts(root, null, null, null);
			var wall = products.Single(p => p.Name == "Wall 1");
			var slab = products.Single(p => p.Name == "Slab 1");

			var errors = new IfcEdit(IfcFileSchema.gs.IFC4, new Application { Name = "Tests", Organization = "Tests" }).EditObjects(root, new[]
			{
				new IfcRootEdit { Action = (byte)IfcEdit.Action.Update, GlobalId = wall.ID, Entity = "IfcWall",
					Properties = new[] { new IfcRootProperty { Name = "Name", Value = new object[] { "Renamed wall" } } } },
				new IfcRootEdit { Action = (byte)IfcEdit.Action.Delete, GlobalId = slab.ID, Entity = "IfcSlab" },
			}, 0);

			Assert.Empty(errors);
			var names = IfcQuery.GetProducts(root, null, null, null).Select(p => p.Name).OrderBy(n => n);
			Assert.Equal(new[] { "Building A", "Ground Floor", "Renamed wall", "Site" }, names);
		}

		/// <summary>An IFC4 placement with an axis but no reference direction takes the default x axis, or y where the axis lies along x.</summary>
		[Theory]
		[InlineData("0.,0.,-1.", 1, 0, 0)]
		[InlineData("1.,0.,0.", 0, 1, 0)]
		public void ReadFile_PlacesAnAxisOnlyPlacementWithTheDefaultXAxis(string axis, double x, double y, double z)
		{
			var file = Temp("axis.ifc");
			File.WriteAllText(file, "ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION((''),'2;1');\nFILE_NAME('axis.ifc','',(''),(''),'','','');\nFILE_SCHEMA(('IFC4'));\nENDSEC;\nDATA;\n"
				+ "#1=IFCCARTESIANPOINT((0.,0.,0.));\n#2=IFCDIRECTION((" + axis + "));\n#3=IFCAXIS2PLACEMENT3D(#1,#2,$);\nENDSEC;\nEND-ISO-10303-21;\n");
			var placement = Entities(Read(file)).OfType<MiviVan.IFC4.IfcAxis2Placement3D>().Single();

			var xDirection = placement.Transform(new RenderContext(null, null)).XDirection;

			Assert.Equal(x, xDirection.X, 9);
			Assert.Equal(y, xDirection.Y, 9);
			Assert.Equal(z, xDirection.Z, 9);
		}

		/// <summary>An IFC4 surface style whose lighting comes before its rendering still colours the item it styles.</summary>
		[Fact]
		public void ReadFile_ColoursAStyledItemFromTheShadingAfterTheLighting()
		{
			var file = Temp("styled.ifc");
			File.WriteAllText(file, "ISO-10303-21;\nHEADER;\nFILE_DESCRIPTION((''),'2;1');\nFILE_NAME('styled.ifc','',(''),(''),'','','');\nFILE_SCHEMA(('IFC4'));\nENDSEC;\nDATA;\n"
				+ "#1=IFCCOLOURRGB($,1.,0.,0.);\n#2=IFCSURFACESTYLELIGHTING(#1,#1,#1,#1);\n#3=IFCSURFACESTYLERENDERING(#1,0.,$,$,$,$,$,$,.FLAT.);\n"
				+ "#4=IFCSURFACESTYLE('Red',.BOTH.,(#2,#3));\n#5=IFCSTYLEDITEM($,(#4),$);\nENDSEC;\nEND-ISO-10303-21;\n");
			var styledItem = Entities(Read(file)).OfType<MiviVan.IFC4.IfcStyledItem>().Single();

			Assert.Equal(0xFFFF0000u, styledItem.Diffuse());
		}

		/// <summary>Reads <paramref name="path"/> once, which writes its .pbim cache, then again from that cache alone.</summary>
		internal static IfcNode ReadThroughCache(string path)
		{
			var cacheName = Path.GetFileNameWithoutExtension(path);
			new IFCHandler().ReadFile(path, cacheName);
			File.Delete(path);
			var root = new IFCHandler().ReadFile(path, cacheName);
			File.Delete(Path.Combine(TempFolders.GetQPBimPath(), cacheName + ".pbim"));
			root.Parent = root;
			return root;
		}

		/// <summary>
		/// A temporary copy of the data file <paramref name="name"/>, under <paramref name="schema"/> in place of IFC4
		/// (null keeps the file's own), with <paramref name="lines"/> added at the end of its data section.
		/// </summary>
		internal static string DataWith(string name, string schema, params string[] lines)
		{
			var file = Temp(name);
			var text = File.ReadAllText(Data(name));
			if (schema != null)
				text = text.Replace("FILE_SCHEMA(('IFC4'))", "FILE_SCHEMA(('" + schema + "'))");
			File.WriteAllText(file, text.Replace("ENDSEC;\nEND-ISO", string.Join("\n", lines) + "\nENDSEC;\nEND-ISO"));
			return file;
		}

		/// <summary>small4.ifc with <paramref name="lines"/> added at the end of its data section.</summary>
		internal static IfcNode ReadSmall4With(params string[] lines) => Read(DataWith("small4.ifc", null, lines));

		[Fact]
		public void TextStyleForDefinedFont4_ReadsTheBackgroundFromItsOwnSlot()
		{
			var root = ReadSmall4With(
				"#70=IFCCOLOURRGB($,1.,0.,0.);",
				"#71=IFCCOLOURRGB($,0.,0.,1.);",
				"#72=IFCTEXTSTYLEFORDEFINEDFONT(#70,$);",
				"#73=IFCTEXTSTYLEFORDEFINEDFONT(#70,#71);");
			var styles = root.GetIfcNodes<MiviVan.IFC4.IfcTextStyleForDefinedFont>().OrderBy(s => s.IDNumber).ToArray();

			Assert.Null(styles[0].BackgroundColour?.Value);
			Assert.Equal(71, ((IfcNode)styles[1].BackgroundColour.Value).IDNumber);
		}

		[Fact]
		public void InventoryAndAsset4_KeepTheirCostValuesThroughTheCache()
		{
			var file = DataWith("small4.ifc", null,
				"#70=IFCCOSTVALUE('Current',$,IFCMONETARYMEASURE(1200.),$,$,$,'Estimate',$,$,$);",
				"#71=IFCCOSTVALUE('Original',$,IFCMONETARYMEASURE(1500.),$,$,$,'Estimate',$,$,$);",
				"#72=IFCCOSTVALUE('Replacement',$,IFCMONETARYMEASURE(1800.),$,$,$,'Estimate',$,$,$);",
				"#73=IFCINVENTORY('1Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Stock',$,$,.ASSETINVENTORY.,#2,(#1),$,#70,#71);",
				"#74=IFCASSET('2Ab2Cd3Ef4Gh5Ij6Kl7Mn8',#5,'Pump',$,$,'P-1',#71,#70,#72,#2,#2,#1,$,$);");
			var root = ReadThroughCache(file);
			var inventory = root.GetIfcNodes<MiviVan.IFC4.IfcInventory>().Single();
			var asset = root.GetIfcNodes<MiviVan.IFC4.IfcAsset>().Single();

			Assert.Equal(new[] { 70, 71 }, new[] { inventory.CurrentValue, inventory.OriginalValue }.Select(v => v.IDNumber));
			Assert.Equal(new[] { 71, 70, 72 }, new[] { asset.OriginalValue, asset.CurrentValue, asset.TotalReplacementCost }.Select(v => v.IDNumber));
		}

		[Fact]
		public void ReadFile_SplitsAnIfc4GridsAxesIntoUAndV()
		{
			var root = ReadSmall4With(
				"#70=IFCCARTESIANPOINT((0.,0.));",
				"#71=IFCCARTESIANPOINT((10000.,0.));",
				"#72=IFCCARTESIANPOINT((0.,10000.));",
				"#73=IFCPOLYLINE((#70,#71));",
				"#74=IFCPOLYLINE((#70,#72));",
				"#75=IFCGRIDAXIS('A',#74,.T.);",
				"#76=IFCGRIDAXIS('B',#74,.T.);",
				"#77=IFCGRIDAXIS('1',#73,.T.);",
				"#78=IFCGRID('1aB2cD3eF4gH5iJ6kL7mN8',#5,'Grid',$,$,#40,$,(#75,#76),(#77),$,$);");

			var grid = root.GetIfcNodes<MiviVan.IFC4.IfcGrid>().Single();
			Assert.Equal(new[] { "A", "B" }, grid.UAxes.Select(a => a.AxisTag));
			Assert.Equal(new[] { "1" }, grid.VAxes.Select(a => a.AxisTag));
		}

		[Fact]
		public void OpenCrossProfiles_BlendWithAndWithoutTags()
		{
			var root = ReadSmall4With(
				"#70=IFCOPENCROSSPROFILEDEF(.CURVE.,'tagged',.T.,(2.,1.),(0.5,0.),('a','b','c'),$);",
				"#71=IFCOPENCROSSPROFILEDEF(.CURVE.,'untagged',.T.,(2.,1.),(0.,0.),$,$);");
			var profiles = root.GetIfcNodes<MiviVan.IFC4.IfcOpenCrossProfileDef>();
			var tagged = profiles.Single(p => p.Tags != null);
			var untagged = profiles.Single(p => p.Tags == null);

			// horizontal widths: a 2 m wide segment on a slope of 0.5 rises 2 tan 0.5
			Assert.Equal(2 * Math.Tan(0.5), tagged.GetOpenPoints()[1].Y, 6);
			var halfway = (MiviVan.IFC4.IfcOpenCrossProfileDef)tagged.LerpWithSimilar(null, untagged, 0.5);
			Assert.Equal(Math.Tan(0.5), halfway.GetOpenPoints()[1].Y, 6);
		}

		/// <summary>small4.ifc read as an IFC4X3_RC3 file, with <paramref name="lines"/> added at the end of its data section.</summary>
		static IfcNode ReadSmall4AsIfc4x3With(params string[] lines) => Read(DataWith("small4.ifc", "IFC4X3_RC3", lines));

		[Fact]
		public void SecondOrderPolynomialSpiral_WithoutOptionalTermsFollowsItsQuadraticTerm()
		{
			var root = ReadSmall4AsIfc4x3With("#70=IFCSECONDORDERPOLYNOMIALSPIRAL(#34,50.,$,$);");
			var spiral = root.GetIfcNodes<MiviVan.IFC4x3rc3.IfcSecondOrderPolynomialSpiral>().Single();

			// curvature s²/50³ alone turns the tangent by s³/(3 · 50³)
			var tangent = spiral.ArcLengthToUntransformedTangent(10);
			Assert.Equal(Math.Sin(1000 / (3 * 125000d)), tangent.Y, 6);
		}

		[Fact]
		public void ReadFile_TypesSineAndCosineSpiralsApart()
		{
			var root = ReadSmall4AsIfc4x3With("#70=IFCSINE(#34,40.,$,$);", "#71=IFCCOSINE(#34,40.,$);");

			Assert.Equal(70, root.GetIfcNodes<MiviVan.IFC4x3rc3.IfcSine>().Single().IDNumber);
			Assert.Equal(71, root.GetIfcNodes<MiviVan.IFC4x3rc3.IfcCosine>().Single().IDNumber);
		}

		[Fact]
		public void IfcStringConverter_DecodesCodePageAndFourByteCharacters()
		{
			Assert.Equal("\u0105", IfcStringConverter.Decode(@"\PB\\S\1"));
			Assert.Equal("\U0001F600", IfcStringConverter.Decode(@"\X4\0001F600\X0\"));
		}

		[Fact]
		public void ReadFile_RejectsAFileThatIsNotIfc()
		{
			var notIfc = Temp("notes.ifc");
			File.WriteAllText(notIfc, "This is not a STEP file;\n");

			Assert.Throws<InvalidIfcFileException>(() => new IFCHandler().ReadFile(notIfc, null));
		}
	}
}

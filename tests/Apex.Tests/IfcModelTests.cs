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
		static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

		static IfcNode Read(string path)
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

		static string Temp(string name) => Path.Combine(Path.GetTempPath(), "apex-tests-" + Guid.NewGuid().ToString("N") + "-" + name);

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

		[Fact]
		public void ReadFile_RejectsAFileThatIsNotIfc()
		{
			var notIfc = Temp("notes.ifc");
			File.WriteAllText(notIfc, "This is not a STEP file;\n");

			Assert.Throws<InvalidIfcFileException>(() => new IFCHandler().ReadFile(notIfc, null));
		}
	}
}

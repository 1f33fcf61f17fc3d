/*
 * Shared contract for IFC roots that own meshes, three display lists (solid, transparent and
 * hidden) and a GUID-to-node product lookup. Display lists are created on demand through
 * EnsureDisplayListsCreated and released through ShutDownDisplayLists or ShutDown, each taking a
 * DDC. The lookup members take a Meshness filter that defaults to Yes.
 */
using System;
using System.Collections.Generic;
using Apex;
using Apex.BIM;
using static Apex.Plan;

namespace MiviVan {
  /// <summary>For recognizing as IfcProduct, IfcGroup, or similar</summary>
  public interface IIfcProductRoot {
	IfcPreAndPostStats.NamedQuantityDefinitions NamedQuantities { get; set; }
	ProjectCluster Cluster { get; set; }
	ProductSplitDefinitions SplitDefinitions { get; set; }

	MeshCollection Meshes { get; set; }

	DisplayList SolidDisplayList { get; set; }
	DisplayList TransparentDisplayList { get; set; }
	DisplayList HiddenDisplayList { get; set; }

	void EnsureDisplayListsCreated(DDC ddc);

	void ShutDownDisplayLists(DDC ddc);

	void ShutDown(DDC ddc);

	IfcFileSchema.gs RootSchema { get; set; }

	IfcNode AsNode { get; }

	string CloudModelStringID { get; set; }
	Guid CloudModelGuid { get; set; }
	IfcProductGuidLookup ProductLookup { get; set; }
	bool Built { get; set; }

	void BuildGuidLookup();

	/// <summary>
	/// GUIDs are passed by in reference to avoid copying. GuidToProducts returns a sequence, so one
	/// GUID can map to more than one node.
	/// </summary>
	T GuidTo<T>(in Guid productGuid, Meshness meshy = Meshness.Yes) where T : Apex.Node;
	IfcNode GuidToProduct(in Guid productGuid, Meshness meshy = Meshness.Yes);
	IEnumerable<IfcNode> GuidToProducts(Guid productGuid, Meshness meshy = Meshness.Yes);
	void RemoveGuid(in Guid guid, IfcNode node = null);
	IEnumerable<Guid> Keys();
	bool TryGet(in Guid productGuid, out Apex.Node node, Meshness meshy = Meshness.Yes);
	IEnumerable<KeyValuePair<Guid, Apex.Node>> Pairs(Meshness meshy = Meshness.Yes);
	IEnumerable<Apex.Node> AllNodes(Meshness meshy = Meshness.Yes);
	bool Contains(in Guid productGuid, Meshness meshy = Meshness.Yes);
	void Add(in Guid globalProductId, Apex.Node node);
	Apex.INode[] ProductsOfType(Type inputType, bool includeSubclasses);
	IEnumerable<Guid> GuidsOfType(Type inputType, bool includingSubclasses);
	void ParentCheck();
  }
}

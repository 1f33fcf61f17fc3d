/*
 * Helpers that map between IFC product nodes and their GUIDs, and widen a set of product stubs to
 * whole subtrees. The two GUID lookups differ only in the Meshness they pass to the view.
 * AddSubTrees gathers every stub beneath the given ones, and SummaryProducts uses that set to keep
 * only the topmost stubs. Mid is a separate helper that finds a rectangle's centre.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
	public static class ProductGuidExtensions
	{
		public static IEnumerable<Node> GuidsToMeshyProducts(this Guid[] guids, Plan.View view, IIfcProductRoot productsRoot = null)
		{
			return view.GuidsToProducts(guids, true, productsRoot, Meshness.Yes);
		}

		public static IEnumerable<Node> GuidsToProductsMeshInsensitive(this Guid[] guids, Plan.View view, IIfcProductRoot productsRoot = null)
		{
			return view.GuidsToProducts(guids, true, productsRoot, Meshness.DontCare);
		}

		public static HashSet<IfcStub> AddSubTrees(this IEnumerable<IfcStub> stubs)
		{
			var include = new HashSet<IfcStub>();

			Action<Node> _addDescendants = null;
			_addDescendants = (node) =>
			{
				// Nodes that are not stubs are not collected, but their children are still walked;
				// a stub already in the set stops the walk, so overlapping inputs visit each
				// subtree once.
				if (!(node is IfcStub stubNode) || include.Add(stubNode))
				{
					foreach (Node child in node.Nodes) _addDescendants(child);
				}
			};

			foreach (var stub in stubs) _addDescendants(stub);

			return include;
		}

		public static IEnumerable<IfcStub> SummaryProducts(this IEnumerable<IfcStub> stubs)
		{
			var wholeSubtree = AddSubTrees(stubs);

			// A stub survives only if its parent lies outside the gathered set: given A and its
			// child B, the set holds A, B and their descendants, and only A is returned. The
			// filter runs lazily over the set.
			return wholeSubtree.Where((stub) =>
			{
				return !wholeSubtree.Contains(stub.Parent);
			});
		}

		public static IEnumerable<Guid> ProductsToGuids(this IEnumerable<INode> nodes)
		{
			// Nodes without IIfcGlobalID are skipped, so the output can be shorter than the input.
			foreach (var node in nodes) if (node is IIfcGlobalID ifcId) yield return ifcId.GlobalId;
		}


		public static System.Drawing.PointF Mid(this System.Drawing.RectangleF rect)
		{
			// A rectangle from (0,0) to (4,2) gives (2,1).
			return new System.Drawing.PointF((rect.Left + rect.Right) / 2, (rect.Top + rect.Bottom) / 2);
		}
	}
}

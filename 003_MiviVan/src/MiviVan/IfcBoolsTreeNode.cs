/*
 * Lays out the meshes built from BSP trees as a binary-tree diagram. EmitBSP turns each tree into
 * a mesh in the shared collection and records a heap-style position, where the root is 1 and each
 * later bit is a left (0) or right (1) step. DrawCollection turns each position into a grid column
 * and row, then draws each mesh there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Apex;

namespace MiviVan
{
class IfcBoolsTreeNode
{
  /// <summary>
  /// These statics must be set before EmitBSP runs, since it writes into them.
  /// </summary>
  static internal MeshCollection meshCollection = null;
  static internal List<IfcBoolsTreeNode> meshPos = null;
  static internal Apex.Plan.View planView = null;
  static internal int meshPosNow = 1;

	internal int pos;
	internal IfcNode representing;

	public override string ToString()
	{
		return String.Format("{0}: {1}", pos, representing);
	}

	/// <summary>
	/// Records whatever meshPosNow holds, so entry i of meshPos lines up with mesh i of the
	/// collection only if meshes are added in the same order.
	/// </summary>
	internal static void EmitBSP(BSPTree bsp, RenderContext context, IfcNode contextNode, bool hasColours)
	{
		var mesher = new MeshEmitter(false);
		bsp.Emit(mesher);
		mesher.BuildMeshPossiblySmooth(meshCollection, planView, "blah", false);
		meshPos.Add
		(
			new IfcBoolsTreeNode
			{
				pos = meshPosNow,
				representing = contextNode
			}
		);
	}

	static bool globalScale = false, squashFit = false;

	internal static void DrawCollection(RenderContext context, MeshCollection collection, List<IfcBoolsTreeNode> meshPositions, DisplayList dList)
	{
		var ddc = context.DDC;

		var bbox = collection.BBox;
		var bboxCube = bbox.ExpandedToCube;
		// numBits is one more than the deepest path length: pos 1 gives 1, pos 2–3 give 2, pos 4–7
		// give 3.
		var numBits = 0;
		for (var i = 0; i < meshPositions.Count; i++)
		{
			var groupCode = meshPositions[i].pos;
			var mask = 1;
			while (groupCode > 1)
			{
				groupCode >>= 1;
				mask++;
			}
			numBits = Math.Max(numBits, mask);
		}

		var xWide = new int[meshPositions.Count];
		var depth = new int[meshPositions.Count];
		// Turns each path into an in-order x value, with steps nearer the root weighing more. With
		// numBits 3: pos 4 gives -3, pos 2 gives -2, pos 5 gives -1, pos 1 gives 0, pos 6 gives 1,
		// pos 3 gives 2 and pos 7 gives 3.
		for (var i = 0; i < meshPositions.Count; i++)
		{
			var val = 0;
			var groupCode = meshPositions[i].pos;
			var mask = 0;
			while (groupCode > 1)
			{
				var count = 1 << mask;
				if ((groupCode & 1) == 1)
					val += count;
				else
					val -= count;
				groupCode >>= 1;
				mask++;
			}
			val <<= numBits - mask - 1;
			xWide[i] = val;
			depth[i] = mask;
		}

		var xRank = new int[meshPositions.Count];
		var xRanked = new List<int>(meshPositions.Count);
		for (var i = 0; i < meshPositions.Count; i++)
			xRanked.Add(i);
		// Equal x values share one dense rank, so the columns have no gaps.
		xRanked.Sort((a, b) => xWide[a] - xWide[b]);
		var rank = 0;
		for (var i = 0; i < meshPositions.Count; i++)
		{
			var n = xRanked[i];
			if (i > 0)
				if (xWide[xRanked[i]] != xWide[xRanked[i - 1]])
					rank++;
			xRank[n] = rank;
		}

		ddc.dc.LineWidth = 1.0f;
		ddc.dc.SetDashStyle(0, 1);
		for (var i = 0; i < meshPositions.Count; i++)
		{
			var mesh = collection[i];
			var text = meshPositions[i].ToString();
			ddc.Colour(Color.Black);
			if (globalScale)
				collection.DrawMeshAtBox(dList, i, xRank[i], depth[i], bboxCube, text);
			else
				collection.DrawMeshAtBox(dList, i, xRank[i], depth[i], new Range3(ddc.dc, mesh.ptr), text, squashFit);
			// Non-root nodes get a dashed stub toward the parent's cell: left for odd
			// (right-child) positions, right for even ones.
			if (meshPositions[i].pos > 1)
			{
				ddc.dc.PushTransform();
				var xOff = (meshPositions[i].pos & 1) == 1 ? -1 : 1;
				ddc.dc.Transform = Matrix.IdTranslate(xRank[i] * 10, depth[i] * 10, 0);
				ddc.Colour(Color.Blue);
				ddc.dc.SetDashStyle(2, 2);
				dList.PlaceLineSegment(new Vector3(xOff * 4, -4, 0), new Vector3(xOff * 6, -6, 0));
				ddc.dc.SetDashStyle(0, 1);
				ddc.dc.PopTransform();
			}
		}
	}
}
}

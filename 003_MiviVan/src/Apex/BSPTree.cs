using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
	/// <summary>
	/// A solid held as a binary space partition: each node has a splitting plane (taken from one of
	/// its faces), the faces lying in that plane, and the subtrees in front (the positive, outside
	/// side) and behind (the inside). An empty front means open space, an empty back means solid.
	/// Faces keep the solid on the positive side of their own plane (a loop's normal points
	/// inwards, the reverse of the mesh triangles it came from), so node planes are the faces'
	/// planes flipped.
	/// Union, subtraction and intersection clip the two trees' faces against each other; the faces
	/// of the result come out of FacesInAllNodes or Emit.
	/// </summary>
	public class BSPTree
	{
		/// <summary>Tolerances of the model being built (plane thickness, model scale).</summary>
		public static BSPUnits BspUnits = new BSPUnits(1.0);

		/// <summary>While set, faces split near debugSphereObjSpace record the planes that cut them.</summary>
		public static bool useDebugSphere;
		public static WideSphere debugSphereObjSpace;
		public static readonly List<Plane> DebugPlanes = new List<Plane>();

		public static void AddRelevantPlaneToDebug(in Plane plane) => DebugPlanes.Add(plane);

		Plane? plane;
		List<FlatGeometry> faces = new List<FlatGeometry>();
		BSPTree front, back;
		IDC dc;

		public BSPTree(Geometry geometry, Random rnd, IDC dc)
		{
			this.dc = dc;
			Build(geometry.SelectMany(f => ConvexPieces((FlatGeometry)f.Clone(), dc)).ToList(), rnd);
		}

		/// <summary>
		/// A concave loop cut into triangles (by the drawing context's tessellator) wound and
		/// coloured as the loop; mesh triangles as loops; other faces as they are. Splitting keeps
		/// convex faces convex, which the clipping relies on.
		/// </summary>
		static IEnumerable<FlatGeometry> ConvexPieces(FlatGeometry face, IDC dc)
		{
			if (face is FlatTriangleSoup triangles)
			{
				// Mesh triangles (a cap of an extrusion) become loops, wound as loops are.
				foreach (var triangle in triangles.TrianglesToLoops(BspUnits))
					yield return triangle;
				yield break;
			}
			var loop = face as Geometry.LoopyFace;
			if (loop == null || dc == null || IsConvex(loop))
			{
				yield return face;
				yield break;
			}
			var normal = loop.Normal(true);
			var points = loop.undupedVertices.Select(v => v.pos).ToArray();
			dc.StartTess3((uint)points.Length, 0, false, normal);
			dc.AddTessContour3(points, (uint)points.Length);
			var soup = new FlatTriangleSoup(false, 3 * points.Length);
			dc.EndTess(soup);
			foreach (var triangle in soup.TrianglesToLoops(BspUnits))
			{
				if (triangle.Normal(false).Dot(normal) < 0)
					triangle.Reverse();
				triangle.Colour = loop.Colour;
				yield return triangle;
			}
		}

		static bool IsConvex(Geometry.LoopyFace loop)
		{
			var normal = loop.Normal(false);
			var v = loop.undupedVertices;
			for (int i = 0; i < v.Count; i++)
			{
				var a = v[i].pos;
				var b = v[(i + 1) % v.Count].pos;
				var c = v[(i + 2) % v.Count].pos;
				if ((b - a).Cross(c - b).Dot(normal) < 0)
					return false;
			}
			return true;
		}

		BSPTree(IDC dc)
		{
			this.dc = dc;
		}

		#region Classifying faces against a plane
		/// <summary>
		/// Where a face lies against a plane, within the plane thickness: wholly on the left
		/// (positive) side, wholly on the right, or touching the plane (intersects), and whether it
		/// has vertices on both sides (crosses).
		/// </summary>
		public static void TestOverlaps(in Plane plane, out bool faceIntersectsPlane, out bool faceCrossesPlane,
			out bool faceToTheLeft, out bool faceToTheRight, FlatGeometry face, BSPUnits units)
		{
			face.ClassifyVertices(in plane, out bool coversLeft, out bool coversRight, units);
			faceCrossesPlane = coversLeft && coversRight;
			faceToTheLeft = coversLeft && !coversRight;
			faceToTheRight = coversRight && !coversLeft;
			faceIntersectsPlane = !faceToTheLeft && !faceToTheRight;
		}

		/// <summary>
		/// Puts the face, or the pieces it splits into, on the piles either side of the plane. A face
		/// lying in the plane goes to the coplanar pile of the side its outside faces (the side
		/// opposite its normal).
		/// </summary>
		public static void SnapIntoPiles(FlatGeometry face, in Plane plane, List<FlatGeometry> left, List<FlatGeometry> right,
			List<FlatGeometry> coplanarLeft, List<FlatGeometry> coplanarRight, BSPUnits units, List<WideVector3> capPairs, IDC dc)
		{
			face.ClassifyVertices(in plane, out bool coversLeft, out bool coversRight, units);
			if (!coversLeft && !coversRight)
			{
				if (face.Normal(false).Dot(plane.normal) <= 0) coplanarLeft.Add(face);
				else coplanarRight.Add(face);
			}
			else if (!coversRight) left.Add(face);
			else if (!coversLeft) right.Add(face);
			else face.GenerateSplitsAcrossPlane(in plane, left, right, SplitFlags.AreaTests, units, capPairs, dc);
		}
		#endregion

		#region Building and clipping
		/// <summary>
		/// Adds faces to the tree; a node without a plane takes it from a random face of the list.
		/// </summary>
		void Build(List<FlatGeometry> list, Random rnd)
		{
			list = list.Where(f => !f.Degenerate).ToList();
			if (list.Count == 0) return;
			if (plane == null)
			{
				var choice = list[rnd == null ? 0 : rnd.Next(list.Count)];
				var p = choice.GetPlane();
				if (p == null) return;
				var outward = p.Value.Flipped;
				double length = outward.normal.Length;
				plane = new Plane(outward.normal * (1 / length), outward.d / length, false);
			}
			var frontFaces = new List<FlatGeometry>();
			var backFaces = new List<FlatGeometry>();
			foreach (var face in list)
				SnapIntoPiles(face, plane.Value, frontFaces, backFaces, faces, faces, BspUnits, null, dc);
			if (frontFaces.Count > 0)
			{
				if (front == null) front = new BSPTree(dc);
				front.Build(frontFaces, rnd);
			}
			if (backFaces.Count > 0)
			{
				if (back == null) back = new BSPTree(dc);
				back.Build(backFaces, rnd);
			}
		}

		/// <summary>
		/// The parts of the faces that lie outside this solid.
		/// </summary>
		List<FlatGeometry> ClipFaces(List<FlatGeometry> list)
		{
			if (plane == null) return new List<FlatGeometry>(list);
			var frontFaces = new List<FlatGeometry>();
			var backFaces = new List<FlatGeometry>();
			foreach (var face in list)
				SnapIntoPiles(face, plane.Value, frontFaces, backFaces, frontFaces, backFaces, BspUnits, null, dc);
			if (front != null) frontFaces = front.ClipFaces(frontFaces);
			if (back != null) frontFaces.AddRange(back.ClipFaces(backFaces));
			return frontFaces;
		}

		/// <summary>
		/// Removes from this tree every face part inside the other solid.
		/// </summary>
		void ClipTo(BSPTree other)
		{
			foreach (var node in AllNodes())
				node.faces = other.ClipFaces(node.faces);
		}

		/// <summary>
		/// Turns the solid inside out: faces reversed, planes flipped, front and back swapped.
		/// </summary>
		void Invert()
		{
			foreach (var node in AllNodes().ToList())
			{
				foreach (var face in node.faces) face.Reverse();
				if (node.plane.HasValue) node.plane = node.plane.Value.Flipped;
				var swap = node.front;
				node.front = node.back;
				node.back = swap;
			}
		}

		BSPTree Copy()
		{
			var copy = new BSPTree(dc)
			{
				plane = plane,
				faces = faces.Select(f => (FlatGeometry)f.Clone()).ToList(),
				front = front?.Copy(),
				back = back?.Copy()
			};
			return copy;
		}
		#endregion

		#region Boolean operations
		/// <summary>This solid less the other; the other tree is used up.</summary>
		public void InPlaceSubtract(BSPTree other, Random rnd, IDC dc)
		{
			Invert();
			InPlaceUnion(other, rnd, dc);
			Invert();
		}

		/// <summary>This solid joined with the other; the other tree is used up.</summary>
		public void InPlaceUnion(BSPTree other, Random rnd, IDC dc)
		{
			this.dc = other.dc = dc;
			ClipTo(other);
			other.ClipTo(this);
			other.Invert();
			other.ClipTo(this);
			other.Invert();
			Build(other.FacesInAllNodes().ToList(), rnd);
		}

		/// <summary>The part of this solid inside the other; the other tree is used up.</summary>
		public void InPlaceIntersect(BSPTree other, Random rnd, IDC dc)
		{
			this.dc = other.dc = dc;
			Invert();
			other.ClipTo(this);
			other.Invert();
			ClipTo(other);
			other.ClipTo(this);
			Build(other.FacesInAllNodes().ToList(), rnd);
			Invert();
		}

		public BSPTree Subtract(BSPTree other, Random rnd, IDC dc)
		{
			var result = Copy();
			result.InPlaceSubtract(other.Copy(), rnd, dc);
			return result;
		}

		public BSPTree Union(BSPTree other, Random rnd, IDC dc)
		{
			var result = Copy();
			result.InPlaceUnion(other.Copy(), rnd, dc);
			return result;
		}

		public BSPTree Intersect(BSPTree other, Random rnd, IDC dc)
		{
			var result = Copy();
			result.InPlaceIntersect(other.Copy(), rnd, dc);
			return result;
		}
		#endregion

		#region Reading the result
		public IEnumerable<BSPTree> AllNodes()
		{
			var stack = new Stack<BSPTree>();
			stack.Push(this);
			while (stack.Count > 0)
			{
				var node = stack.Pop();
				yield return node;
				if (node.back != null) stack.Push(node.back);
				if (node.front != null) stack.Push(node.front);
			}
		}

		public IEnumerable<FlatGeometry> FacesInAllNodes() => AllNodes().SelectMany(node => node.faces);

		/// <summary>
		/// Hands every face to the emitter; false when there was none.
		/// </summary>
		public bool Emit(MeshEmitter emitter)
		{
			bool any = false;
			foreach (var face in FacesInAllNodes())
			{
				face.Emit(emitter);
				any = true;
			}
			return any;
		}

		public WideRange3 BoundingBox
		{
			get
			{
				var box = WideRange3.Empty;
				foreach (var face in FacesInAllNodes()) box.Include(face.BoundingBox);
				return box;
			}
		}

		public void ColourSubtree(uint colour)
		{
			foreach (var face in FacesInAllNodes())
				if (face is Geometry.LoopyFace loopy) loopy.Colour = colour;
		}

		/// <summary>
		/// A closed surface has zero vector area (the sum of each face's unit normal times its area);
		/// a tree whose faces leave a hole does not.
		/// </summary>
		public bool IsLeaky()
		{
			var sum = WideVector3.Zero;
			double area = 0;
			foreach (var face in FacesInAllNodes())
			{
				double a = face.Area;
				sum += face.Normal(true) * a;
				area += Math.Abs(a);
			}
			return sum.Length > Math.Max(1e-6 * area, BspUnits.PlaneThickness * BspUnits.PlaneThickness);
		}

		/// <summary>
		/// Drops faces left over from the huge polygons of half-space solids: those with a corner on
		/// one of the edges at infinity that the context (or the extra list) records.
		/// </summary>
		public void RemoveBigJunkFaces(RenderContext context, List<WideLine3> extraEdgesOfInfinity = null)
		{
			var edges = new List<WideLine3>();
			if (context?.EdgesOfInfinityObjectSpace != null) edges.AddRange(context.EdgesOfInfinityObjectSpace);
			if (extraEdgesOfInfinity != null) edges.AddRange(extraEdgesOfInfinity);
			if (edges.Count == 0) return;
			double tolerance = BspUnits.PlaneThickness;
			bool junk(FlatGeometry face)
			{
				var corners = face.VertexPositions();
				for (int i = 0; i < corners.Length; i++)
					foreach (var edge in edges)
						if (corners.pos(i).DistanceToLineSegment(edge) <= tolerance) return true;
				return false;
			}
			foreach (var node in AllNodes())
				node.faces.RemoveAll(junk);
		}
		#endregion

		#region Point and sphere queries
		public bool PointIsInside(in WideVector3 point)
		{
			var node = this;
			while (node.plane.HasValue)
			{
				if (node.plane.Value.SignedDistanceToPoint(in point) >= 0)
				{
					if (node.front == null) return false;
					node = node.front;
				}
				else
				{
					if (node.back == null) return true;
					node = node.back;
				}
			}
			return false;
		}

		/// <summary>
		/// True when no part of the sphere is inside the solid.
		/// </summary>
		public bool SphereCompletelyOutside(ref WideSphere sphere)
		{
			if (!plane.HasValue) return true;
			double d = plane.Value.SignedDistanceToPoint(in sphere.Centre);
			bool frontOutside = d < -sphere.Radius || front == null || front.SphereCompletelyOutside(ref sphere);
			bool backOutside = d > sphere.Radius || (back != null && back.SphereCompletelyOutside(ref sphere));
			return frontOutside && backOutside;
		}
		#endregion

		public void VisualizeFaceOutlines(DDC ddc, DisplayList dList, bool allNodes)
		{
			foreach (var face in allNodes ? FacesInAllNodes() : faces)
				face.DrawFaceOutline(ddc, dList);
		}
	}
}

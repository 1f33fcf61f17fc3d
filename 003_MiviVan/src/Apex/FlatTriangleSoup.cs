using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Apex
{
	/// <summary> a flat bundle of 3*n vertices taken in even-aligned groups of 3 as triangles forming a flat(ish) surface </summary>
	[Serializable]
	public partial class FlatTriangleSoup : FlatGeometry, IVertexReceiver
	{
		/// <summary>
		/// Indexed by position in the triangle (i % 3) to find the next vertex along the winding:
		/// 0→1, 1→2, 2→0. For example, i = 5 gives 5 + (-2) = 3.
		/// </summary>
		private static readonly int[]           windingOffset = new int[] {1, 1, -2};
		/// <summary> whether each vertex starts an external edge </summary>
		private          List<bool>             startsExternalEdge;
		/// <summary> whether each vertex starts a boundary </summary>
		protected        List<bool>             startsBoundary;
		/// <summary> 3*(number thereof) vertices, taken in groups of 3, for each triangle </summary>
		protected        List<WideVector3>       vertices;
		/// <summary> if set, a list of the face colours, one for each whole face </summary>
		private          List<uint>             faceColours;

		public WideVector3 GetVertexPos(int i) => vertices[i];
		public WideVector3 SetVertexPos(int i, in WideVector3 pos) => vertices[i] = pos;

		public bool VertexStartsEdge(int i) => startsExternalEdge[i];
		/// <summary> whether face colours are kept </summary>
		public bool HasFaceColours => faceColours != null;
		/// <summary> fallback to max value if no face colours in use </summary>
		public uint GetFaceColour(int i) => faceColours == null ? uint.MaxValue : faceColours[i];
		/// <summary> pretty futile if <see cref="HasFaceColours"/> returns false! </summary>
		public void SetFaceColour(int i, uint colour)
			=> faceColours[i] = colour;

		/// <summary> all edges </summary>
		/// <remarks> edges come in the order ab, bc, ca in groups of threes </remarks>
		public override WideLine3[] Edges()
		{
			// Gives one edge per vertex, so edge i starts at vertex i.
			WideLine3[] edges = new WideLine3[vertices.Count];
			for (int i = 0;         i < vertices.Count;       i += 3) {
				edges[i]              = new WideLine3(vertices[i], vertices[i + 1]);
				edges[i + 1]          = new WideLine3(vertices[i + 1], vertices[i + 2]);
				edges[i + 2]          = new WideLine3(vertices[i + 2], vertices[i]);
			}
			return edges;
		}

		public override bool EndsSmoothingGroup { get; set; }

		public override double MaxAbsDistanceToPlane(in Plane plane)
		{
			double maxDistanceToPlane = 0;
			for (int i                = 0;         i < vertices.Count; i++) {
				maxDistanceToPlane    = Math.Max(maxDistanceToPlane, Math.Abs(plane.SignedDistanceToPoint(vertices[i])));
			}
			return maxDistanceToPlane;
		}

		public override string ToString()
			=> ($"{VertexCount}") + " soup, plane " + Plane;

		/// <summary> through vertex 0, with our normal </summary>
		public override Plane Plane => new Plane(Normal(), vertices[0]);
		/// <summary> our <see cref="Plane" /> </summary>
		public override Plane? GetPlane() => Plane;

		public bool StartsExternalEdge(int iFrom)     => startsExternalEdge[iFrom];
		public bool StartsBoundary(int iFrom)         => startsBoundary[iFrom];

		public override void Reverse()                => FlipWinding();

		/// <summary> projects onto our own <see cref="Plane"/> </summary>
		public override void StickToPlane()           => ProjectOntoPlane(Plane);

		private class StitchSide
		{
			public double                       stepSizeRadians;
			public WideVector3                  pos;
			public int                          stepNo;
			public bool                         done;
			public double                       radiansNow;
			public WideVector3.PointAroundLineRotater rotater;
		}

		public override void ProjectOntoPlane(in Plane plane)
		{
			int count = vertices.Count;
			// Only positions change; edge flags and face colours stay as they are.
			for (int i = 0; i < count; i++)
				vertices[i] = plane.ProjectPointOnto(vertices[i])
				;
		}

		public override double SignedTetrahedronVolumeX6(in WideVector3 convergencePoint)
		{
			var count = vertices.Count;

			double sumSignedVolumesX6 = 0;
			for (int i = 0; i < count; i += 3)
			{
				var a = vertices[i];
				var b = vertices[i + 1];
				var c = vertices[i + 2];

				// With a consistent winding over a closed surface this sums to six times the
				// enclosed volume; the sign shows the orientation relative to the point.
				sumSignedVolumesX6 +=
									WideVector3.SignedVolumeOfTetrahedronX6(a, b, c, convergencePoint);
			}

			return sumSignedVolumesX6;
		}

		public override WideRange3 BoundingBox => new WideRange3(vertices);

		public override object Clone()
		{
			// The capacity is the vertex count, and colour storage is created whenever the source
			// has colours; the list is then replaced by a copy below.
			var clone                       = new FlatTriangleSoup(HasFaceColours, vertices.Count);
			clone.startsExternalEdge.AddRange(startsExternalEdge);
			clone.startsBoundary.AddRange(startsBoundary);
			clone.vertices.AddRange(vertices);
			clone.faceColours               = faceColours != null ? new List<uint>(faceColours) : null;

			return clone;
		}

		public override int VertexCount   => vertices.Count;

		public override FlatGeometry Reversed
		{
			get
			{
				var copy            = (Clone() as FlatTriangleSoup);
				copy.Reverse();
				return copy;
			}
		}

		internal override void Transform(in WideMatrix43 transform)
		{
			// Replaces the list rather than changing it in place, so code holding the old list no
			// longer sees this soup's positions.
			vertices            = transform.TransformCoords(vertices);
		}

		public override void AddTransformedToBoundingBox(in Matrix44 objectRotation, ref Range3 obb)
		{
			var count           = vertices.Count;
			for (int i = 0; i < count; i++)
			{
				// Narrowed to single precision before transforming, so large coordinates lose
				// accuracy here.
				var transformed = Matrix.TransformCoord(vertices[i].Narrow, objectRotation);
				obb.Include(transformed);
			}
		}

		public override void AddTransformedToBoundingBox(in WideMatrix43 objectRotation, ref WideRange3 obb)
		{
			var count           = vertices.Count;
			for (int i = 0; i < count; i++)
			{
				var transformed = objectRotation.TransformCoord(vertices[i]);
				obb.Include(transformed);
			}
		}

		public override Geometry.VertexArray VertexPositions()
		{
			int count               = vertices.Count;
			var vertexArray         = new Geometry.Vertex[vertices.Count];
			for (int i = 0; i < count; i++)
				vertexArray[i]      = new Geometry.Vertex(vertices[i]);
			return new Geometry.VertexArray(vertexArray);
		}

		/// <summary> maximum flexibility form of getting the vertices out </summary>
		public List<WideVector3> GetVertexPositionsList()
		{
			int count               = vertices.Count;
			List<WideVector3> list = new List<WideVector3>(vertices.Count);

			for (int i = 0; i < count; i++)
				list.Add(vertices[i]);

			return list;
		}

		/// <summary> the Xs and Ys of our vertices, for a 'plan' representation </summary>
		public List<WideVector2> GetVertexXYList()
		{
			int count               = vertices.Count;
			List<WideVector2> list = new List<WideVector2>(vertices.Count);
			
			for (int i = 0; i < count; i++)
				list.Add(vertices[i].XY);

			return list;
		}

		public IEnumerable<WideVector3> EnumerateVertexPositions
		{
			get
			{
				int count           = vertices.Count;
				for (int i = 0; i < count; i ++)
					yield return vertices[i];
			}
		}


		public override void ClassifyVertices(in Plane plane, out bool coversLeft, out bool coversRight, BSPUnits units)
		{
			coversLeft = false;
			coversRight = false;

			int  endP3 = vertices.Count;
			for (int i = 0; i < endP3; i++)
			{
				var vertex = vertices[i];

				// Vertices within PlaneThickness of the plane count for neither side, so a face
				// lying in the plane reports false for both.
				coversLeft = coversLeft || plane.SignedDistanceToPoint(vertex) > units.PlaneThickness;
				coversRight = coversRight || plane.SignedDistanceToPoint(vertex) < -units.PlaneThickness;

				// Once both sides are covered, further vertices can't change the result.
				if (coversLeft && coversRight)
					return;
			}
		}

		/// <param name="from"> the beginning of the first external edge </param>
		/// <param name="to"> the other end of the edge </param>
		public override void FirstExternalEdge(out Geometry.Vertex from, out Geometry.Vertex to)
		{
			int startIndex = 0;
			for (; startIndex < vertices.Count; startIndex++)
			{
				if (startsExternalEdge[startIndex])
					break;
			}
			if (startIndex == vertices.Count)
				throw new Exception("no first external edge");
			// The end of the edge is the next vertex along the winding within the same triangle,
			// never a vertex of another triangle.
			int endIndex = startIndex + windingOffset[startIndex % 3];
			from = new Geometry.Vertex(vertices[startIndex]);
			to   = new Geometry.Vertex(vertices[endIndex]);
		}

		/// <summary> look for useless triangles whose vertices are too close together &amp;c </summary>
		internal void TidyUp()
		{
			// Counts vertices, not faces, in spite of its name; it shrinks as faces are culled and
			// stays a multiple of 3.
			int facesBefore                 = vertices.Count;
			int facesCulled                 = 0;
			const int accuracyDecimalPlaces = 5;
			for (int i = 0; i < facesBefore; i += 3)
			{
				// Rounds to five decimals before the area test, so near-coincident vertices
				// collapse and their triangle is culled.
				vertices[i]         = vertices[i].Round( accuracyDecimalPlaces );
				vertices[i + 1]     = vertices[i + 1].Round(accuracyDecimalPlaces);
				vertices[i + 2]     = vertices[i + 2].Round(accuracyDecimalPlaces);

				// The threshold applies to twice the area, so triangles smaller than 1e-10 in area
				// are culled.
				if (WideTriangle3.UnsignedAreaX2(vertices[i], vertices[i + 1], vertices[i + 2]) < 2e-10)
				{
					// move last face in list onto doomed face
					vertices[i]     = vertices[facesBefore - 3];
					vertices[i + 1] = vertices[facesBefore - 2];
					vertices[i + 2] = vertices[facesBefore - 1];
					facesBefore         -= 3;
					vertices.RemoveRange(facesBefore, 3);

					// Checks the face just swapped in; when the culled face was the last one, the
					// loop bound has already shrunk past it.
					i                   -= 3; // compensate for increment at end of loop
					facesCulled         ++;

				}
			}
		}

		/// <summary> an external edge searched for from a random vertex onwards </summary>
		/// <returns> true if the (from, to) pair starts an external edge </returns>
		public override bool RandomExternalEdge(out Geometry.Vertex from, out Geometry.Vertex to, Random rnd)
		{
			int count                           = vertices.Count;
			// Starts at a random vertex and wraps around, so every vertex is checked once. Throws
			// on an empty soup because rnd.Next(0) returns 0 and index 0 does not exist.
			int i                               = rnd.Next(count);
			for (int n = 0; n < count; ++n)
			{
				if (startsExternalEdge[i])
					break;
				if (++i                         == count)
					i                           = 0;
			}
			// look at which of the remaining two vertices follow vertex i around
			int            otherEgdeEnd         = i + windingOffset[i % 3];
			from                                = new Geometry.Vertex(vertices[i]);
			to                                  = new Geometry.Vertex(vertices[otherEgdeEnd]);
			// False means no vertex starts an external edge, and from/to then describe an
			// arbitrary internal edge.
			return                              startsExternalEdge[i];
		}

		public override Geometry.Vertex RandomVertex()      => new Geometry.Vertex(vertices[rnd.Next(vertices.Count)]);

		/// <returns> total area of all triangles </returns>
		public override double Area
		{
			get
			{
				double doubleArea           = 0;
				// gets us the area x 2 for each triangle
				for (int endP3 = vertices.Count, i = 0; i < endP3; i += 3)
				{
					var p0                     = vertices[i];
					var p1                     = vertices[i + 1];
					var p2                     = vertices[i + 2];
					doubleArea              += WideTriangle3.UnsignedAreaX2(p0, p1, p2);
				}
				return (doubleArea/2);
			}
		}


		/// <summary> no optimization / one vertex could figure in multiple LoopyFaces </summary>
		public override IEnumerable<Geometry.LoopyFace> TrianglesToLoops(BSPUnits units)
		{
			int count = vertices.Count;

			for (int i                          = 0; i < count;)
			{
				// Swaps the second and third vertices, so the loops wind opposite to the
				// triangles.
				var face                        = new Geometry.LoopyFace(vertices[i], vertices[i + 2], vertices[i + 1]);
				// skip degenerate faces
				if (face.HasArea(units))
					yield                       return face;

				// Stepped here and not in the for header so the yield above still comes before the
				// advance.
				i += 3;
			}
		}

		/// <summary> the external edges of each triangle </summary>
		public IEnumerable<WideLine3> ExternalEdges()
		{
			int count = vertices.Count;

			for (int i                          = 0; i < count; i += 3)
			{
				// Vertex i's flag is reported as the edge i→i+1, as the other methods use from
				// windingOffset.
				if (startsExternalEdge[i])
					yield                       return new WideLine3(vertices[i], vertices[i + 1]);
				if (startsExternalEdge[i + 2])
					yield                       return new WideLine3(vertices[i + 2], vertices[i]);
				if (startsExternalEdge[i + 1])
					yield                       return new WideLine3(vertices[i + 1], vertices[i + 2]);
			}
		}

		/// <summary> draws the external edges in a random opaque colour </summary>
		internal override void DrawFaceOutline(DDC ddc, DisplayList dList)
		{
			// Forces alpha to 0xff, giving an opaque colour with random RGB.
			ddc.Colour(0xff000000 | (uint)(rnd.NextDouble() * 0xffffff));
			int count = vertices.Count;
			List<Vector3> vs = new List<Vector3>(count * 2);
			for (int i = 0;     i < count;           i++)
			{
				if (startsExternalEdge[i])
				{
					var end = i + windingOffset[i % 3];
					vs.Add(vertices[i].Narrow);
					vs.Add(vertices[end].Narrow);
				}
			}
			// Consecutive pairs are separate edge segments, but they're placed as a single
			// polyline, so the segments also get joined to each other.
			dList.PlacePolyLine(vs.ToArray(), true);
		}

		/// <summary> sorts each triangle into the piles either side of the plane </summary>
		public override void GenerateSplitsAcrossPlane(in Plane plane, List<FlatGeometry> leftFacesSoFar, List<FlatGeometry> rightFacesSoFar, SplitFlags flags, BSPUnits units, List<WideVector3> capPairs = null, IDC dc = null)
		{
			foreach (var face                   in TrianglesToLoops(units))
			{
				// The left and right lists are passed twice, so coplanar pieces go into the same
				// piles as pieces strictly on either side.
				BSPTree.SnapIntoPiles(face, plane, leftFacesSoFar, rightFacesSoFar, leftFacesSoFar,
							rightFacesSoFar, units, capPairs, dc);
			}
		}

		public virtual void OnTessellateVertex(double x, double y, double z, bool startsExternalEdge, bool startsBoundary)
		{
			// When the vertex count is a multiple of three, this vertex starts a new triangle, so
			// white is appended for it; this keeps one colour per face.
			if (faceColours != null && vertices.Count % 3 == 0)
            {
				faceColours.Add((uint)0xffffffff);
            }
			AddVertex(new WideVector3(x, y, z), startsExternalEdge, startsBoundary);
		}

		public FlatTriangleSoup(bool colouredFaces = false, int initialCapacity = 3 * 3)
		{
			startsExternalEdge             = new List<bool>(initialCapacity);
			startsBoundary                 = new List<bool>(initialCapacity);
			vertices                       = new List<WideVector3>(initialCapacity);

			if (colouredFaces)
				faceColours                = new List<uint>(initialCapacity/3);
		}

		/// <summary> the first face's colour (white without face colours); setting gives every face that colour </summary>
		public override uint Colour
		{
			get => faceColours == null || faceColours.Count == 0 ? uint.MaxValue : faceColours[0];
			set => FillWithColour(value);
		}

		/// <summary> gives every face the same colour </summary>
		public void FillWithColour(uint colour)
		{
			int numberOfFaces = this.VertexCount / 3;
			// Replaces any existing colours and turns colour keeping on even if it was off.
			faceColours       = new List<uint>(numberOfFaces);
			for( int i        = 0;                           i < numberOfFaces; i++ )
				faceColours.Add(colour);
		}

		/// <summary> appends the other soup's vertices, edge flags and face colours </summary>
		public void AddSoup(FlatTriangleSoup other)
		{
			var  otherVertexCount = other.vertices.Count;
			for( int i            = 0;                  i < otherVertexCount; i++ )
			{
				AddVertex(other.vertices[i], other.startsExternalEdge[i], other.startsBoundary[i]);
			}
			// if it had any face colours, add them too
			if( other.faceColours != null )
			{
				int j             = 0;
				for( int i        = 0;                 i < otherVertexCount; i += 3 )
				{
					// Needs this soup to keep colours already; otherwise faceColours is null and
					// this throws.
					faceColours.Add(other.faceColours[j++]);
				}
			}
		}

		/// <summary> adds a vertex with its edge and boundary flags </summary>
		/// <returns> zero-indexed vertex number </returns>
		public uint AddVertex(in WideVector3 pos, bool startsExternalEdge = true, bool startsBoundary = false)
		{
			int index = vertices.Count;
			vertices.Add(pos);
			this.startsExternalEdge.Add(startsExternalEdge);
			this.startsBoundary.Add(startsBoundary);
			return (uint) index;
		}

		/// <remarks> the edge flags are swapped along with the vertices so they stay with their edges </remarks>
		public void FlipWinding()
		{
			int start                           = 0;
			int end                             = vertices.Count / 3;
			for (int i                          = 0; i < end; i++)
			{
				// swap second and third vertices (skip first), as well as the edge flags of the first and third
				var temp                        = vertices[start + 1];
				vertices[start + 1]               = vertices[start + 2];
				vertices[start + 2]               = temp;
				// Swapping flags 0 and 2 keeps the edges in step: slot 0's new edge 0→(old 2) is
				// old edge 2→0, and slot 2's new edge (old 1)→0 is old edge 0→1. The middle flag
				// keeps edge 1–2. startsBoundary is not swapped.
				bool tempStartsEdge             = startsExternalEdge[start];
				startsExternalEdge[start]       = startsExternalEdge[start + 2];
				startsExternalEdge[start + 2]   = tempStartsEdge;
				start                           += 3;
			}
		}

		#region Geometry things
		/// <summary> extrudes without any extra soup </summary>
		public override Geometry Extrude(double depth, in WideVector3 extrudeDirection, bool addLid = true, bool smooth = false)
			=> Extrude(depth, extrudeDirection, addLid, smooth, null);

		/// <summary>
		/// The faces swept from this soup to its far end: the soup moved depth along the direction,
		/// or the other soup (same triangles, other positions) when one is given. Gives one quad
		/// per external edge and, when addLid, the far end; the caller adds this soup itself as the
		/// near end, and all faces are wound to match it. Sides end their smoothing groups unless
		/// smooth.
		/// </summary>
		public Geometry Extrude(double depth, in WideVector3 extrudeDirection, bool addLid, bool smooth, FlatTriangleSoup other)
		{
			var offset = extrudeDirection * depth;
			var far = other != null ? other.vertices : vertices.Select(v => v + offset).ToList();
			var geometry = new Geometry();
			AddSweptSides(geometry, vertices, far, smooth);
			if (addLid)
				geometry.Add(FarEnd(far));
			return geometry;
		}

		/// <summary>
		/// The solid swept by turning this soup through angle (radians) about the axis through
		/// origin, in steps of at most a sixteenth of a half turn, with this soup and the turned
		/// copy as its ends (a whole turn gets none).
		/// </summary>
		public Geometry Revolve(double angle, in WideVector3 origin, in WideVector3 axisDirection)
		{
			var axis = axisDirection.Normalized;
			var centre = origin;
			int steps = Math.Max(1, (int)Math.Ceiling(Math.Abs(angle) / (Math.PI / 16)));
			bool whole = Math.Abs(angle) >= 2 * Math.PI - 1e-9;
			var geometry = new Geometry();
			var from = vertices;
			for (int step = 1; step <= steps; step++)
			{
				double radians = angle * step / steps;
				var to = step == steps && whole ? vertices : vertices.Select(v => v.RotateAround(in centre, in axis, radians)).ToList();
				AddSweptSides(geometry, from, to, true);
				from = to;
			}
			if (!whole)
			{
				var nearEnd = (FlatTriangleSoup)Clone();
				nearEnd.EndsSmoothingGroup = true;
				geometry.Add(nearEnd);
				geometry.Add(FarEnd(from));
			}
			// The cross-section may come wound either way: the whole solid is turned outwards.
			if (geometry.Volume < 0)
				foreach (var face in geometry)
					face.Reverse();
			return geometry;
		}

		/// <summary> one quad per external edge between the same edge at near and far positions </summary>
		void AddSweptSides(Geometry geometry, List<WideVector3> near, List<WideVector3> far, bool smooth)
		{
			for (int i = 0; i < near.Count; i++)
			{
				if (!startsExternalEdge[i])
					continue;
				int j = i + windingOffset[i % 3];
				geometry.Add(new Geometry.LoopyFace(near[i], near[j], far[j], far[i]) { EndsSmoothingGroup = !smooth });
			}
		}

		/// <summary> the far positions wound the other way to this soup, ending a smoothing group </summary>
		FlatTriangleSoup FarEnd(List<WideVector3> far)
		{
			var farEnd = (FlatTriangleSoup)Clone();
			farEnd.vertices = new List<WideVector3>(far);
			farEnd.FlipWinding();
			farEnd.EndsSmoothingGroup = true;
			return farEnd;
		}

		public override void AddOffset(in WideVector3 offset)
		{
			for (int i = 0; i < vertices.Count; i++)
				vertices[i] += offset;
		}

		public override void Scale(in WideVector3 scale)
		{
			for (int i = 0; i < vertices.Count; i++)
				vertices[i] = vertices[i] * scale;
		}

		public override WideVector3 AveragePoint()
		{
			var sum = WideVector3.Zero;
			foreach (var v in vertices)
				sum += v;
			return vertices.Count == 0 ? sum : sum * (1.0 / vertices.Count);
		}

		/// <summary> no triangle with any area </summary>
		public override bool Degenerate
		{
			get
			{
				for (int i = 0; i < vertices.Count; i += 3)
					if (WideTriangle3.UnsignedAreaX2(vertices[i], vertices[i + 1], vertices[i + 2]) > 0)
						return false;
				return true;
			}
		}

		/// <summary> the sum of the triangles' normals in their winding (twice the area long), or its unit vector </summary>
		public override WideVector3 Normal(bool unit = true)
		{
			var sum = WideVector3.Zero;
			for (int i = 0; i < vertices.Count; i += 3)
				sum += WideVector3.Cross(vertices[i + 1] - vertices[i], vertices[i + 2] - vertices[i]);
			return unit ? sum.Normalized : sum;
		}

		/// <summary> drops the triangles without area, with their edge flags and face colours </summary>
		public void RemoveDegeneracy()
		{
			for (int i = vertices.Count - 3; i >= 0; i -= 3)
			{
				if (WideTriangle3.UnsignedAreaX2(vertices[i], vertices[i + 1], vertices[i + 2]) > 0)
					continue;
				vertices.RemoveRange(i, 3);
				startsExternalEdge.RemoveRange(i, 3);
				startsBoundary.RemoveRange(i, 3);
				faceColours?.RemoveAt(i / 3);
			}
		}

		/// <summary> emits each triangle, with its face colour if any </summary>
		public override void Emit(MeshEmitter emitter)
		{
			if (faceColours == null)
				for( int i          = 0;                 i < vertices.Count; i += 3 )
					emitter.AddTriangle(vertices[i], vertices[i + 1], vertices[i + 2], uint.MaxValue);
			else
			{
				int faceColourIdx   = 0;
				for( int i          = 0;                 i < vertices.Count; i += 3 )
				{
					emitter.AddTriangle(vertices[i], vertices[i + 1], vertices[i + 2], faceColours[faceColourIdx++]);
				}
			}

			// Reported after all the triangles, so the group boundary follows this soup's faces.
			if (EndsSmoothingGroup)
				emitter.EndSmoothingGroup();
		}

		/// <summary> appends our vertices and sequential indices for them </summary>
		public override void AddIndicesAndVerticesTo(List<uint> indicesSoFar, List<WideVector3> verticesSoFar)
		{
			// Triangles are not deduplicated, so shared corners become separate vertices; indices
			// are offset by what the lists held before.
			int indexBeforeVerticesAdded        = verticesSoFar.Count;
			int toAdd                           = vertices.Count;
			for (int i                          = 0; i < toAdd; i ++)
				indicesSoFar.Add((uint)(indexBeforeVerticesAdded + i));
			verticesSoFar.AddRange(vertices);
		}

		/// <summary> whether the sphere intersects any of our triangles </summary>
		public override bool IntersectsSphere(in WideSphere sphere)
		{
			for (int i      = 0; i < vertices.Count;        i += 3)
			{
				var p0      = vertices[i];
				var p1      = vertices[i + 1];
				var p2      = vertices[i + 2];

				if (sphere.IntersectsTriangle(p0, p1, p2))
					return true;
			}

			return false;
		}

		/// <summary> the line parameter where the line whose direction is supplied runs through our shape, else null </summary>
		internal override double? IntersectsLine(in WideVector3 start, in WideVector3 direction)
		{
			for (int i                           = 0; i < vertices.Count; i += 3)
			{
				var p0                           = vertices[i];
				var p1                           = vertices[i + 1];
				var p2                           = vertices[i + 2];

				// Returns the hit of the first triangle in list order, which need not be the
				// nearest one along the line.
				if (WideVector3.IntersectTriangle(start, direction, p0, p1, p2, out double t) )
					return t;
			}
			return null;
		}
		/// <summary> square of the longest triangle side </summary>
		internal override double LongestSideSquared()
		{
			// Zero for an empty soup.
			double max = 0;
			for (int endP3 = vertices.Count, i = 0; i < endP3; i += 3)
			{
				var p0      = vertices[i];
				var p1      = vertices[i + 1];
				var p2      = vertices[i + 2];

				var p0to1   = p1.DistanceSquared(p0);
				var p1to2   = p2.DistanceSquared(p1);
				var p2to0   = p0.DistanceSquared(p2);

				if (p0to1 > max)
					max     = p0to1;
				if (p1to2 > max)
					max     = p1to2;

				if (p2to0 > max)
					max     = p2to0;
			}

			return max;
		}

		#endregion
	}
}

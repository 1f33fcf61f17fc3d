/*
 * Picks a measurement feature of the product under the cursor and exposes it as Snapped, together
 * with its product, a representative point in solar coordinates and an optional highlight mesh.
 * Init chooses by dimension: 2 flood-fills the near-coplanar surface around the picked triangle,
 * and 3 takes the whole product mesh. Any other value snaps to the nearest vertex (0) or to the
 * nearest triangle edge. When nothing is snapped, Init calls the finish callback at once and
 * returns false. Otherwise OnUp calls it, unless ClearFinishFn has removed it.
 */
using MiviVan;
using System.Collections.Generic;
using System.Linq;
using static MiviVan.IfcPreAndPostStats;

namespace Apex
{
	public partial class SelectFeatureTool : Tool
	{
		ViewPort3D portal;
		System.Action finishFn;
		int dimension;
		PickInfo initialPick;
		public WideVector3 RepresentativePointSolar { get; set; }
		public IMeasurementTerminal Snapped { get; set; }
		public IfcStub Product { get; set; }
		public ToolMesh SelectionToolMesh { get; set; }

		public void ClearFinishFn()
		{
			finishFn = null;
		}

		public SelectFeatureTool(int dimension, System.Action finishFn = null)
		{
			this.dimension = dimension;
			this.finishFn = finishFn;
		}

		public override bool OnUp()
		{
			if (finishFn != null) finishFn();

			return true;
		}

		public override bool Init(PickInfo pick)
		{
			initialPick = new PickInfo(pick);
			portal = pick.PortalSafe;
			if (portal != null)
			{
				var stub = pick.Node as IfcStub;
				switch (dimension)
				{
					case 2:
						SelectSurface(pick, stub);
						// Product is set even when SelectSurface returns false, but Snapped then
						// stays null, so Init still reports failure.
						Product = stub;
						break;
					case 3:
						if (stub != null)
						{
							Snapped = new WideMesh3(stub);
							var cluster = stub.Cluster;
							var worldPos = pick.WorldPos.Wide;
							// The pick's world position becomes the representative point,
							// converted into the stub cluster's solar coordinates.
							RepresentativePointSolar = cluster.WorldToSolar(in worldPos);
							Product = stub;
						}
						break;
					default:
						(Snapped, Product, RepresentativePointSolar, SelectionToolMesh) = StaticSnapToSomething(portal, pick, dimension);
						break;
				}
			}
			if (Snapped == null && finishFn != null) finishFn();

			return Snapped != null;
		}

		/// <summary>
		/// Snaps the pick to the nearest corner (dimension 0) or edge (otherwise) of the picked
		/// product's world mesh; nothing when no product is under the pick.
		/// </summary>
		static (IMeasurementTerminal, IfcStub, WideVector3, ToolMesh) StaticSnapToSomething(ViewPort3D portal, PickInfo pick, int dimension)
		{
			if (!(pick.Node is IfcStub stub))
				return (null, null, default, null);
			stub.GetSanitizedMesh(portal.Dc, stub.ObjectToWorldTransform.Wide, out var indices, out var verts, new StatsOptions());
			// Fewer than three indices means there is no whole triangle to snap to.
			if (indices.Count < 3)
				return (null, null, default, null);
			var target = pick.WorldPos.Wide;
			IMeasurementTerminal snapped;
			WideVector3 point;
			if (dimension == 0)
			{
				// Picks the nearest vertex by squared distance, which keeps the same order without
				// taking square roots.
				point = verts.OrderBy(v => (v - target).LengthSquared).First();
				snapped = point;
			}
			else
			{
				WideLine3 best = default;
				var bestDistance = double.MaxValue;
				// Each triangle's edges run from corner k to corner (k+1)%3, so indices 4,7,9 give
				// the edges 4-7, 7-9 and 9-4; a shared edge is simply tested twice.
				for (int i = 0; i + 2 < indices.Count; i += 3)
					for (int k = 0; k < 3; k++)
					{
						var edge = new WideLine3(verts[(int)indices[i + k]], verts[(int)indices[i + (k + 1) % 3]]);
						var distance = (target.NearestPointOnLineSegment(edge) - target).LengthSquared;
						if (distance < bestDistance)
						{
							bestDistance = distance;
							best = edge;
						}
					}
				// The snapped point is the pick's projection onto the winning edge, which may fall
				// between its ends.
				point = target.NearestPointOnLineSegment(best);
				snapped = best;
			}
			// No highlight mesh is made on this path.
			return (snapped, stub, stub.Cluster.WorldToSolar(in point), null);
		}

		/// <summary>
		/// The normal of each triangle of the mesh (from the winding), unit length when asked.
		/// </summary>
		static WideVector3[] GetTriNormals(List<uint> indices, List<WideVector3> verts, bool normalize)
		{
			// Integer division drops any trailing indices that do not form a whole triangle.
			var normals = new WideVector3[indices.Count / 3];
			for (int i = 0; i < normals.Length; i++)
			{
				WideVector3 a = verts[(int)indices[3 * i]], b = verts[(int)indices[3 * i + 1]], c = verts[(int)indices[3 * i + 2]];
				// Unnormalized, this cross product's length is twice the triangle's area.
				var normal = (b - a).Cross(c - a);
				normals[i] = normalize ? normal.Normalized : normal;
			}
			return normals;
		}

		private bool SelectSurface(PickInfo pick, IfcStub stub)
		{
			// This assumes that surface means coplanar oriented faces. It could easily be abstracted, eg for cylinders, later

			if (stub == null) return false;
			var dc = portal.Dc;
			stub.GetSanitizedMesh(dc, stub.ObjectToWorldTransform.Wide, out var worldIndices, out var worldVerts, new StatsOptions());
			var triIndex = FindClosestTriangle(worldIndices, worldVerts, pick.WorldPos.Wide, pick.WorldNormal.Wide);
			var triangleMesh = new EdgeMesh(worldIndices, worldVerts.Count, false, false);
			var triNormals = GetTriNormals(worldIndices, worldVerts, true);

			bool drd(int iFaceFrom, int iFaceTo, int vFrom, int vTo)
			{
				// Neighbours join a region when the dot product of their unit normals is at least
				// 0.999, about 2.6 degrees apart; coplanar faces pointing opposite ways fail this,
				// so orientation matters.
				return triNormals[iFaceFrom].Dot(triNormals[iFaceTo]) >= 0.999;
			}

			List<List<int>> floodRegions = triangleMesh.FloodColourFaces(worldIndices, drd, false);

			// The paint step gives each face its region's colour; subtracting one turns the picked
			// triangle's colour into an index into floodRegions.
			int requiredSurface = PaintFacesWithRegionColours(worldIndices.Count / 3, floodRegions)[triIndex] - 1;

			var surfaceIndices = SurfaceToIndices(floodRegions[requiredSurface], worldIndices);
			if (surfaceIndices.Count == 0) return false;

			var worldTriInds = WideTriangle3.DeindexTriangle(worldIndices, worldVerts, triIndex);
			// The representative point is the nearest point to the pick on the picked triangle
			// itself.
			var representativePointWorld = pick.WorldPos.Wide.NearestPointOnTriangle(new ArrayGroup<WideVector3>(worldTriInds));

			RepresentativePointSolar = stub.Cluster.WorldToSolar(in representativePointWorld);

			CompactIdenticalVertices(surfaceIndices, worldVerts, true, null);
			// Vertices are narrowed for the mesh builder; the mesh stays in world space, which
			// matches ToolMesh's default identity transform.
			var mw = MeshEmitter.BuildMeshPossiblySmoothing(stub.ProductsRoot.Meshes, portal.PlanView,
				worldVerts.Select(fv => fv.Narrow).ToArray(),
				surfaceIndices.ToArray(), null
				, "surface", false);

			SelectionToolMesh = new ToolMesh(mw, null);

			var worldMeshAsUnindexedVerts = WorldMeshAsUnindexedSolarTriangles(stub.Cluster, worldVerts, surfaceIndices);
			// The face given as Snapped is in solar coordinates, with one three-vertex group per
			// surface triangle.
			Snapped = new WideFace3(stub, worldMeshAsUnindexedVerts);
			return true;
		}

		private List<IGroup<WideVector3>> WorldMeshAsUnindexedSolarTriangles(Plan.ProjectCluster cluster, List<WideVector3> worldVerts, List<uint> surfaceIndices)
		{
			var nTri = surfaceIndices.Count / 3;
			var worldMeshAsUnindexedVerts = new List<IGroup<WideVector3>>(surfaceIndices.Count);
			for (int i = 0; i < nTri; ++i)
			{
				// Triangle i is deindexed from surfaceIndices, and then each corner is taken into
				// solar space.
				var worldTriInds = WideTriangle3.DeindexTriangle(surfaceIndices, worldVerts, i);
				var solarV = new[]
				{
					cluster.WorldToSolar(in worldTriInds[0]), cluster.WorldToSolar(in worldTriInds[1]), cluster.WorldToSolar(in worldTriInds[2])
				};
				worldMeshAsUnindexedVerts.Add(new ArrayGroup<WideVector3>(solarV));
			}

			return worldMeshAsUnindexedVerts;
		}

		private static int FindClosestTriangle(List<uint> inds, List<WideVector3> worldVerts, WideVector3 worldPos, WideVector3 worldNormal)
		{
			// An empty index list returns triangle 0, and ties keep the earlier triangle.
			int iClosest = 0;
			double best = double.MaxValue;
			for (int i = 0; i < inds.Count; i += 3)
			{
				ArrayGroup<WideVector3> worldTriInds = new ArrayGroup<WideVector3>(new[] { worldVerts[(int)inds[i]], worldVerts[(int)inds[i + 1]], worldVerts[(int)inds[i + 2]] });
				var deindN = worldPos.NearestPointOnTriangle(worldTriInds);
				double d = deindN.DistanceSquared(worldPos);
				if (d < best)
				{
					iClosest = i;
					best = d;
				}
			}

			// i steps by 3, so dividing gives the triangle number: i=6 is triangle 2.
			return iClosest / 3;
		}
	}
}

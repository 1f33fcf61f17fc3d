using System;
using System.Collections.Generic;
using System.Linq;
using MiviVan;
using MIConvexHull;

namespace Apex
{
	public partial class Hull
	{		
		/// <summary>
		/// Get all the points in a mesh
		/// </summary>
		public static Vector3[] GetAllMeshPoints(IntPtr mesh, IDC dc)
		{
			int faceCount, vertCount, maxPolySize;
			dc.GetMeshStats(mesh, out faceCount, out vertCount, out maxPolySize, Plan.View.LodMode.Max);

			uint[] faceInds = null;
			var meshPoints = new Vector3[vertCount];
			dc.GetMeshData(mesh, faceInds, meshPoints, null, null);
			return meshPoints;
		}

		public static IEnumerable<Vector3> GetConvexHullPoints(Vector3[] vertices)
		{
			var ch = ConvexHull.Create<Vector3, ConvexHullFaceV3>(vertices);
			return ch.Points;
		}

		public static IEnumerable<Vector3> GetConvexHullPoints(IntPtr mesh, IDC dc)
		{
			var meshPoints = GetAllMeshPoints(mesh, dc);

			var points = GetConvexHullPoints(meshPoints).ToArray();
			return points;
		}

		public static Geometry HullGeometry(IDC dc, IfcStub stub, Matrix44? transform = null)
		{
			stub.GetMeshData(out var faceIndices, out var vertices);

			return HullGeometry(dc, vertices, transform);
		}

		public static IEnumerable<Plane> GetHullPlanes(List<WideVector3> verts)
		{
			ConvexHull<WideVector3, ConvexHullFaceWV3> h = ConvexHull.Create<WideVector3, ConvexHullFaceWV3>(verts);

			HashSet<WideVector3> uniqueNormals = new HashSet<WideVector3>();

			foreach (var f in h.Faces)
			{
				var n = f.Normal;
				// The hull face normal is negated before building the plane, so each plane faces
				// the opposite way to the face normal the hull reports.
				var normal = new WideVector3(-n[0], -n[1], -n[2]);

				// Faces sharing an identical normal, such as coplanar triangles of one hull side,
				// yield a single plane; only the first face's first vertex is used as its point.
				if (uniqueNormals.Add(normal))
				{
					// Only if we didnt have the normal, use it
					var plane = new Plane(normal, f.Vertices[0], false);

					yield return plane;
				}
			}
		}

		public static Geometry HullGeometry(IDC dc, Vector3[] stubVerts, Matrix44? transform = null)
		{
			// Generate clipping planes from all points
			var worldVerts = stubVerts;
			if (transform != null)
			{
				for (var i = 0; i < worldVerts.Length; ++i)
				{
					worldVerts[i] = transform.Value.TransformCoord(worldVerts[i]);
				}
			}
			// The transform is applied in place, so the caller's stubVerts array comes back
			// holding world coordinates once a transform is given.
			var h = ConvexHull.Create<Vector3, ConvexHullFaceV3>(worldVerts.ToList());
			var geo = new Geometry();
			foreach (var f in h.Faces)
			{
				geo.Add(f.ToLoopyFace());
			}
			return geo;
		}

		public static Geometry HullGeometry(Geometry geom)
		{
			var g = new Geometry();
			var me = new MeshEmitter(false);
			geom.Emit(me);
			var h = ConvexHull.Create<WideVector3, ConvexHullFaceWV3>(me.Vertices);
			foreach (var f in h.Faces)
			{
				g.Add(f.ToLoopyFace());
			}
			return g;
		}

		public class ConvexHullFaceWV3 : ConvexFace<WideVector3, ConvexHullFaceWV3>
		{
			public Geometry.LoopyFace ToLoopyFace()
			{
				int vc = Vertices.Count();
				// The capacity is one more than the vertex count, although only vc vertices are
				// added here. The hull's faces run counter-clockwise seen from outside and loops the
				// other way (their normals point inwards), so the vertices are taken in reverse.
				var lf = new Geometry.LoopyFace(vc + 1);
				for (int i = 0; i < vc; ++i)
				{
					lf.undupedVertices.Add(new Geometry.Vertex(Vertices[vc - 1 - i]));
				}
				return lf;
			}
		}

		public class ConvexHullFaceV3 : ConvexFace<Vector3, ConvexHullFaceV3>
		{
			public Geometry.LoopyFace ToLoopyFace()
			{
				int vc = Vertices.Count();
				var lf = new Geometry.LoopyFace(vc + 1);
				for (int i = 0; i < vc; ++i)
				{
					lf.undupedVertices.Add(new Geometry.Vertex(Vertices[vc - 1 - i].Wide));
				}
				return lf;
			}
		}

		public class ConvexHullFaceWV2 : ConvexFace<WideVector2, ConvexHullFaceWV2>
		{
		}

		public class ConvexHullFaceV2 : ConvexFace<Vector2, ConvexHullFaceV2>
		{
		}

		public static IEnumerable<WideVector2> Get2DConvexHullPoints(List<WideVector2> points)
		{
			// An empty list returns an empty array instead of being passed to the hull builder.
			if (points.Count == 0)
			{
				return new WideVector2[0];
			}
			var ch = ConvexHull.Create<WideVector2, ConvexHullFaceWV2>(points);
			return ch.Points;
		}

		public static ConvexHull<WideVector3, ConvexHullFaceWV3> GetConvexHullStats(List<WideVector3> allVerts, out double area, out double volume)
		{
			area = volume = 0;
			// An empty input returns null with zero area and volume, so callers must check for
			// null before using the hull.
			if (allVerts.Count() == 0)
			{
				return null;
			}

			var ch = ConvexHull.Create<WideVector3, ConvexHullFaceWV3>(allVerts);

			// Sum area of triangulated hull.
			foreach (ConvexHullFaceWV3 f in ch.Faces)
			{
				var verts = f.Vertices;
				int vc = verts.Length;
				if (vc != 0)
				{
					ref WideVector3 o = ref verts[0];
					// Fan triangulation from the first vertex: a face with vc vertices gives vc -
					// 2 triangles, so a triangle adds one term and a quad adds two.
					for (int i = 1; i < vc - 1; ++i)
					{
						ref WideVector3 b = ref verts[i];
						ref WideVector3 c = ref verts[i + 1];
						area += WideTriangle3.UnsignedAreaX2(o, b, c);
						volume += WideVector3.SignedVolumeOfTetrahedronX6(o, b, c);
					}
				}
			}
			// The accumulated sums are twice the area and six times the volume, so they are halved
			// and divided by six here. Volume is a signed sum, so its sign follows the face
			// winding.
			area /= 2;
			volume /= 6;
			return ch;
		}

		public static IEnumerable<Vector3> GetConvexHullPointsRounded(IntPtr mesh, IDC dc, double granuleSize, in Matrix44 o2w)
		{
			var w2o = o2w.Inverted;

			Vector3[] meshPoints = GetAllMeshPoints(mesh, dc);

			// Modify all points to be rounded in the requested granularity (used by clipping so that planes and walls can converge better).
			// First to absolute coords
			for (var i = 0; i < meshPoints.Length; ++i)
			{
				// Rounding happens in world space so that points from different objects snap to
				// one shared grid, then each point is mapped back to object space with the inverse
				// matrix.
				var site = Matrix.TransformCoord(meshPoints[i], (Matrix)o2w);
				// Round
				site = site.Rounded(granuleSize);
				// Back to local
				meshPoints[i] = Matrix.TransformCoord(site, (Matrix)w2o);
			}

			var points = GetConvexHullPoints(meshPoints);

			return points;
		}

		static Geometry.LoopyFace CreatePlanePoly(in Plane plane, in WideRange3 cuboid)
		{
			// Sphere volume based on Cuboid, very generous to remove chance of curvature
			var sphere = new WideSphere()
			{
				Centre = cuboid.Mid,
				Radius = cuboid.Size.Length,
			};
			// The sphere radius is the full diagonal length of the cuboid, twice what is needed to
			// enclose it. A null result means the plane misses the sphere, and the caller then
			// skips that plane.
			var pc = WideCircle3.GetIntersection(sphere, plane);
			if (pc == null)
			{
				return null;
			}
			var poly = pc.Value.GetExamplePolygon(4);

			return poly;
		}

		/// <summary>
		/// Adds to the planes (each keeping its positive side) the six faces of the box round the
		/// bounds, grown by ClosePlanesExtraRadius, so that together they enclose a finite region.
		/// </summary>
		static List<Plane> ClosePlanes(List<Plane> planes, List<WideSphere> bounds, out WideRange3 searchBounds)
		{
			searchBounds = WideRange3.Empty;
			foreach (var sphere in bounds)
			{
				var r = new WideVector3(sphere.Radius, sphere.Radius, sphere.Radius);
				searchBounds.Include(sphere.Centre - r);
				searchBounds.Include(sphere.Centre + r);
			}
			var closed = new List<Plane>(planes);
			if (searchBounds.IsEmpty) return closed;
			var extra = new WideVector3(ClosePlanesExtraRadius, ClosePlanesExtraRadius, ClosePlanesExtraRadius);
			WideVector3 min = searchBounds.Min - extra, max = searchBounds.Max + extra;
			searchBounds.Include(min);
			searchBounds.Include(max);
			for (int axis = 0; axis < 3; axis++)
			{
				var n = new WideVector3(axis == 0 ? 1 : 0, axis == 1 ? 1 : 0, axis == 2 ? 1 : 0);
				closed.Add(new Plane(n, min, false));
				closed.Add(new Plane(-n, max, false));
			}
			return closed;
		}

		static double ClosePlanesExtraRadius = 10;

		internal class PlaneEdge
		{
			public PlaneDefOnly Plane;
			public Plan.View PlanView => Plane.PlanView;

			public WideLine3 WorldEdge
			{
				get => PlanView.SolarToWorld(SolarEdge);
				set => SolarEdge = PlanView.WorldToSolar(value);
			}

			public WideLine3 SolarEdge { get; set; }

			public override string ToString() => $"PE {WorldEdge}";
		}

		internal static List<PlaneEdge> GenerateHullEdgesForClipPlanes(List<PlaneDefOnly> possiblyOpenPlanes, List<WideSphere> boundsSolar, Plan.View planView, out UserClipPlane[] usedPlanes)
		{
			var closedPlanes = ClosePlanes(possiblyOpenPlanes.Select(def => def.SolarPlane).ToList(), boundsSolar, out WideRange3 searchBounds);
			List<PlaneEdge> pointsForEdges = new List<PlaneEdge>();
			var closedList = new List<UserClipPlane>(possiblyOpenPlanes.Count);
			BSPUnits units = new BSPUnits(1);
			int planeIndex = 0;
			foreach (var planeDef in possiblyOpenPlanes)
			{
				// Generate bounded poly from plane
				var solarPlane = planeDef.SolarPlane;
				var poly = CreatePlanePoly(solarPlane, searchBounds);
				if (poly != null)
				{
					// Intersect with other planes
					foreach (var closedPlane in closedPlanes)
					{
						solarPlane = planeDef.SolarPlane;
						// A plane is not clipped against itself; only planes equal to its own
						// solar plane are skipped.
						if (solarPlane.Equals(closedPlane))
						{
							// skip
							continue;
						}
						List<FlatGeometry> rejects = new List<FlatGeometry>();
						// Clipping uses the flipped plane, and the piece kept is the first reject.
						// If nothing is rejected, the polygon lies wholly outside and the plane is
						// dropped.
						poly.GenerateSplitsAcrossPlane(closedPlane.Flipped, null, rejects, SplitFlags.None, units, null, planView.DDC.dc);
						if (rejects == null || rejects.Count == 0 || !(rejects[0] is Geometry.LoopyFace f))
						{
							// All clipped, throw away
							poly = null;
							break;
						}
						else
						{
							poly = f;
						}
					}
					// Valid poly
					if (poly != null)
					{
						// Add result plane (even if we reduce it to a point)
						planeDef.PlanView = planView;
						// Index is the plane's position in the input list, counting dropped
						// planes, so used planes keep their original indices even when there are
						// gaps.
						closedList.Add(new UserClipPlane { SolarPlane = planeDef.SolarPlane, Index = planeIndex, ID = planeDef.ID });
						pointsForEdges.AddRange(poly.Edges().Select(solarEdge => new PlaneEdge { Plane = planeDef, SolarEdge = solarEdge }));
					}
				}

				// This increment runs for every input plane, including those with no polygon,
				// which keeps the indices aligned with possiblyOpenPlanes.
				++planeIndex;
			}
			usedPlanes = closedList.ToArray();
			return pointsForEdges;
		}
	}
}

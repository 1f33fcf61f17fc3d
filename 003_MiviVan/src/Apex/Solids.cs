/*
 * Builds triangle geometry for simple solids: regular polyhedra as face lists, a sphere made by
 * splitting an icosahedron, and cone, cylinder, tetrahedron, sphere and revolved meshes handed to
 * the display device. A face list is a List<WideVector3[]> with one array of corners per face; the
 * radius-based generators put their corners on a sphere with Rescale, and TessAndInflate splits
 * triangles and pushes the new points onto that same sphere. GetSphereIndicesAndVertices and
 * BuildSphere both start from IcosahedronFaces and pass it through TessAndInflate, once for the
 * mesh and twice for the Geometry. The mesh builders that take a Plan.View set its TextureContext
 * to null before building.
 */
using Apex;
using MiviVan;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Apex
{
    public partial class Solids
    {
        /// <summary>
        /// Turns a face list into an index buffer plus a vertex list by fanning each face from its
        /// first corner; faces may have three or more corners.
        /// </summary>
        public static void UnindexedFaceListsToIndexedVertices(List<WideVector3[]> faceLists, out List<uint> inds, out List<WideVector3> verts)
        {
            verts = new List<WideVector3>();
            inds = new List<uint>(verts.Count);

            foreach (var face in faceLists)
            {
                // i0 is where this face's corners start in verts; corners are appended per face
                // and never shared between faces, so the six quads of CubeFaces give 24 vertices.
                var i0 = (uint)verts.Count;

                verts.AddRange(face);

                // A face with n corners yields n - 2 triangles; for a quad starting at i0 = 8 the
                // loop adds (8, 9, 10) and (8, 10, 11), keeping the face's winding.
                for (int i = 2; i < face.Length; i++)
                {
                    inds.Add(i0);
                    inds.Add((uint)(i0 + i - 1));
                    inds.Add((uint)(i0 + i));
                }
            }
        }

        public static List<WideVector3[]> IcosahedronFaces(double radius)
        {
            var phi = (1 + (Math.Sqrt(5))) / 2;

            // Twelve corners built from the cyclic orders of (0, ±1, ±phi) with phi ≈ 1.618;
            // before Rescale each lies about 1.902 from the origin.
            var vs = new []
            {
                new WideVector3(+1, +phi, 0 ),
                new WideVector3(-1, +phi, 0 ),
                new WideVector3(+1, -phi, 0 ),
                new WideVector3(-1, -phi, 0 ),
                new WideVector3(0 , -1, +phi),
                new WideVector3(0 , +1, +phi),
                new WideVector3(0 , -1, -phi),
                new WideVector3(0 , +1, -phi),
                new WideVector3(-phi, 0 , -1 ),
                new WideVector3(-phi, 0 , +1 ),
                new WideVector3(+phi, 0 , -1 ),
                new WideVector3(+phi, 0 , +1 )
            };

            Rescale(vs, radius);

            // Twenty triangles, each listing three of the rescaled corners.
            var f = new List<WideVector3[]>
            {
                new[] { vs[ 0], vs[11], vs[ 5] },
                new[] { vs[ 0], vs[ 5], vs[ 1] },
                new[] { vs[ 0], vs[ 1], vs[ 7] },
                new[] { vs[ 0], vs[ 7], vs[10] },
                new[] { vs[ 0], vs[10], vs[11] },
                new[] { vs[ 1], vs[ 5], vs[ 9] },
                new[] { vs[ 5], vs[11], vs[ 4] },
                new[] { vs[11], vs[10], vs[ 2] },
                new[] { vs[10], vs[ 7], vs[ 6] },
                new[] { vs[ 7], vs[ 1], vs[ 8] },
                new[] { vs[ 3], vs[ 9], vs[ 4] },
                new[] { vs[ 3], vs[ 4], vs[ 2] },
                new[] { vs[ 3], vs[ 2], vs[ 6] },
                new[] { vs[ 3], vs[ 6], vs[ 8] },
                new[] { vs[ 3], vs[ 8], vs[ 9] },
                new[] { vs[ 4], vs[ 9], vs[ 5] },
                new[] { vs[ 2], vs[ 4], vs[11] },
                new[] { vs[ 6], vs[ 2], vs[10] },
                new[] { vs[ 8], vs[ 6], vs[ 7] },
                new[] { vs[ 9], vs[ 8], vs[ 1] }
            };

            return f;
        }

        /// <summary>
        /// Corners sit at ±scale on every axis, so the edge is 2 * scale and each corner is scale *
        /// √3 from the origin; unlike the radius-based generators, nothing is rescaled.
        /// </summary>
        public static List<WideVector3[]> CubeFaces(double scale = 1)
        {
            double x = scale;
            // p is the (+x, +y, +z) corner, placed in the three faces that meet there.
            WideVector3 p = new WideVector3(x, x, x);
            
            List<WideVector3[]> faces = new List<WideVector3[]>();
            faces.Add(new WideVector3[] { new WideVector3(-x, -x, -x), new WideVector3(-x, -x,  x), new WideVector3( x, -x,  x), new WideVector3( x, -x, -x) });
            faces.Add(new WideVector3[] { new WideVector3(-x,  x, -x), new WideVector3(-x, -x, -x), new WideVector3( x, -x, -x), new WideVector3( x,  x, -x) });
            faces.Add(new WideVector3[] { new WideVector3(-x,  x, -x), new WideVector3(-x,  x,  x), new WideVector3(-x, -x,  x), new WideVector3(-x, -x, -x) });
            faces.Add(new WideVector3[] { new WideVector3( x,  x, -x), new WideVector3( x, -x, -x), new WideVector3( x, -x,  x), p });
            faces.Add(new WideVector3[] { new WideVector3(-x,  x,  x), new WideVector3(-x,  x, -x), new WideVector3( x,  x, -x), p });
            faces.Add(new WideVector3[] { new WideVector3(-x, -x,  x), new WideVector3(-x,  x,  x), p, new WideVector3( x, -x,  x) });

            return faces;
        }
        /// <summary>
        /// Twelve pentagons built straight from scaled coordinates; with these constants every
        /// corner is about 1.0705 * scale from the origin, e.g. 3 * 0.618² and 0.382² + 1 both come
        /// to about 1.146 before the square root.
        /// </summary>
        public static List<WideVector3[]> DodecahedronFaces(double scale = 1)
        {
            double phi = 0.6180339882723972;
            double b = 0.38196601;
            double c = 1;

            phi *= scale;
            b *= scale;
            c *= scale;

            List<WideVector3[]> faces = new List<WideVector3[]>();

            faces.Add(new WideVector3[] { new WideVector3(+b, 0, +c),
                                          new WideVector3(-b, 0, +c),
                                          new WideVector3(-phi, +phi, +phi),
                                          new WideVector3(0, +c, +b),
                                          new WideVector3(+phi, +phi, +phi) });

            faces.Add(new WideVector3[] { new WideVector3(-b, 0, +c),
                                          new WideVector3(+b, 0, +c),
                                          new WideVector3(+phi, -phi, +phi),
                                          new WideVector3(0, -c, +b),
                                          new WideVector3(-phi, -phi, +phi) });

            faces.Add(new WideVector3[] { new WideVector3(+b, 0, -c),
                                          new WideVector3(-b, 0, -c),
                                          new WideVector3(-phi, -phi, -phi),
                                          new WideVector3(0, -c, -b),
                                          new WideVector3(+phi, -phi, -phi) });

            faces.Add(new WideVector3[] { new WideVector3(-b, 0, -c),
                                          new WideVector3(+b, 0, -c),
                                          new WideVector3(+phi, +phi, -phi),
                                          new WideVector3(0, +c, -b),
                                          new WideVector3(-phi, +phi, -phi) });

            // These four faces are written in one order and reversed before storing, so their
            // stored winding is the opposite of the order shown.
            faces.Add(new[] { new WideVector3(0, +c, -b),
                              new WideVector3(0, +c, +b),
                              new WideVector3(+phi, +phi, +phi),
                              new WideVector3(+c, +b, 0),
                              new WideVector3(+phi, +phi, -phi)}.Reverse().ToArray());

            faces.Add(new[] { new WideVector3(0, +c, +b),
                              new WideVector3(0, +c, -b),
                              new WideVector3(-phi, +phi, -phi),
                              new WideVector3(-c, +b, 0),
                              new WideVector3(-phi, +phi, +phi) }.Reverse().ToArray());

            faces.Add(new[] { new WideVector3(0, -c, -b),
                              new WideVector3(0, -c, +b),
                              new WideVector3(-phi, -phi, +phi),
                              new WideVector3(-c, -b, 0),
                              new WideVector3(-phi, -phi, -phi) }.Reverse().ToArray());

            faces.Add(new[] { new WideVector3(0, -c, +b),
                              new WideVector3(0, -c, -b),
                              new WideVector3(+phi, -phi, -phi),
                              new WideVector3(+c, -b, 0),
                              new WideVector3(+phi, -phi, +phi) }.Reverse().ToArray());

            faces.Add(new WideVector3[] { new WideVector3(+c, +b, 0),
                                          new WideVector3(+c, -b, 0),
                                          new WideVector3(+phi, -phi, +phi),
                                          new WideVector3(+b, 0, +c),
                                          new WideVector3(+phi, +phi, +phi) });

            faces.Add(new WideVector3[] { new WideVector3(+c, -b, 0),
                                          new WideVector3(+c, +b, 0),
                                          new WideVector3(+phi, +phi, -phi),
                                          new WideVector3(+b, 0, -c),
                                          new WideVector3(+phi, -phi, -phi) });

            faces.Add(new WideVector3[] { new WideVector3(-c, +b, 0),
                                          new WideVector3(-c, -b, 0),
                                          new WideVector3(-phi, -phi, -phi),
                                          new WideVector3(-b, 0, -c),
                                          new WideVector3(-phi, +phi, -phi) });

            faces.Add(new WideVector3[] { new WideVector3(-c, -b, 0),
                                          new WideVector3(-c, +b, 0),
                                          new WideVector3(-phi, +phi, +phi),
                                          new WideVector3(-b, 0, +c),
                                          new WideVector3(-phi, -phi, +phi) });

            return faces;
        }
        public static List<WideVector3[]> TetrahedronFaces(double radius = 1)
        {
            // a is the height of a regular tetrahedron with edge 1, and offset (about 0.204) is a
            // quarter of that height, which lowers the shape so its centroid sits at the origin.
            double a = Math.Sqrt(2 / 3.0);
            double b = Math.Sqrt(6);
            double c = Math.Sqrt(3);
            double offset = 0.5 / b;

            // The base triangle lies in the plane z = -offset with edge 1, e.g. the first two base
            // corners differ only by 1 in y; the apex is a above it.
            var vs = new WideVector3[]
            {
                new WideVector3(0,         0,         a - offset),
                new WideVector3(-(0.5 / c), -0.5, -offset),
                new WideVector3(-(0.5 / c),  0.5, -offset),
                new WideVector3( (1   / c),  0,   -offset),
            };

            // Only the corner directions survive this call; each corner ends up exactly radius
            // from the origin.
            Rescale(vs, radius);

            var faces = new List<WideVector3[]>
			{
				new[] {vs[0], vs[3], vs[1]},
				new[] {vs[0], vs[1], vs[2]},
				new[] {vs[0], vs[2], vs[3]},
				new[] {vs[3], vs[2], vs[1]},
			};

            return faces;
        }

        /// <summary>
        /// Moves every corner out (or in) to the given distance from the origin.
        /// </summary>
        static void Rescale(WideVector3[] vs, double radius)
        {
            // Each corner is normalized then scaled, so its direction is kept and any starting
            // length is discarded.
            for (int i = 0; i < vs.Length; i++)
                vs[i] = vs[i].Normalized * radius;
        }

        /// <summary>
        /// Splits each triangle into four at its edge midpoints, keeping the winding, and pushes
        /// the midpoints out onto the sphere of the given radius.
        /// </summary>
        static List<WideVector3[]> TessAndInflate(List<WideVector3[]> faces, double radius)
        {
            // Every input triangle becomes exactly four, so the capacity is known up front.
            var result = new List<WideVector3[]>(faces.Count * 4);
            foreach (var f in faces)
            {
                // Only the new midpoints are projected; the original corners are copied as given,
                // so they must already lie on the sphere, as they do for IcosahedronFaces output.
                WideVector3 ab = f[0].Lerp(f[1]).Normalized * radius;
                WideVector3 bc = f[1].Lerp(f[2]).Normalized * radius;
                WideVector3 ca = f[2].Lerp(f[0]).Normalized * radius;
                result.Add(new[] { f[0], ab, ca });
                result.Add(new[] { ab, f[1], bc });
                result.Add(new[] { ca, bc, f[2] });
                result.Add(new[] { ab, bc, ca });
            }
            return result;
        }

        public static List<WideVector3[]> OctahedronFaces(double radius = 1)
        {
            // The length r is discarded by Rescale below, so only the six axis directions matter.
            double r = Math.Sqrt(2) * 0.5;

            WideVector3[] vs = new WideVector3[]
            {
				new WideVector3( r, 0, 0),
				new WideVector3( 0, r, 0),
				new WideVector3( 0, 0, -r),
				new WideVector3( 0, -r, 0),
				new WideVector3( 0, 0, r),
				new WideVector3(-r, 0, 0),
            };

            Rescale(vs, radius);

			var faces = new List<WideVector3[]>();

			// The +x corner vs[0] is the tip of the first four faces and the -x corner vs[5] of
			// the last four, each set circling the four corners in the y-z plane.
			faces.Add(new WideVector3[] { vs[0], vs[1], vs[2] });

			faces.Add(new WideVector3[] { vs[0], vs[2], vs[3] });
			faces.Add(new WideVector3[] { vs[0], vs[3], vs[4] });
			faces.Add(new WideVector3[] { vs[0], vs[4], vs[1] });
			faces.Add(new WideVector3[] { vs[5], vs[2], vs[1] });
			faces.Add(new WideVector3[] { vs[5], vs[3], vs[2] });
			faces.Add(new WideVector3[] { vs[5], vs[4], vs[3] });
			faces.Add(new WideVector3[] { vs[5], vs[1], vs[4] });

			return faces;
        }

        public static MeshWrapper BuildTetraMesh(DDC ddc)
        {
            var mesh = ddc.Meshes.NewMesh("tetra");
            // With y = -1/3, the base corners need a horizontal distance of about 0.943 to be one
            // unit from the origin: 0.889 + 0.111 = 1; the apex (0, 1, 0) is also unit distance.
            float r3 = (float)(2 * Math.Sqrt(2) / 3);

			// Four triangles as twelve indices into the four corners, one per face.
			DirectX.Build3DMesh(ddc.dc,
				mesh,
				new Vector3[] {
					new Vector3(0, 1, 0),
					new Vector3(r3, -1 / 3f, 0),
					new Vector3(-r3 / 2, -1/3f, (float)Math.Sqrt(2 / 3.0)),
					new Vector3(-r3 / 2, -1/3f, -(float)Math.Sqrt(2 / 3.0))
				},
				new uint[] { 0, 2, 1, 1, 2, 3, 2, 0, 3, 3, 0, 1 },
				null,
				false
				);

			return mesh;
        }

        public static MeshWrapper BuildRevolvedThingy(MeshCollection collection, IDC dc, Plan.View planView)
        {
            // A single triangle is the input, which the next call sweeps through a quarter turn (π
            // / 2) to make the solid.
            FlatTriangleSoup input = new FlatTriangleSoup(false, 9);

            input.AddVertex(new WideVector3(0, 0, 0));
            input.AddVertex(new WideVector3(10, 2, 0));
            input.AddVertex(new WideVector3(0, 20, 11));

			Geometry result;
			result = input.Revolve(Math.PI / 2, new WideVector3(0, 50, 0), new WideVector3(1, 1, 0));

			// The texture context is cleared and applied before emitting, so the mesh is built
			// with no texture active.
			planView.TexAndColourManager.TextureContext = null;
			planView.TexAndColourManager.ApplyTextureContext();

			return MeshEmitter.BuildMeshPossiblySmooth(collection,
													   result,
													   planView,
													   "revolved thingy",
													   false,
													   false);
		}

		public static MeshWrapper BuildConeMesh(MeshCollection meshCollection, DDC ddc, Plan.View planView)
		{
			MeshWrapper mesh = meshCollection.NewMesh("cone");

			// 33 vertices: the base ring at 0..15, a second copy of the ring at 16..31, and the
			// apex at 32.
			Vector3[] vertices = new Vector3[16 * 2 + 1];
			// 48 indices for the 16 sloped triangles followed by 42 for the 14 triangles that fill
			// the base.
			uint[] triangles = new uint[16 * 3 + 14 * 3];

			Vector3 apex = new Vector3(0, 1, 0);
			uint apexIndex = 16 * 2;
			vertices[apexIndex] = apex;

			// Write cursor for the sloped triangles, filling indices 0..47.
			uint IndexOfFlatTriangleAtOrigin = 0;
			// Write cursor for the base triangles, starting at 48 where the sloped ones end.
			uint IndexOfSideQuad = 48;

			for (uint j = 0; j < 16; j++)
			{
				// Sixteen evenly spaced angles, 22.5° apart, on a ring of radius 0.5 in the y = 0
				// plane.
				float angleRadians = (float)(Math.PI * 2) * j / 16;
				vertices[j] = new Vector3(
					(float)Math.Cos(angleRadians) * 0.5f,
					0,
					(float)Math.Sin(angleRadians) * 0.5f);

				// The base uses this separate copy of the ring, so the base triangles share no
				// vertices with the sloped ones.
				vertices[j + 16] = vertices[j];

				// Each sloped triangle joins the apex to two neighbouring ring points; the modulo
				// closes the ring, so j = 15 gives (32, 15, 0).
				triangles[IndexOfFlatTriangleAtOrigin++] = apexIndex;
				triangles[IndexOfFlatTriangleAtOrigin++] = (uint)j;
				triangles[IndexOfFlatTriangleAtOrigin++] = (uint)((j + 1) % 16);

				// Fans the base from copy vertex 16; j runs 2..15, giving 14 triangles from (16,
				// 18, 17) to (16, 31, 30), reversed in order relative to the sloped triangles.
				if (j > 1)
				{
					triangles[IndexOfSideQuad++] = 16;
					triangles[IndexOfSideQuad++] = (uint)(16 + j);
					triangles[IndexOfSideQuad++] = (uint)(16 + j - 1);
				}
			}

			planView.TexAndColourManager.TextureContext = null;
			planView.TexAndColourManager.ApplyTextureContext();

			DirectX.Build3DMesh(ddc.dc,
								mesh,
								vertices,
								triangles,
								null,
								smooth: true);

			return mesh;
		}

		public static MeshWrapper BuildSphereMesh(MeshCollection meshCollection, DDC ddc, Plan.View planView)
		{
			MeshWrapper mesh = meshCollection.NewMesh("sphere");

			// A unit-radius sphere from one split of the icosahedron: 80 triangles and 240
			// vertices before compaction.
			GetSphereIndicesAndVertices(1, out var indices, out var vertices);

			planView.TexAndColourManager.TextureContext = null;
			planView.TexAndColourManager.ApplyTextureContext();

			// Vertices are narrowed to Vector3 here because the mesh builder takes Vector3 arrays.
			DirectX.Build3DMesh(ddc.dc,
								mesh,
								vertices.Select(v => v.Narrow).ToArray(),
								indices.ToArray(),
								null,
								smooth: true);

			return mesh;
		}

		public static void GetSphereIndicesAndVertices(double radius, out List<uint> indices, out List<WideVector3> vertices)
        {
            indices = new List<uint>();
            vertices = new List<WideVector3>();

            // Running vertex number, so each triangle indexes the three vertices appended for it.
            uint i = 0;

            foreach (var f in TessAndInflate(IcosahedronFaces(radius), radius))
            {
                indices.Add(i++);
                indices.Add(i++);
                indices.Add(i++);

                vertices.Add(f[0]);
                vertices.Add(f[1]);
                vertices.Add(f[2]);
            }

            // Until this call, neighbouring triangles each hold their own copies of shared
            // positions, one per triangle corner.
            IfcPreAndPostStats.CompactIdenticalVertices(indices, vertices, true, null);
        }

		public static MeshWrapper BuildCylinderMesh(MeshCollection meshCollection, DDC ddc, Plan.View planView, bool coverEnds)
		{
			// Sixteen points on a circle of radius 0.5 in the XY plane, forming the cylinder's
			// cross-section.
			WideVector2[] input = new WideVector2[16];

			for (uint i = 0; i < 16; i++)
			{
				var angle = (Math.PI * 2) * (i / 16d);
				input[i] = new WideVector2(Math.Cos(angle) * 0.5, Math.Sin(angle) * 0.5);
			}

			var output = new FlatTriangleSoup(false, 9);
			// The circle is tessellated into flat triangles in output, which serves as the
			// cross-section for the extrusion.
			ddc.dc.StartTess((uint)input.Length, 0, false);
			ddc.dc.AddTessContour2(input, (uint)input.Length);
			ddc.dc.EndTess(output);
			output.EndSmoothingGroup();

			Geometry geo = new Geometry();
			// The flat disc is added as its own face only for a closed cylinder; for an open one
			// it is used just as the base of the extrusion.
			if (coverEnds)
			{
				geo.Add(output);
			}
			// Extrudes the disc by length 1 along +Z, with coverEnds passed on so the extrusion
			// follows the same closed or open choice.
			geo.AddRange(output.Extrude(1, new WideVector3(0, 0, 1), coverEnds, true));

			planView.TexAndColourManager.TextureContext = null;

			// The mesh name depends on coverEnds, so the closed and open variants are registered
			// under different names.
			var name = coverEnds ? "closed cylinder" : "open cylinder";

			return MeshEmitter.BuildMeshPossiblySmooth(meshCollection,
													   geo.Faces,
													   planView,
													   name,
													   true,
													   false);
		}

        public static Geometry BuildSphere(WideMatrix43? transform, uint colour, BSPUnits units, double radius = 1)
        {
            var faces = IcosahedronFaces(radius);

            // Two splitting passes take the 20 icosahedron faces to 80 and then 320 triangles,
            // every corner at the given radius.
            for (int i = 0; i < 2; i++)
            {
                faces = TessAndInflate(faces, radius);
            }

            Geometry fans = new Geometry();
            // Each triangle is added as a fan with the given units, colour and optional transform.
            fans.AddFans(faces, units, colour, transform);
            return fans;
        }
    }
}

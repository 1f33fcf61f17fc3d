/*
 * Builds coarser levels of detail for a product's mesh by snapping its corners to a grid and
 * keeping the triangles that survive. ReduceMesh reads the mesh and sizes a cubic grid cell from
 * the largest extent of the bounding box for each level. It hands copies of the indices and face
 * colours to GranulateMesh. That routine numbers each vertex by its grid cell and compacts
 * vertices that share a cell. It then drops triangles that lost their area or repeat, and maps the
 * survivors back to original vertex numbers, so each level reuses the mesh's own vertex array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIConvexHull;

namespace Apex
{
	internal class MeshReduction
	{
		/// <summary>
		/// A vertex tagged with its grid cell: voxel is the cell number, index is the original
		/// vertex and pos holds the integer cell coordinates. Ordering and hashing use voxel alone,
		/// so any step that compares or hashes these treats vertices in one cell as the same;
		/// Position and Serialize throw.
		/// </summary>
		public struct VoxelVert : IVec3<VoxelVert>, System.IComparable<VoxelVert>, IVertex, ISerialize
		{
			public Vector3 pos;
			public int voxel;
			public int index;

			public double[] Position { get { throw new NotSupportedException(); } }

			/// <summary>
			/// Orders by cell number only, so two vertices in the same cell compare as 0 whatever
			/// their index or pos.
			/// </summary>
			public int CompareTo(VoxelVert other)
			{
				return voxel - other.voxel;
			}

			public void Serialize(Archive a)
			{
				throw new NotSupportedException();
			}

			public override int GetHashCode()
			{
				return voxel;
			}

			/// <summary>
			/// Removes triangles whose cell positions have no area by swapping with the last live
			/// triangle: the bad slot is overwritten and i stays put, so the moved triangle is
			/// tested too, and triangle order is not kept. faceColours must hold one entry per
			/// triangle in the same order, and spot tracks i / 3. Example: with three triangles and
			/// the middle one degenerate, end goes from 9 to 6, indices 6..8 are copied to 3..5 and
			/// colour 2 to slot 1. The copy passes at i 3, and both lists are trimmed to 6 indices
			/// and 2 colours.
			/// </summary>
			public static void RemoveArealessTriangleIndices(List<uint> inds, List<VoxelVert> verts, List<uint> faceColours = null)
			{
				int end = inds.Count;
				int faceColourEnd = 0;
				if (faceColours != null)
					faceColourEnd = faceColours.Count;

				int spot = 0;

				for (int i = 0; i < end;)
				{
					if (!Triangle3.HasArea(verts[(int)inds[i + 0]].pos, verts[(int)inds[i + 1]].pos, verts[(int)inds[i + 2]].pos))
					{
						end -= 3;
						inds[i + 0] = inds[end + 0];
						inds[i + 1] = inds[end + 1];
						inds[i + 2] = inds[end + 2];
						if (faceColours != null)
							faceColours[spot] = faceColours[--faceColourEnd];
					}
					else
					{
						spot += 1;
						i += 3;
					}
				}

				// Everything past end is dead, and trimming both lists together keeps one colour
				// per remaining triangle.
				if (end < inds.Count)
				{
					inds.RemoveRange(end, inds.Count - end);
					if (faceColours != null)
						faceColours.RemoveRange(faceColourEnd, faceColours.Count - faceColourEnd);
				}
			}
		}

        /// <summary>
        /// Grid cells, as fractions of the mesh's largest extent, for the coarser levels of detail.
        /// </summary>
        static readonly float[] lodGrainFractions = { 1 / 64f, 1 / 16f, 1 / 4f };

        /// <summary>
        /// Adds coarser levels of detail to the product's mesh: its corners snapped to ever larger
        /// grid cells, triangles that lose their area or repeat dropped. Without allowConsolidation
        /// only the triangles without area or repeated are dropped (one level). With
        /// propagateToParents the enclosing products' meshes are reduced too.
        /// </summary>
        public static void ReduceMesh(DDC ddc, MiviVan.IfcStub stub, bool allowConsolidation, bool propagateToParents)
        {
            uint[] inds = new uint[0], faceColours = null;
            Vector3[] verts = null;
            // A product without a mesh of its own (a split's parent) has no data to ask for.
            if (stub.EitherMesh != IntPtr.Zero)
                stub.GetMeshData(out inds, out verts, out faceColours);
            // Needs at least one triangle; an empty product goes straight to the parent step.
            if (inds.Length >= 3)
            {
                var bbox = new Range3(verts);
                var vertList = new List<Vector3>(verts);
                int previousCount = inds.Length;
                // Passes run from fine to coarse cells, while the lone 1e-6 pass merges only
                // corners that nearly coincide.
                foreach (float fraction in allowConsolidation ? lodGrainFractions : new[] { 1e-6f })
                {
                    // A 10 × 4 × 2 box at fraction 1/64 gives a grain of 0.15625 on every axis.
                    float grain = Math.Max(bbox.Size.X, Math.Max(bbox.Size.Y, bbox.Size.Z)) * fraction;
                    // Colours are copied for each pass because the removal steps reorder and trim
                    // them in place, and each level must start from the full set. The returned
                    // copy matches the reduced triangles.
                    var colours = faceColours != null && faceColours.Length > 0 ? new List<uint>(faceColours) : null;
                    List<uint> reduced = GranulateMesh(new List<uint>(inds), vertList, colours, new Vector3(grain, grain, grain), bbox);
                    // A level is kept only if it has a triangle and fewer indices than the last
                    // kept level (at first the full mesh), so stored levels strictly shrink.
                    if (reduced.Count < 3 || reduced.Count >= previousCount)
                        continue;
                    // The trimmed colours go along, one per remaining triangle, or null when the
                    // mesh has none.
                    DirectX.MeshAddLod(stub.EitherMesh, (uint)reduced.Count, reduced.ToArray(), colours?.ToArray());
                    previousCount = reduced.Count;
                }
            }
            // Passes true onward, so every IfcStub up the parent chain is reduced in turn.
            if (propagateToParents && stub.Parent is MiviVan.IfcStub parent)
                ReduceMesh(ddc, parent, allowConsolidation, true);
        }

        /// <summary>
        /// Returns indices into the caller's vertex list after snapping vertices to cells of
        /// grainSize, counted from the minimum corner of bbox. indsIn must hold at least one
        /// triangle, and faceColours, when given, is changed in place to match the returned
        /// triangles.
        /// </summary>
        static List<uint> GranulateMesh(List<uint> indsIn, List<Vector3> vertsIn, List<uint> faceColours, in Vector3 grainSize, in Range3 bbox)
        {
            System.Diagnostics.Debug.Assert(indsIn.Count >= 3);

            if (indsIn.Count == 3)
            {
                if (indsIn[0] == indsIn[1] && indsIn[1] == indsIn[2])
                    return new List<uint>() { indsIn[0], indsIn[1], indsIn[2] };
            }

            List<uint> aInds = new List<uint>(indsIn);

            List<VoxelVert> aVerts = new List<VoxelVert>(vertsIn.Count);

            Vector3 invGrainSize = grainSize.Reciprocal;

            // A zero grain makes the reciprocal infinite, so that axis falls back to unit cells
            // instead of producing infinite coordinates.
            if (float.IsInfinity(invGrainSize.X)) invGrainSize.X = 1.0f;
            if (float.IsInfinity(invGrainSize.Y)) invGrainSize.Y = 1.0f;
            if (float.IsInfinity(invGrainSize.Z)) invGrainSize.Z = 1.0f;

            // Cells per row and rows per layer, plus one so that a vertex on the box's maximum
            // face still fits. For example, an X size of 10 with grain 2.5 gives 10 × 0.4 + 1 = 5,
            // and x runs from 0 to 4.
            int voxelStepY = (int)(bbox.X.Size * invGrainSize.X + 1.0f);
            int voxelStepZ = (int)(bbox.Y.Size * invGrainSize.Y + 1.0f);

            for (int v = 0; v < vertsIn.Count; v++)
            {
                // Going world to voxel space
                int x = (int)Math.Truncate((vertsIn[v].X - bbox.X.Min) * invGrainSize.X);
                int y = (int)Math.Truncate((vertsIn[v].Y - bbox.Y.Min) * invGrainSize.Y);
                int z = (int)Math.Truncate((vertsIn[v].Z - bbox.Z.Min) * invGrainSize.Z);

                // pos holds cell coordinates rather than world positions, so the area test below
                // judges triangles on the snapped grid.
                VoxelVert vv = new VoxelVert()
                {
                    voxel = x + (y * voxelStepY) + (z * (voxelStepY * voxelStepZ)),
                    index = v,
                    pos = new Vector3(x, y, z)
                };

                aVerts.Add(vv);
            }

            // Compacting to unique grains
            MiviVan.IfcPreAndPostStats.CompactIdenticalVertices<VoxelVert>(aInds, aVerts, false, null);

            // Remove arealess triangles
            VoxelVert.RemoveArealessTriangleIndices(aInds, aVerts, faceColours);

            // Removing duplicated triangles
            MiviVan.IfcPreAndPostStats.RemoveDuplicatedTriangles(aInds, faceColours);

            // Transferring Vertices to Indices
            List<uint> remapped = new List<uint>(aInds.Count);
            // After compaction aInds point into aVerts, whose index field names an original
            // vertex, so the result indexes the caller's vertex array directly.
            for (int i = 0; i < aInds.Count; i++)
            {
                uint newIndex = (uint)aVerts[(int)aInds[i]].index;
                remapped.Add(newIndex);
            }
            return remapped;
            
        }
    }
}

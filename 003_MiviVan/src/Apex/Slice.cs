/*
 * Holds the triangles of one mesh on one plane, either as indices into a shared vertex list, with
 * owner naming the mesh, or after merging as a flat vertex list with owner -1. bbox bounds the
 * triangles. CombineSlices feeds every triangle of a group to the device tessellator twice, once
 * per winding with the normal flipped between passes, and builds a new flat slice from both
 * outputs. EmptyInto hands a slice's triangles out as flat vertices and clears the slice.
 */
using System.Collections.Generic;

namespace Apex
{
	internal class Slice
    {
        public int owner;
        public WideRange3 bbox;
        public List<uint> Indices;
		public List<WideVector3> Vertices;

		/// <summary>
		/// Counts indices for an indexed slice and vertices for a flat one; both are three per
		/// triangle.
		/// </summary>
		public int EffectiveIndexCount => (Indices != null) ? Indices.Count : (Vertices?.Count ?? 0);

		/// <summary>
		/// Whether the two slices may overlap: their boxes share some space (touching counts).
		/// </summary>
		public bool Overlaps(Slice other) =>
			bbox.X.Min <= other.bbox.X.Max && other.bbox.X.Min <= bbox.X.Max &&
			bbox.Y.Min <= other.bbox.Y.Max && other.bbox.Y.Min <= bbox.Y.Max &&
			bbox.Z.Min <= other.bbox.Z.Max && other.bbox.Z.Min <= bbox.Z.Max;

		public Slice(int iMesh)
		{
			this.owner = iMesh;
			this.bbox = WideRange3.Empty;
			this.Indices = new List<uint>(3);
		}

        private Slice(in WideRange3 bbox, List<WideVector3> vertices)
        {
            this.owner = -1;
            this.bbox = bbox;
            this.Vertices = vertices;
        }

        public void AddTri(int v0, int v1, int v2, List<WideVector3> verts)
        {
            this.Indices.Add((uint)v0);
            this.Indices.Add((uint)v1);
            this.Indices.Add((uint)v2);

            this.bbox.Include(verts[v0]);
            this.bbox.Include(verts[v1]);
            this.bbox.Include(verts[v2]);
        }

        /// <summary>
        /// Positive winding feeds each triangle as i, i+1, i+2 and Negative as i, i+2, i+1,
        /// reversing it, and the normal is negated before the second pass. Outputs are appended in
        /// pass order, and the box is the union of the input boxes. When destructive, the input
        /// slices lose their triangle data.
        /// </summary>
        public static Slice CombineSlices(Slices slices, List<WideVector3> verts, WideVector3 normal, DDC ddc, bool destructive = true)
        {
            List<WideVector3> result = new List<WideVector3>();

            Winding[] windings = { Winding.Positive, Winding.Negative };
            foreach (var winding in windings)
            {
                uint maskSpecial = 100;

                ddc.dc.StartTess3(maskSpecial, (int)winding, false, normal);
                int r = (winding == Winding.Positive ? 1 : 2);
                int other = 3 - r;	// Scary little trick; things are either wound clockwise or counterclockwise and 3 - this swaps between 1 and 2
                int all = 0;
                foreach (Slice ss in slices)
                    all += ss.AddContentsAsContours(verts, ddc, r, other);

                var tsTess4 = new FlatTriangleSoup(false, 3 * 3);
                ddc.dc.EndTess(tsTess4);

                var vs = tsTess4.EnumerateVertexPositions;
                result.AddRange(vs);

                normal = -normal;
            }

            WideRange3 bbox = WideRange3.Empty;
            foreach (Slice ss in slices)
            {
                bbox.Include(ss.bbox);
                if (destructive)
                {
                    ss.Indices = null;
                    ss.Vertices = null;
                }
            }

            return new Slice(bbox, result);
        }

        /// <summary>
        /// Sums triangle areas without regard to overlap, so shared area counts more than once.
        /// UnsignedAreaX2 gives twice each area, which is halved once at the end: legs of 1 and 1
        /// give 1, then 0.5.
        /// </summary>
        public double PossiblyOverlappingArea(List<WideVector3> vertsForIndices)
        {
            double area = 0.0;
            if (this.Vertices != null)
            {
                int count = this.Vertices.Count;
                for (int i = 0; i < count; i += 3)
                {
                    area += WideTriangle3.UnsignedAreaX2(Vertices[i + 0], Vertices[i + 1], Vertices[i + 2]);
                }
            }
            else
            {
				int count = this.Indices.Count;
				for (int i = 0; i < count; i += 3)
                {
                    area += WideTriangle3.UnsignedAreaX2(vertsForIndices[(int)Indices[i + 0]], vertsForIndices[(int)Indices[i + 1]], vertsForIndices[(int)Indices[i + 2]]);
                }
            }
            return area / 2.0;
        }

		/// <summary>
		/// inc1 and inc2 are 1 and 2 or 2 and 1, choosing forward or reversed corner order; the
		/// method returns the triangle count.
		/// </summary>
		private int AddContentsAsContours(List<WideVector3> vertsForIndices, DDC ddc, int inc1, int inc2)
		{
			int count;
			if (this.Vertices != null)
			{
				count = this.Vertices.Count;
				for (int i = 0; i < count; i += 3)
				{
					WideVector3[] tri = { Vertices[i], Vertices[i + inc1], Vertices[i + inc2] };
					ddc.dc.AddTessContour3(tri, 3);
				}
			}
			else
			{
				count = this.Indices.Count;
				for (int i = 0; i < count; i += 3)
				{
					WideVector3[] tri = { vertsForIndices[(int)Indices[i + 0]], vertsForIndices[(int)Indices[i + inc1]], vertsForIndices[(int)Indices[i + inc2]] };
					ddc.dc.AddTessContour3(tri, 3);
				}
			}
			return count / 3;
		}

		/// <summary>
		/// Appends the corners as flat vertices, three per triangle, then drops the slice's data,
		/// leaving it with neither list.
		/// </summary>
		public void EmptyInto(List<WideVector3> vertsOut, List<WideVector3> vertsForIndices)
        {
            if (this.Indices != null)
            {
                int count = this.Indices.Count;
                for (int i = 0; i < count; i++)
                    vertsOut.Add(vertsForIndices[(int)Indices[i]]);
                this.Indices = null;
            }
            else
            {
                vertsOut.AddRange(this.Vertices);
                this.Vertices = null;
            }
        }
    }
}

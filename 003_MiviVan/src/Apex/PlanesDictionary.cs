/*
 * Groups triangles from several meshes by the plane they lie on, keyed by the normal rounded to
 * three decimals and the plane distance rounded to a multiple of objectRound. AddStubGeometry
 * appends a product's vertices in world space and files each triangle under its key. Each call
 * tags its triangles with a new mesh number, so one mesh's triangles on one plane gather in one
 * slice. PadBBoxes and CancelSlices then work plane by plane.
 */
namespace Apex
{
	using System;
	using System.Collections.Generic;

	internal class PlanesDictionary : Dictionary<Vector4, Slices>
    {
        double objectRound;
        double invObjectRound;

        int iMesh = 0;

		public PlanesDictionary(double objectRound)
        {
            this.objectRound = objectRound;
            this.invObjectRound = 1.0 / (objectRound);
        }

        public void AddStubGeometry(MiviVan.IfcStub stub, List<WideVector3> worldVerts, IDC dc)
        {
            uint[] indices;
            Vector3[] verts;
            stub.GetMeshData(out indices, out verts);

            // Mesh indices are local to the product's vertices, so they are shifted by the number
            // already in worldVerts.
            int ofs = worldVerts.Count;
			WideMatrix43 o2w = stub.Obj2World.Wide;

			o2w.AppendTransformedNarrowCoords(verts, worldVerts);

			for (int i = 0; i < indices.Length; i += 3)
            {
                int v0 = (int)indices[i];
                int v1 = (int)indices[i + 1];
                int v2 = (int)indices[i + 2];

                v0 += ofs;
                v1 += ofs;
                v2 += ofs;

                this.AddIndexedTri(v0, v1, v2, worldVerts, iMesh);
            }
            iMesh += 1;
        }

        internal List<uint> GatherIndices()
        {
            List<uint> result = new List<uint>();
            foreach (Slices s in this.Values)
                foreach (Slice ss in s)
                    result.AddRange(ss.Indices);
            return result;
        }

		internal void AddIndexedTri(int v0, int v1, int v2, List<WideVector3> worldVerts, int iMesh)
		{
			WideVector3 v0v = worldVerts[v0];
			WideVector3 v1v = worldVerts[v1];
			WideVector3 v2v = worldVerts[v2];
			Plane p = new Plane(in v0v, in v1v, in v2v, true);
			// A NaN normal marks a degenerate triangle, which is dropped.
			if (double.IsNaN(p.Normal.X))
				return;
            p = p.SunnySideUp;
            var n = p.Normal.Round(3);
            // With objectRound 0.01, d = 2.3456 becomes round(234.56) × 0.01 = 2.35, so nearly
            // equal planes share a key.
            double d = Math.Round(p.d * this.invObjectRound) * this.objectRound;

            Vector4 key = new Vector4(n.Narrow, (float)d);
            if (!this.TryGetValue(key, out Slices ss))
            {
                ss = new Slices();
                this[key] = ss;
            }
            ss.Add(iMesh, v0, v1, v2, worldVerts);
        }

        internal void PadBBoxes()
        {
            foreach (Slices ss in this.Values)
                ss.PadBBoxes();
        }
        public void CancelSlices(List<WideVector3> verts, DDC ddc)
        {
            foreach (KeyValuePair<Vector4, Slices> kv in this)
                kv.Value.CancelSlices(verts, kv.Key.XYZ.Wide.Normalized, ddc);
        }
    }
}

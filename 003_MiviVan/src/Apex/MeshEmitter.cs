/*
 * Collects triangles into an indexed mesh and hands it to the device layer. Geometry objects call
 * AddTriangle on an emitter. Each vertex position is looked up in a dictionary, so a repeated
 * position reuses its earlier index until EndSmoothingGroup clears that dictionary. The static
 * BuildMesh overloads create an emitter, let a FlatGeometry, Geometry, a sequence of faces or a
 * BSPTree emit into it, and then pass the vertex, index and optional per-triangle colour arrays to
 * DirectX.Build3DMesh. Meshes that are neither smoothed nor coloured are compacted first, and an
 * empty result is replaced by a one-point degenerate triangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
    /// <summary>
    /// Marker attribute with no members.
    /// </summary>
    internal class DontSerializeTestAttribute : Attribute
    { }

    public class MeshEmitter
    {
        /// <summary>
        /// Three entries per triangle, each an index into vertices.
        /// </summary>
        List<UInt32> indexes;
        List<WideVector3> vertices;
        /// <summary>
        /// One colour per triangle, not per vertex. It is null when the emitter was created without
        /// colours.
        /// </summary>
        List<UInt32> triColours;
        UInt32 vertexCount;

        /// <summary>
        /// Maps a position to its vertex index within the current smoothing group only.
        /// </summary>
        Dictionary<WideVector3, UInt32> dictWide;

        private static Boolean busyCursor;

        public List<UInt32> Indexes      { get { return indexes; } }
        public List<WideVector3> Vertices { get { return vertices; } }
        public List<UInt32> TriColours   { get { return triColours; } }

        public Vector3[] NarrowVertices {
            get { return vertices.Select(v => v.Narrow).ToArray(); }
        }

        /// <summary>
        /// Compacts copies of the lists, so the emitter's own indexes and vertices stay as they
        /// were. The vertices come back narrowed to Vector3.
        /// </summary>
        public void GenerateCompactedArrays(out UInt32[] indices, out Vector3[] vertices)
        {
            List<UInt32> listIndices = new List<UInt32>(this.indexes);
            List<WideVector3> listVertices = new List<WideVector3>(this.vertices);
            MiviVan.IfcPreAndPostStats.CompactIdenticalVertices(listIndices, listVertices, true, null);
            indices = listIndices.ToArray();
            vertices = listVertices.Select(v => v.Narrow).ToArray();
        }

        /// <summary>
        /// Like GenerateCompactedArrays, but it keeps wide vertices and carries the triangle
        /// colours through compaction. faceCols is null when the emitter has no colours.
        /// </summary>
        public void GenerateCompactedLists(out List<UInt32> indices, out List<WideVector3> vertices, out List<UInt32> faceCols)
        {
            List<UInt32>      listIndices   = new List<UInt32>(this.indexes);
            List<WideVector3> listVertices  = new List<WideVector3>(this.vertices);
            List<UInt32>      listFaceCols = this.triColours != null ? new List<uint>(this.triColours) : null;
            MiviVan.IfcPreAndPostStats.CompactIdenticalVertices(listIndices, listVertices, true, listFaceCols);
            indices   = listIndices;
            vertices  = listVertices;
            faceCols = listFaceCols;
        }

        /// <summary>
        /// The cursor is only touched when the value actually changes. A constructor sets it to
        /// busy, and it stays busy until something sets it back to false.
        /// </summary>
        public static bool BusyCursor
        {
            get { return busyCursor; }
            set 
            {
                if (busyCursor != value)
                {
                    System.Windows.Forms.Cursor.Current = value ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Arrow;
                    busyCursor = value;
                }
            }
        }

        /// <summary>
        /// After this call, positions already seen get new vertex indices. Triangles from different
        /// groups then share no vertices, though they keep appending to the same lists.
        /// </summary>
        public void EndSmoothingGroup()
        {
            dictWide.Clear();
        }
        public MeshEmitter(Boolean hasColours)
        {
            BusyCursor = true;           
            indexes      = new List<UInt32>();
            vertices     = new List<WideVector3>();
            triColours   = hasColours ? new List<UInt32>() : null;
            dictWide     = new Dictionary<WideVector3, UInt32>();
            vertexCount  = 0;
        }

        /// <summary>
        /// Adds one triangle in the given order; its colour is kept when the emitter takes colours.
        /// </summary>
        public void AddTriangle(in WideVector3 a, in WideVector3 b, in WideVector3 c, UInt32 colour)
        {
            AddVertexAndIndex(in a);
            AddVertexAndIndex(in b);
            AddVertexAndIndex(in c);
            triColours?.Add(colour);
        }

        /// <summary>
        /// Example: triangles (A,B,C) then (C,B,D) give vertices A,B,C,D and indexes 0,1,2,2,1,3.
        /// </summary>
        UInt32 AddVertexAndIndex(in WideVector3 widePos)
        {
            if (!dictWide.TryGetValue(widePos, out var vertexIdx))
            {
                vertexIdx = vertexCount++;
                dictWide[widePos] = vertexIdx;
                vertices.Add(widePos);
            }
            indexes.Add(vertexIdx);
            return vertexIdx;
        }

        public MeshWrapper BuildMeshPossiblySmooth(MeshCollection meshCollection, Plan.View planView, String label, Boolean smooth)
        {
            return BuildMeshPossiblySmoothing(meshCollection, planView, NarrowVertices, this.indexes.ToArray(), this.triColours?.ToArray(), label, smooth);
        }

        static Int32 totalIndexesEver = 0;
        static Int32 totalMeshesEver = 0;


        /// <summary>
        /// When there are indices, vertices are compacted only if the mesh is not smoothed and has
        /// no face colours. When there are none, the mesh is replaced by one vertex at the origin
        /// and the triangle 0,0,0, the empty case is logged, and the portal background colour is
        /// changed.
        /// </summary>
        public static MeshWrapper BuildMeshPossiblySmoothing(MeshCollection meshCollection, Plan.View planView, Vector3[] verts, UInt32[] inds, UInt32[] faceColours, String label, Boolean smooth=false)
        {
            planView.TexAndColourManager.ApplyTextureContext();
            MeshWrapper meshHandle = meshCollection.NewMesh(label);
            IDC dc2 = planView.DDC.dc;

            if (inds.Length > 0 )
            {
                // smoothed meshes must not be compacted
                if (!smooth && faceColours == null)
                {
                    var indsList = inds.ToList();
                    var colList = faceColours == null ? null : faceColours.ToList();
                    var vertsList = verts.ToList();
                    MiviVan.IfcPreAndPostStats.CompactIdenticalVertices(indsList, vertsList, true, colList);
                    inds = indsList.ToArray();
                    verts = vertsList.ToArray();
                    if (faceColours != null)
                        faceColours = colList.ToArray();
                }
            }
            else
            {
                // finish with a tiny mesh, so code never has to handle zero size.
                verts = new Vector3[] { new Vector3(0, 0, 0) };
                inds = new UInt32[] { 0, 0, 0};
                dc2.ConsoleWriteLine(label + " mesh had no indices, replacing with dot");
                planView.Plan.Portal.BackgroundColour = -12080;

            }

            // Static running totals across all meshes built by any emitter.
            totalIndexesEver += inds.Length;
            totalMeshesEver++;

            DirectX.Build3DMesh(dc2, meshHandle, verts, inds, faceColours, smooth);
            return meshHandle;

        }

        public static MeshWrapper BuildMesh(MeshCollection meshCollection, FlatGeometry flat, Plan.View  planView, String label, Boolean hasColours = false)
        {
            MeshEmitter emitter = new MeshEmitter(hasColours);
            flat.Emit(emitter);
            return emitter.BuildMeshPossiblySmooth(meshCollection, planView,  label, false);
        }

        public static MeshWrapper BuildMeshPossiblySmooth(
            MeshCollection  meshCollection, 
            Geometry        geom, 
            Plan.View       planView, 
            String          label, 
            out MeshEmitter emitter,
            Boolean         smooth,
            Boolean         hasColours)
        {
            emitter = new MeshEmitter(hasColours);
            geom.Emit(emitter);
            return emitter.BuildMeshPossiblySmooth(meshCollection, planView, label, smooth);
        }

        public static MeshWrapper BuildMeshPossiblySmooth(MeshCollection meshCollection, IEnumerable<FlatGeometry> faces, Plan.View planView, String label, Boolean smooth, Boolean hasColours)
        {
            MeshEmitter emitter = new MeshEmitter(hasColours);

            foreach (FlatGeometry f in faces)
                f.Emit(emitter);

            return emitter.BuildMeshPossiblySmooth(meshCollection, planView, label, smooth);
        }

        /// <summary>
        /// A false return from tree.Emit is only logged. The mesh is still built, and with no
        /// indices it becomes the single-dot mesh.
        /// </summary>
        public static MeshWrapper BuildMesh(MeshCollection meshCollection, BSPTree tree, Plan.View  planView, String label, Boolean hasColours = false)
        {
            MeshEmitter emitter = new MeshEmitter(hasColours);
            if (!tree.Emit(emitter))
            {
                planView.DDC.dc.ConsoleWriteLine("(Emitter BuildMesh) BSP generated no faces! " + label);
                Msg.Log("BSP generated no faces! " + label);
            }
            return emitter.BuildMeshPossiblySmooth(meshCollection, planView,  label, false);
        }

        /// <summary>
        /// Casts the line from line.Start along line.Delta against each triangle in turn and keeps
        /// the one with the smallest intersection result. It returns the offset of that triangle's
        /// first index in indexes, which is a multiple of three. If no triangle is hit it also
        /// returns 0, the same as a hit on the first triangle.
        /// </summary>
        static Int32 FindNearestSkeweredTriangleStart(in WideLine3 line, List<UInt32> indexes, List<WideVector3> vertices)
        {
            WideVector3 delta = line.Delta; // so C# can use by reference!
            Int32 triangleStart = 0;
            Double nearestResult = Double.MaxValue;
            for (Int32 i = 0; i < indexes.Count; i += 3)
            {
                UInt32 a = indexes[i];
                UInt32 b = indexes[i + 1];
                UInt32 c = indexes[i + 2];

                WideVector3 pa = vertices[(Int32)a];
                WideVector3 pb = vertices[(Int32)b];
                WideVector3 pc = vertices[(Int32)c];

                if (WideVector3.IntersectTriangle(in line.Start, in delta, in pa, in pb, in pc, out Double result, false, false))
                    if (result < nearestResult)
                    {
                        triangleStart = i;
                        nearestResult = result;
                    }
            }

            return triangleStart;
        }
    }
}

// Stands in for the mesh store of the native graphics library: the meshes the viewer builds, their level-of-detail index lists, and the queries on them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Apex;

namespace ApexRenderer
{
    /// <summary>
    /// A mesh lives behind the pointer the viewer holds (a GC handle) from NewMesh to DeleteMesh.
    /// </summary>
    public class Mesh
    {
        public string Label;
        public Vector3[] Positions = new Vector3[0];
        public uint[] Indices = new uint[0];
        public uint[] TriColours;
        public bool Smooth;
        public int Material;
        /// <summary>Coarser index lists added by MeshAddLod, each with its face colours.</summary>
        public readonly List<KeyValuePair<uint[], uint[]>> Lods = new List<KeyValuePair<uint[], uint[]>>();
        GCHandle pinnedIndices, pinnedPositions;

        internal static int Outstanding;

        internal static IntPtr New(string label)
        {
            Outstanding++;
            return GCHandle.ToIntPtr(GCHandle.Alloc(new Mesh { Label = label }));
        }

        internal static Mesh From(IntPtr ptr) => ptr == IntPtr.Zero ? null : (Mesh)GCHandle.FromIntPtr(ptr).Target;

        internal static void Delete(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
                return;
            var handle = GCHandle.FromIntPtr(ptr);
            ((Mesh)handle.Target).Unpin();
            handle.Free();
            Outstanding--;
        }

        internal void Init(uint vertexCount, Vector3[] positions, uint indexCount, uint[] indices, uint[] triColours, bool smooth)
        {
            Unpin();
            Positions = new Vector3[vertexCount];
            Array.Copy(positions, Positions, vertexCount);
            Indices = new uint[indexCount];
            Array.Copy(indices, Indices, indexCount);
            TriColours = triColours == null ? null : (uint[])triColours.Clone();
            Smooth = smooth;
            Lods.Clear();
        }

        /// <summary>Pins the arrays so that their addresses stay good until the mesh changes.</summary>
        internal void Pointers(out IntPtr indices, out IntPtr vertices)
        {
            if (!pinnedIndices.IsAllocated)
            {
                pinnedIndices = GCHandle.Alloc(Indices, GCHandleType.Pinned);
                pinnedPositions = GCHandle.Alloc(Positions, GCHandleType.Pinned);
            }
            indices = pinnedIndices.AddrOfPinnedObject();
            vertices = pinnedPositions.AddrOfPinnedObject();
        }

        void Unpin()
        {
            if (pinnedIndices.IsAllocated)
            {
                pinnedIndices.Free();
                pinnedPositions.Free();
            }
        }

        public static void GetStats(IntPtr pMesh, ref int indCount, ref int vertCount, ref int faceCount)
        {
            var mesh = From(pMesh);
            indCount = mesh.Indices.Length;
            vertCount = mesh.Positions.Length;
            faceCount = mesh.TriColours?.Length ?? 0;
        }

        /// <summary>Fills whichever of the arrays the caller gives.</summary>
        public static void GetData(IntPtr pMesh, uint[] indices, Vector3[] positions, uint[] faceColours)
        {
            var mesh = From(pMesh);
            if (indices != null)
                Array.Copy(mesh.Indices, indices, Math.Min(indices.Length, mesh.Indices.Length));
            if (positions != null)
                Array.Copy(mesh.Positions, positions, Math.Min(positions.Length, mesh.Positions.Length));
            if (faceColours != null && mesh.TriColours != null)
                Array.Copy(mesh.TriColours, faceColours, Math.Min(faceColours.Length, mesh.TriColours.Length));
        }

        public static bool AddLod(IntPtr pMesh, uint nIndices, uint[] indices, uint[] triColours)
        {
            var mesh = From(pMesh);
            if (mesh == null || indices == null || nIndices % 3 != 0)
                return false;
            var lod = new uint[nIndices];
            Array.Copy(indices, lod, nIndices);
            mesh.Lods.Add(new KeyValuePair<uint[], uint[]>(lod, triColours));
            return true;
        }

        static float Side(Vector4 plane, Vector3 p) => plane.X * p.X + plane.Y * p.Y + plane.Z * p.Z + plane.W;

        /// <summary>Keeps the part of the polygon on the positive side of the plane (Sutherland-Hodgman).</summary>
        static List<Vector3> Clip(List<Vector3> poly, Vector4 plane)
        {
            var result = new List<Vector3>();
            for (int i = 0; i < poly.Count; i++)
            {
                Vector3 a = poly[i], b = poly[(i + 1) % poly.Count];
                float da = Side(plane, a), db = Side(plane, b);
                if (da >= 0)
                    result.Add(a);
                if ((da >= 0) != (db >= 0))
                {
                    var t = da / (da - db);
                    result.Add(new Vector3 { X = a.X + t * (b.X - a.X), Y = a.Y + t * (b.Y - a.Y), Z = a.Z + t * (b.Z - a.Z) });
                }
            }
            return result;
        }

        /// <summary>
        /// Cuts the mesh's triangles by the pre-clip planes, then by the selection planes.
        /// Returns 0 when nothing of what is left lies inside the selection planes, 1 when part
        /// does and 2 when all does. bestPos is the kept point nearest the plunger plane's
        /// negative side (least signed distance), nonUnitNormal the face normal there.
        /// </summary>
        static int Clipped(IntPtr pMesh, Vector4[] preClipPlanes, int nPreClipPlanes, Vector4[] planes, int nPlanes, Func<Vector3, float> plunger, ref Vector3 bestPos, ref Vector3 nonUnitNormal)
        {
            var mesh = From(pMesh);
            bool anyInside = false, anyOutside = false;
            float best = float.MaxValue;
            for (int t = 0; t + 2 < mesh.Indices.Length; t += 3)
            {
                var poly = new List<Vector3> { mesh.Positions[mesh.Indices[t]], mesh.Positions[mesh.Indices[t + 1]], mesh.Positions[mesh.Indices[t + 2]] };
                Vector3 a = poly[0], b = poly[1], c = poly[2];
                for (int i = 0; i < nPreClipPlanes && poly.Count > 0; i++)
                    poly = Clip(poly, preClipPlanes[i]);
                if (poly.Count == 0)
                    continue;
                for (int i = 0; i < nPlanes && poly.Count > 0; i++)
                {
                    foreach (var p in poly)
                        if (Side(planes[i], p) < 0)
                            anyOutside = true;
                    poly = Clip(poly, planes[i]);
                }
                if (poly.Count == 0)
                    continue;
                anyInside = true;
                foreach (var p in poly)
                {
                    var d = plunger(p);
                    if (d < best)
                    {
                        best = d;
                        bestPos = p;
                        Vector3 u = new Vector3 { X = b.X - a.X, Y = b.Y - a.Y, Z = b.Z - a.Z }, v = new Vector3 { X = c.X - a.X, Y = c.Y - a.Y, Z = c.Z - a.Z };
                        nonUnitNormal = new Vector3 { X = u.Y * v.Z - u.Z * v.Y, Y = u.Z * v.X - u.X * v.Z, Z = u.X * v.Y - u.Y * v.X };
                    }
                }
            }
            return !anyInside ? 0 : anyOutside ? 1 : 2;
        }

        public static int ClippedByPlanes(IntPtr pMesh, Vector4[] objectPreClipPlanes, int nPreClipPlanes, Vector4[] objectSpacePlanes, int nPlanes, Vector4 plungerPlaneObjectSpace, ref Vector3 bestPos, ref Vector3 nonUnitNormal)
            => Clipped(pMesh, objectPreClipPlanes, nPreClipPlanes, objectSpacePlanes, nPlanes, p => Side(plungerPlaneObjectSpace, p), ref bestPos, ref nonUnitNormal);

        /// <summary>As ClippedByPlanes, with the plunger plane in world space: points go through objectToWorld before it.</summary>
        public static int ClippedByPlanesWorldPlunger(IntPtr pMesh, Vector4[] objectPreClipPlanes, int nPreClipPlanes, Vector4[] objectSpacePlanes, int nPlanes, Vector4 plungerPlaneWorldSpace, ref Matrix44 objectToWorld, ref Vector3 bestPos, ref Vector3 nonUnitNormal)
        {
            var o2w = new[] { objectToWorld.M00, objectToWorld.M01, objectToWorld.M02, objectToWorld.M03, objectToWorld.M10, objectToWorld.M11, objectToWorld.M12, objectToWorld.M13,
                objectToWorld.M20, objectToWorld.M21, objectToWorld.M22, objectToWorld.M23, objectToWorld.M30, objectToWorld.M31, objectToWorld.M32, objectToWorld.M33 };
            return Clipped(pMesh, objectPreClipPlanes, nPreClipPlanes, objectSpacePlanes, nPlanes, p => Side(plungerPlaneWorldSpace, MatrixProcessor.Coord(o2w, p)), ref bestPos, ref nonUnitNormal);
        }
    }
}

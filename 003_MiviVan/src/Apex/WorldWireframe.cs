/*
 * Builds a world-space wireframe from mesh indices and vertices: external corner points, merged
 * external edges and, optionally, the raw triangle indices. Vertices are brought to world space at
 * wide precision, used for corner and edge detection, and then narrowed for storage. One
 * constructor takes the lists and an optional transform, and the other reads an IfcStub's mesh,
 * sanitized or raw. DecodePrimitive maps a rendered record index back to its edge or corner
 * through the stored primitive ranges.
 */
using MiviVan;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Data.Common;
using System.Drawing;
using System.ServiceModel;

namespace Apex
{
    [ApexResource(ClassID.Wireframe)]
    public class WorldWireframe : Node
    {
        public bool ShowExternalEdges { get; set; } = true;

        /// <summary>
        /// Default corner width, kept by the stub constructor, which never sets it.
        /// </summary>
        private float cornerWidth = 4;
        /// <summary>
        /// Indices into worldVerts, one per external corner.
        /// </summary>
        List<int> cornerInds;
        /// <summary>
        /// Edges as vertex index pairs, X and Y, into worldVerts.
        /// </summary>
        List<Point> edgeInds;
        List<Vector3> worldVerts;
        /// <summary>
        /// Null unless internal edges were requested.
        /// </summary>
        List<int> triInds;

        public float CornerWidth
        {
            get
            {
                return cornerWidth;
            }

            set
            {
                cornerWidth = value;
            }
        }

        public float FaceNormalsLength { get; set; }

        bool showInternalEdges = false;
        public bool showCoords = false;

        /// <summary>
        /// Record ranges used by DecodePrimitive to tell edges from corners.
        /// </summary>
        RenderIndices edgePrimitives, cornerPrimitives;

        public IfcStub InspiredBy { get; set; }

        public WorldWireframe(float cornerWidth, bool showExternalEdges, List<uint> inds,
            List<WideVector3> verts, WideMatrix43? toWorld, bool showInternalEdges = false, bool showCoords = false)
        {
            this.CornerWidth = cornerWidth;
            ShowExternalEdges = showExternalEdges;
            this.showInternalEdges = showInternalEdges;
            this.showCoords = showCoords;

            // A null transform means the vertices are already in world space.
            if (toWorld == null)
            {
                Init(showInternalEdges, inds, verts);
            }
            else
            {
                Init(showInternalEdges, inds, toWorld.Value.TransformCoords(verts));
            }
        }

        public WorldWireframe(DDC ddc, IfcStub stub, bool sanitize, bool showInternalEdges = false, bool showCoords = false)
        {
            this.showInternalEdges = showInternalEdges;
            this.showCoords = showCoords;

            List<uint> inds;
            List<WideVector3> verts;

            // The sanitized path receives the object-to-world transform, while the raw path
            // transforms the stub's narrow vertices into wide world coordinates itself.
            if (sanitize)
                stub.GetSanitizedMesh(ddc.dc, stub.ObjectToWorldTransform.Wide, out inds, out verts, new StatsOptions());
            else
            {
                stub.GetMeshData(out uint[] indsArrayRaw, out Vector3[] vertsArrayRaw);
                inds = indsArrayRaw.ToList();
                verts = stub.ObjectToWorldTransform.Wide.TransformNarrowCoords(vertsArrayRaw);
            }

            Init(showInternalEdges, inds, verts);
        }

        void Init(bool showInternalEdges, List<uint> inds, List<WideVector3> verts)
        {
            if (showInternalEdges)
                triInds = (from ui in inds select (int)ui).ToList();

            // Corners and edges are found on the wide vertices, before they are narrowed for
            // storage.
            cornerInds = IfcPreAndPostStats.EnumExternalCorners(inds, verts).ToList();
            edgeInds = IfcPreAndPostStats.EnumMergedExternalEdges(inds, verts).ToList();
            worldVerts = (from v in verts select v.Narrow).ToList();
        }

        public override object OnMouse(PickInfo pick, MouseChord chord)
        {
            return pick.Portal.OnMouse(pick, chord);
        }

        /// <summary>
        /// The edge range is checked first. Each edge or corner takes Count / items records. For
        /// example, with From = 100, Count = 30 and 10 edges, the step is 3, so record 107 gives
        /// (107 - 100) / 3 = 2, which is edge 2. Records outside both ranges give null.
        /// </summary>
        public Line3? DecodePrimitive(int iRec)
        {
            if (edgePrimitives.Contains(iRec))
            {
                uint step = edgePrimitives.Count / (uint)edgeInds.Count;
                uint iEdge = (uint)(iRec - edgePrimitives.From) / step;

                Point p = edgeInds[(int)iEdge];

                Vector3 a = worldVerts[p.X];
                Vector3 b = worldVerts[p.Y];

                return new Line3(in a, in b);
            }
            else if (cornerPrimitives.Contains(iRec))
            {
                uint step = cornerPrimitives.Count / (uint)cornerInds.Count;
                uint iCorner = (uint)(iRec - cornerPrimitives.From) / step;
                int iPoint = cornerInds[(int)iCorner];

                Vector3 a = worldVerts[iPoint];

                // A corner is returned as a zero-length line from the point to itself.
                return new Line3(in a, in a);
            }
            else
            {
                return null;
            }
        }
    }

}

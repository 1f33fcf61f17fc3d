/*
 * Holds a solid or surface as a list of flat faces and provides measurement, colouring,
 * transforms, plane splitting and output for it. Geometry is the list itself; most of its methods
 * loop over the faces and hand each one to the matching FlatGeometry override, while the nested
 * LoopyFace keeps its corners as a closed loop of shared Vertex objects whose positions are edited
 * in place. Volume sums signed tetrahedra from each face to an apex, so it is meaningful for
 * closed, consistently wound shells. Splitting walks each loop once, sends corners and crossing
 * points to left and right pieces, and records where the loop crosses the plane as pairs of cap
 * points; loops that cross more than twice are first tessellated through the IDC, and their
 * triangles are split instead. Emitting, indexing and the volume sum all fan-triangulate from
 * vertex 0 using the same triangle order (0, i, i-1).
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Apex.BIM;

namespace Apex
{
    using Z = System.Double;

    /// <summary>
    /// A face list that is itself the geometry: faces are FlatGeometry objects held by reference,
    /// so methods that change a face in place change it for every list that holds that object.
    /// </summary>
    [Serializable]
    public class Geometry : List<FlatGeometry>
    {
        public static bool TraceSplitFaces;

        /// <summary>
        /// Only CheckMulticoloured computes this; SetColour does not update it, so call
        /// CheckMulticoloured again after recolouring. TransformedCopy carries it over as it
        /// stands.
        /// </summary>
        public bool MultiColoured { get; set; }

        /// <summary>
        /// Returns this same list, not a copy, so edits made through Faces change the geometry.
        /// </summary>
        public List<FlatGeometry> Faces { get { return this; } }
        /// <summary>
        /// Recomputed from every face on each read, so read it once outside loops.
        /// </summary>
        public WideRange3 BoundingBox { get { return CalculateBoundingBox(this); } }
        public Z Area { get { return this.Sum(face => face.Area); } }
        public Z Volume { get { return CalculateVolume(); } }

        /// <summary>
        /// Sums six-times-signed tetrahedron volumes from each face to the bounding-box centre and
        /// divides by six. For a closed, consistently wound shell the total does not depend on
        /// where the apex lies, and the centre keeps the terms small. For an open shell the result
        /// depends on that point. The sign follows the face winding.
        /// </summary>
        public Z CalculateVolume()
        {
            // Empty geometry has volume zero, and this return avoids taking the centre of an empty
            // bounding box.
            if (Count == 0)
            {
                return 0;
            }
            WideVector3 convergencePoint = BoundingBox.Mid;
            double sum = this.Sum(face => face.SignedTetrahedronVolumeX6(in convergencePoint));
            return sum / 6.0;
        }

        /// <summary>
        /// Same sum as CalculateVolume, but the caller chooses the apex. The choice changes the
        /// result only when the faces do not form a closed, consistently wound shell.
        /// </summary>
        public double VolumeConvergingAt(WideVector3 convergencePoint)
        {
            if (Count == 0)
            {
                return 0;
            }
            double sum = this.Sum(face => face.SignedTetrahedronVolumeX6(in convergencePoint));
            return sum / 6.0;
        }
        /// <summary>
        /// Sets the colour of all faces.
        /// </summary>
        public void SetColour(uint colour)
        {
            // A LoopyFace takes the single colour, and a FlatTriangleSoup is filled triangle by
            // triangle. Faces of any other type keep their colours.
            foreach (FlatGeometry face in this)
            {
                if (face is LoopyFace)
                {
                    ((LoopyFace)face).Colour = colour;
                }
                else if (face is FlatTriangleSoup)
                {
                    ((FlatTriangleSoup)face).FillWithColour(colour);
                }
            }
        }

        /// <summary>
        /// Sets MultiColoured to true as soon as any LoopyFace colour, or any per-triangle colour
        /// of a soup, differs from opaque white. Soups without face colours count as white, and
        /// empty geometry or all-white geometry gives false.
        /// </summary>
        public void CheckMulticoloured()
        {
            if (Count == 0)
            {
                MultiColoured = false;
                return;
            }
            uint white = ColourExtensions.ARGB(Color.White);
            uint first = white;
            foreach (FlatGeometry face in this)
            {
                if (face is LoopyFace)
                {
                    LoopyFace lf = (LoopyFace)face;
                    if (lf.Colour != first)
                    {
                        MultiColoured = true;
                        return;
                    }
                }
                else if (face is FlatTriangleSoup)
                {
                    FlatTriangleSoup tris = (FlatTriangleSoup)face;
                    if (tris.HasFaceColours)
                    {
                        // There are three vertices per triangle, so a soup with 12 vertices has 4
                        // face colours to check.
                        int triCount = tris.VertexCount / 3;
                        for (int f = 0; f < triCount; f++)
                        {
                            uint triColour = tris.GetFaceColour(f);
                            if (triColour != first)
                            {
                                MultiColoured = true;
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (first != white)
                        {
                            MultiColoured = true;
                            return;
                        }
                    }
                }
            }
            MultiColoured = false;
        }

        /// <summary>
        /// Removes degenerate faces.
        /// </summary>
        public void RemoveDegenerates()
        {
            // Degenerate faces are gathered first and removed afterwards, because removing from
            // the list while the foreach enumerates it would throw.
            List<FlatGeometry> degens = new List<FlatGeometry>();
            foreach (FlatGeometry fg in this)
            {
                if (fg.Degenerate)
                {
                    degens.Add(fg);
                }
            }
            for (int i = 0; i < degens.Count; i++)
            {
                Remove(degens[i]);
            }
        }
        /// <summary>
        /// Reverses the face order while keeping smoothing groups intact. EndsSmoothingGroup marks
        /// the last face of each group, and after reversal a group's first face becomes its last,
        /// so the flag is moved from each group's end to its start before Reverse. Take faces A, B,
        /// C, D with flags on B and D: they end with flags on A and C, and after reversal D, C, B,
        /// A form groups D-C and B-A.
        /// </summary>
        public void ReverseFacesAndSmoothingGroups()
        {
            int lastStartedGroupAt = 0;
            // i stays fixed at the last index, so the final face always closes a group even when
            // it is unflagged.
            for (int i = Count - 1, j = 0; j <= i; j++)
            {
                if (this[j].EndsSmoothingGroup || j == i)
                {
                    // The flag is cleared before it is set because, in a one-face group,
                    // lastStartedGroupAt equals j and the flag must end up set.
                    this[j].EndsSmoothingGroup = false;
                    this[lastStartedGroupAt].EndsSmoothingGroup = true;
                    lastStartedGroupAt = j + 1;
                }
            }
            Reverse();
        }
        /// <summary>
        /// Calls EndSmoothingGroup() on the current last face; on empty geometry the
        /// null-conditional makes this a no-op.
        /// </summary>
        public void EndSmoothingGroup()
        {
            this.LastOrDefault()?.EndSmoothingGroup();
        }
        public Geometry() { }
        public Geometry(int count) : base(count) { }
        public Geometry(IEnumerable<FlatGeometry> faces) : base(faces) { }
        /// <summary>
        /// With takeOwnership, the face objects join this list as they are. Otherwise they go
        /// through AddFaces, which ignores an empty list. A null list gives empty geometry either
        /// way.
        /// </summary>
        public Geometry(List<FlatGeometry> faces, MiviVan.IfcNode representationItem, bool takeOwnership = false)
        {
            if (faces == null)
                return;
            if (takeOwnership)
            {
                AddRange(faces);
            }
            else
            {
                AddFaces(faces, representationItem, 3);
            }
        }

        /// <summary>
        /// Finds where the faces cut the plane without producing any pieces. Each face that both
        /// meets and crosses the plane is walked by Solidify_GenerateSplitsAcrossPlane, and its cap
        /// points, taken two at a time, become edges tagged with that face. Every crossing face
        /// must be a LoopyFace, or the cast throws.
        /// </summary>
        public List<ProductSplitDefinition.Edge> Solidify_SplitFacesLeftRight(in Plane plane,
            BSPUnits units, IDC dc)
        {
            List<ProductSplitDefinition.Edge> unsplitEdges = new List<ProductSplitDefinition.Edge>();
            foreach (FlatGeometry face in this)
            {
                BSPTree.TestOverlaps(in plane, out bool faceIntersectsPlane,
                    out bool faceCrossesPlane, out bool faceToTheLeft, out bool faceToTheRight, face, units);
                bool splitWanted = faceIntersectsPlane && faceCrossesPlane;
                if (splitWanted)
                {
                    List<WideVector3> capPairs = new List<WideVector3>();
                    ((LoopyFace)face).Solidify_GenerateSplitsAcrossPlane(in plane,
                        SplitFlags.AreaTests, units, capPairs, dc);
                    // capPairs holds start and end points alternately, so each step of two reads
                    // one edge.
                    for (int i = 0; i < capPairs.Count; i += 2)
                    {
                        WideVector3 one = capPairs[i], two = capPairs[i + 1];
                        ProductSplitDefinition.Edge edge = new ProductSplitDefinition.Edge(in one, in two, face);
                        unsplitEdges.Add(edge);
                    }
                }
            }
            return unsplitEdges;
        }

        /// <summary>
        /// Splits the geometry into two new face lists. Faces wholly on one side are cloned into
        /// that side, and the rest are cut by GenerateSplitsAcrossPlane, which appends pieces to
        /// both lists and reports cap points. Those points are paired into edges as in
        /// Solidify_SplitFacesLeftRight.
        /// </summary>
        public List<ProductSplitDefinition.Edge> NonCSGSplitFacesLeftRight(
            in Plane plane, out List<FlatGeometry> leftFaces, out List<FlatGeometry> rightFaces, BSPUnits units, IDC dc)
        {
            // Both out lists are fresh Geometry objects, even though the signature types them as
            // List<FlatGeometry>.
            leftFaces = new Geometry();
            rightFaces = new Geometry();
            List<ProductSplitDefinition.Edge> unsplitEdges = new List<ProductSplitDefinition.Edge>();
            foreach (FlatGeometry face in this)
            {
                BSPTree.TestOverlaps(in plane, out bool faceIntersectsPlane,
                     out bool faceCrossesPlane, out bool faceToTheLeft, out bool faceToTheRight, face, units);
                // Left is tested first, so a face reported as both left and right is cloned only
                // to the left.
                if (faceToTheLeft)
                {
                    leftFaces.Add((FlatGeometry)face.Clone());
                }
                else if (faceToTheRight)
                {
                    rightFaces.Add((FlatGeometry)face.Clone());
                }
                else
                {
                    List<WideVector3> capEdges = new List<WideVector3>();
                    face.GenerateSplitsAcrossPlane(in plane,
                        leftFaces, rightFaces, SplitFlags.AreaTests, units, capEdges, dc);
                    for (int i = 0; i < capEdges.Count; i += 2)
                    {
                        WideVector3 one = capEdges[i], two = capEdges[i + 1];
                        ProductSplitDefinition.Edge edge = new ProductSplitDefinition.Edge(in one, in two, face);
                        unsplitEdges.Add(edge);
                    }
                }
            }
            return unsplitEdges;
        }

        /// <summary>
        /// Returns only the pieces of faces that TestOverlaps does not place wholly on one side,
        /// taking the side chosen by keepLeft. Faces lying entirely left or entirely right are not
        /// copied into either result, and no cap points are collected.
        /// </summary>
        public Geometry SplitFaces(in Plane plane, bool keepLeft,
            BSPUnits units, IDC dc)
        {
            Geometry leftFaces = new Geometry();
            Geometry rightFaces = new Geometry();

            foreach (FlatGeometry face in this)
            {
                BSPTree.TestOverlaps(in plane, out bool faceIntersectsPlane,
                     out bool faceCrossesPlane, out bool faceToTheLeft, out bool faceToTheRight, face, units);
                if (!(faceToTheLeft | faceToTheRight))
                {
                    face.GenerateSplitsAcrossPlane(in plane, leftFaces, rightFaces,
                        SplitFlags.AreaTests, units, null, dc);
                }
            }

            return keepLeft ? leftFaces : rightFaces;
        }

        #region Drawing

        /// <summary>
        /// Draws each face's closed outline into the display list, in list order.
        /// </summary>
        public void DrawWireframe(DDC ddc, DisplayList dList)
        {
            foreach (FlatGeometry face in this)
            {
                face.DrawFaceOutline(ddc, dList);
            }
        }

        #endregion

        /// <summary>
        /// Predicts the uniform scale a transform applies. When matrices may be adjusted and any
        /// axis scale differs from 1 by 0.5 or more, it returns 1; otherwise it averages the three
        /// axis scales. Scales (2, 1, 1) with canAdjustMatrices give 1.0, and scales (1.2, 1.1,
        /// 1.0) give 1.1 either way.
        /// </summary>
        public static double ScaleWillBe(in WideMatrix43 o2w, bool canAdjustMatrices = false)
        {
            WideVector3 o2wScale = o2w.PositiveScale;
            if (canAdjustMatrices && ((Math.Abs(o2wScale.X - 1.0) >= 0.5)
                || (Math.Abs(o2wScale.Y - 1.0) >= 0.5) || (Math.Abs(o2wScale.Z - 1.0) >= 0.5)))
            {
                return 1.0;
            }
            return (o2wScale.X + o2wScale.Y + o2wScale.Z) / 3.0;
        }

        // Must try this before BringNearOrigin()
        public void MaybeSetExampleSolarPos(RenderContext context, in WideMatrix43 o2w)
        {
            // Acts only while context.ExampleSolarPosSet is false and the first face has vertices.
            // It takes that face's vertex average and moves it into world space with o2w.
            if (!context.ExampleSolarPosSet && this.Any() && this[0].VertexCount > 0)
            {
                WideVector3 objPos = this[0].AveragePoint();
                context.ProjectExampleSolarPos = o2w.TransformCoord(in objPos);
                context.AnyProjectMeshes = true;
            }
        }

        /// <summary>
        /// Non-mesh variant: it uses the first point instead of a face average and does not set
        /// AnyProjectMeshes.
        /// </summary>
        public static void MaybeSetExampleSolarPosNonMesh(RenderContext context, in WideMatrix43 o2w, WideVector3[] objPoints)
        {
            if (!context.ExampleSolarPosSet && objPoints != null && objPoints.Length > 0)
            {
                context.ProjectExampleSolarPos = o2w.TransformCoord(in objPoints[0]);
            }
        }

        /// <summary>
        /// Shifts all faces so that the context's sample position, taken into object space, lands
        /// at the origin, and returns the shift so callers can undo it or fold it into their
        /// transforms. If earlier geometry already set the sample position, that position is used
        /// rather than one from these faces.
        /// </summary>
        public WideVector3 BringNearOrigin(RenderContext context, in WideMatrix43 w2o, in WideMatrix43 o2w)
        {
            MaybeSetExampleSolarPos(context, in o2w);

            WideVector3 solarPos = context.ProjectExampleSolarPos;
            // This is the negated object-space position: adding it to every vertex moves that
            // position to zero. For example, a sample at object point (500, 20, 0) gives offset
            // (-500, -20, 0).
            WideVector3 offset = -w2o.TransformCoord(in solarPos);

            AddOffset(in offset);
            return offset;
        }
        /// <summary>
        /// Moves every vertex of every face by offset, in place.
        /// </summary>
        public void AddOffset(in WideVector3 offset)
        {
            foreach (FlatGeometry face in this)
            {
                face.AddOffset(in offset);
            }
        }

        /// <summary>
        /// For LoopyFace this multiplies each position, so the scaling is about the object origin
        /// rather than about the faces' centre.
        /// </summary>
        public void Scale(in WideVector3 scale)
        {
            foreach (FlatGeometry face in this)
            {
                face.Scale(in scale);
            }
        }
        /// <summary>
        /// Starts from WideRange3.Empty and grows by each face's box; an empty sequence returns
        /// Empty unchanged.
        /// </summary>
        internal static WideRange3 CalculateBoundingBox(IEnumerable<FlatGeometry> faces)
        {
            WideRange3 obb = WideRange3.Empty;
            foreach (FlatGeometry face in faces)
            {
                WideRange3 fobb = face.BoundingBox;
                obb.Include(in fobb);
            }
            return obb;
        }
        /// <summary>
        /// Deep-copies the faces through Clone and transforms the copies, leaving this geometry
        /// untouched, and carries MultiColoured over. For LoopyFace, Clone copies only positions
        /// and colour, so smoothing-group ends are not carried into the copy.
        /// </summary>
        public Geometry TransformedCopy(in WideMatrix43 transform)
        {
            Geometry copy = new Geometry(Count)
            {
                MultiColoured = MultiColoured
            };
            foreach (FlatGeometry face in this)
            {
                FlatGeometry facecopy = (FlatGeometry)face.Clone();
                facecopy.Transform(in transform);
                copy.Add(facecopy);
            }
            return copy;
        }
        /// <summary>
        /// Transforms the faces in place; unlike TransformedCopy, this keeps each face's own flags.
        /// </summary>
        public void Transform(in WideMatrix43 transform)
        {
            int count = Count;
            for (int i = 0; i < count; i++)
            {
                this[i].Transform(in transform);
            }
        }

        #region Planning support

        /// <summary>
        /// Adds the caller's face objects themselves, transforming them in place first when a
        /// transform is given, so the caller's list sees the moved positions too. A null list is
        /// ignored; an empty one is counted in zeroFacesMsgCount and then ignored.
        /// </summary>
        internal void AddFaces(List<FlatGeometry> faces, MiviVan.IfcNode representationItem, int call, WideMatrix43? transform = default)
        {
            if (faces == null)
                return;
            if (faces.Count == 0)
            {
                zeroFacesMsgCount++;
                return;
            }

            int degenerateFaces = 0;
            foreach (FlatGeometry face in faces)
            {
                if (face.VertexCount == 0)
                {
                    degenerateFaces++;
                }
            }

            // The transform is applied before AddRange, so faces enter the list already in their
            // final positions.
            if (transform.HasValue)
            {
                WideMatrix43 tfm = transform.Value;
                foreach (FlatGeometry face in faces)
                {
                    face.Transform(in tfm);
                }
            }
            AddRange(faces);
        }

        /// <summary>
        /// Shared by all Geometry instances; it counts the empty face lists passed to AddFaces.
        /// </summary>
        static int zeroFacesMsgCount;

        /// <summary>
        /// Moves far-off object coordinates next to the origin, keeping their world positions: the
        /// points lose their centre, which moves into the object-to-world transform (and out of its
        /// inverse). With onlyIfFar, points within ten kilometres-worth of units stay put.
        /// </summary>
        public static void BringObjCoordsNearOrigin(WideVector3[] points, RenderContext context, ref WideMatrix43 worldToObject, ref WideMatrix43 objectToWorld, bool onlyIfFar = true)
        {
            // The centre is the middle of the points' bounding box, not their average.
            var centre = new WideRange3(points.ToList()).Mid;
            if (onlyIfFar && centre.Max3 < 1e4 && -centre.Min3 < 1e4)
                return;
            for (int i = 0; i < points.Length; i++)
                points[i] -= centre;
            // Putting a translation by centre in front of objectToWorld keeps every world
            // position: objectToWorld now receives p - centre and adds centre back first.
            // worldToObject is rebuilt from it so the two stay inverses.
            objectToWorld = WideMatrix43.Translated(centre).Then(objectToWorld);
            worldToObject = objectToWorld.Inverted;
        }

        /// <summary>
        /// Turns each point array into a LoopyFace in the given colour, transformed when a
        /// transform is given. Only faces whose area reaches units.MicronSq are kept.
        /// </summary>
        public void AddFans(List<WideVector3[]> faces, BSPUnits units,
            uint colour, WideMatrix43? transform = default)
        {
            foreach (WideVector3[] poly in faces)
            {
                LoopyFace face = new LoopyFace(poly.ToList(), transform)
                {
                    Colour = colour
                };
                if (face.HasArea(units))
                {
                    Add(face);
                }
            }
        }
        /// <summary>
        /// Works like DrawWireframe but without setting colours. Every face must be a LoopyFace,
        /// because the foreach casts each element.
        /// </summary>
        public void PlaceFaceEdges(DisplayList dList)
        {
            foreach (LoopyFace face in this)
            {
                // One extra slot repeats the first point so the polyline returns to its start; a
                // face with no vertices would throw at index 0.
                Vector3[] polyline = new Vector3[face.undupedVertices.Count + 1];
                int j = 0;
                foreach (Vertex vertex in face.undupedVertices)
                {
                    polyline[j++] = vertex.pos.Narrow;
                }
                polyline[j++] = face.undupedVertices[0].pos.Narrow;
                dList.PlacePolyLine(polyline, closed: true);
            }
        }
        #endregion

        /// <summary>
        /// Emits every face in list order; smoothing-group ends follow each face's flag, so the
        /// face order defines the groups.
        /// </summary>
        public void Emit(MeshEmitter emitter)
        {
            int faceCount = Count;
            for (int i = 0; i < faceCount; i++)
            {
                this[i].Emit(emitter);
            }
        }

        /// <summary>
        /// Each face appends its vertices, plus indices offset by the vertex count so far, giving
        /// one shared index buffer.
        /// </summary>
        public void GetIndicesAndVertices(out List<uint> indices, out List<WideVector3> vertices)
        {
            indices = new List<uint>();
            vertices = new List<WideVector3>();
            int faceCount = Count;
            for (int i = 0; i < faceCount; i++)
            {
                this[i].AddIndicesAndVerticesTo(indices, vertices);
            }
        }
        /// <summary>
        /// Yields the order in which to visit a fan's vertices so they form a strip: 1, 0, then
        /// alternately the next vertex from the front and the next from the back. Five vertices
        /// give 1, 0, 2, 4, 3; four give 1, 0, 2, 3.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<int> FanToStripOrder(int verticesInFace)
        {
            for (int i = 0; i < verticesInFace; i++)
            {
                int ind;
                // Even positions walk forward from vertex 1: i = 4 gives 3.
                if ((i % 2) == 0)
                {
                    ind = (i / 2) + 1;
                }
                else if (i == 1)
                {
                    // Position 1 is the fan centre, vertex 0.
                    ind = 0;
                }
                else
                {
                    // The other odd positions walk backward from the last vertex: i = 3 of 5 gives
                    // 5 - 1 = 4.
                    ind = verticesInFace - (i / 2);
                }
                yield return ind;
            }
        }

        #region Face
        /// <summary>
        /// A flat face stored as one closed loop of corners with a single colour; consecutive
        /// vertices form edges, and the last vertex joins the first.
        /// </summary>
        [Serializable]
        public class LoopyFace : FlatGeometry
        {
            /// <summary>
            /// Opaque white by default.
            /// </summary>
            uint innerColour = 0xFFFFFFFF;

            internal Geometry.VertexList undupedVertices; // Not exposed to outside code

            public override uint Colour
            {
                get { return innerColour; }
                set { innerColour = value; }
            }

            /// <summary>
            /// A plain flag with no side effects. Extrude and ReverseFacesAndSmoothingGroups set
            /// it, and Emit reads it.
            /// </summary>
            public override bool EndsSmoothingGroup { get; set; }
            /// <summary>
            /// Edge i runs from vertex i - 1 to vertex i, so edge 0 is the closing edge from the
            /// last vertex. The face must have at least one vertex.
            /// </summary>
            public override WideLine3[] Edges()
            {
                int vertexCount = undupedVertices.Count;
                WideLine3[] lines = new WideLine3[vertexCount];
                lines[0] = new WideLine3(in undupedVertices[vertexCount - 1].pos, in undupedVertices[0].pos);
                for (int i = 1; i < vertexCount; i++)
                {
                    lines[i] = new WideLine3(in undupedVertices[i - 1].pos, in undupedVertices[i].pos);
                }
                return lines;
            }
            /// <summary>
            /// A loop face is already a single loop, so it yields just one copy of itself.
            /// </summary>
            public override IEnumerable<LoopyFace> TrianglesToLoops(BSPUnits units)
            {
                yield return (LoopyFace)Clone();
            }
            /// <summary>
            /// Faces with no vertices or one vertex are degenerate; otherwise the check returns
            /// false as soon as two neighbouring entries compare unequal.
            /// </summary>
            public override bool Degenerate
            {
                get
                {
                    int countFaces = undupedVertices?.Count ?? 0;
                    for (int i = 1; i < countFaces; i++)
                    {
                        if (undupedVertices[i - 1] != undupedVertices[i])
                        {
                            return false;
                        }
                    }
                    return true;
                }
            }

            /// <summary>
            /// The largest distance of any vertex from the plane; an empty face gives zero.
            /// </summary>
            public override Z MaxAbsDistanceToPlane(in Plane plane)
            {
                Z max = 0.0;
                for (int i = 0; i < undupedVertices.Count; i++)
                {
                    max = Math.Max(max, Math.Abs(plane.SignedDistanceToPoint(in undupedVertices[i].pos)));
                }
                return max;
            }

            /// <summary>
            /// Moves each shared Vertex in place.
            /// </summary>
            public override void AddOffset(in WideVector3 offset)
            {
                int count = undupedVertices.Count;
                for (int i=0; i < count; i++)
                {
                    undupedVertices[i].OffsetBy(in offset);
                }
            }

            public override void Scale(in WideVector3 scale)
            {
                int count = undupedVertices.Count;
                for (int i=0; i < count; i++)
                {
                    undupedVertices[i].Scale(in scale);
                }
            }

            /// <summary>
            /// Faces with three or fewer vertices are left alone. Otherwise, if any vertex lies
            /// more than 0.01 from the face's own plane (the unit loop normal through vertex 0),
            /// every vertex is projected onto that plane.
            /// </summary>
            public void EnsureFlat()
            {
                if (undupedVertices.Count < 4)
                {
                    return;
                }
                Plane plane = Plane;
                foreach (Vertex vertex in undupedVertices)
                {
                    if (Math.Abs(plane.SignedDistanceToPoint(in vertex.pos)) > 0.01)
                    {
                        // One far vertex is enough to project all of them, so the scan stops
                        // there.
                        ProjectOntoPlane(in plane);
                        return;
                    }
                }
            }
            /// <summary>
            /// Positions are replaced inside the existing Vertex objects, so anything sharing them
            /// sees the move.
            /// </summary>
            internal override void Transform(in WideMatrix43 transform)
            {
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    undupedVertices[i].pos = transform.TransformCoord(in undupedVertices[i].pos);
                }
            }
            /// <summary>
            /// Same as the overload above but for a full 4x4 matrix; this one is not an override.
            /// </summary>
            internal void Transform(in WideMatrix44 transform)
            {
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    undupedVertices[i].pos = transform.TransformCoord(in undupedVertices[i].pos);
                }
            }

            #region Bounding Box
            /// <summary>
            /// Grows obb by each vertex moved by objectRotation, working in narrowed
            /// single-precision vectors.
            /// </summary>
            public override void AddTransformedToBoundingBox(in Matrix44 objectRotation, ref Range3 obb)
            {
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    Vector3 objectCoord = objectRotation.TransformCoord(undupedVertices[i].pos.Narrow);
                    obb.Include(in objectCoord);
                }
            }

            /// <summary>
            /// Double-precision counterpart of the overload above.
            /// </summary>
            public override void AddTransformedToBoundingBox(in WideMatrix43 objectRotation, ref WideRange3 obb)
            {
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    WideVector3 objectCoord = objectRotation.TransformCoord(in undupedVertices[i].pos);
                    obb.Include(in objectCoord);
                }
            }
            #endregion

            /// <summary>
            /// An empty face with room for capacity vertices; AddVertex fills it during splitting.
            /// </summary>
            public LoopyFace(int capacity = 4)
            {
                undupedVertices = new Geometry.VertexList(capacity);
            }
            /// <summary>
            /// A face through the points in order, each first moved by the transform when one is given.
            /// </summary>
            public LoopyFace(List<WideVector3> points, WideMatrix43? transform = null)
            {
                undupedVertices = new Geometry.VertexList(points.Count);
                foreach (var point in points)
                    undupedVertices.Add(new Vertex(transform.TransformCoord(in point)));
            }

            public bool HasArea(BSPUnits units) => !TooLittleArea(units);

            /// <summary>
            /// Mean of the vertex positions; an empty face returns zero instead of dividing by
            /// zero.
            /// </summary>
            public override WideVector3 AveragePoint()
            {
                var sum = WideVector3.Zero;
                foreach (Vertex vertex in undupedVertices)
                    sum += vertex.pos;
                return undupedVertices.Count == 0 ? sum : sum * (1.0 / undupedVertices.Count);
            }

            /// <summary>
            /// The normal of the loop taken in vertex order (Newell's method, so also right for
            /// slightly bent loops); its length is twice the area unless unit is asked for.
            /// </summary>
            public override WideVector3 Normal(bool unit = true)
            {
                GetNormal(out WideVector3 normal, unit);
                return normal;
            }

            /// <summary>
            /// False when the loop has no area to give a direction (the normal is then zero).
            /// </summary>
            public bool GetNormal(out WideVector3 normal, bool unit)
            {
                // Sums edge cross terms over every edge, including the closing one. Worked
                // example: the square (0,0,0), (1,0,0), (1,1,0), (0,1,0) gives (0, 0, 2), which is
                // twice its area and points along +Z for this anticlockwise order.
                normal = WideVector3.Zero;
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    ref WideVector3 a = ref undupedVertices[i].pos;
                    ref WideVector3 b = ref undupedVertices[(i + 1) % count].pos;
                    normal.X += (a.Y - b.Y) * (a.Z + b.Z);
                    normal.Y += (a.Z - b.Z) * (a.X + b.X);
                    normal.Z += (a.X - b.X) * (a.Y + b.Y);
                }
                double lengthSquared = normal.LengthSquared;
                // A NaN length squared, which comes from NaN coordinates, is treated like a zero
                // normal.
                if (lengthSquared == 0 || double.IsNaN(lengthSquared))
                    return false;
                if (unit)
                    normal = normal.Normalized;
                return true;
            }

            /// <summary>
            /// The prism swept by moving this face depth along the direction: the face itself, the
            /// moved copy as lid (when asked for), and one quad per edge, all wound the way this
            /// face is wound towards the solid. Sides end their smoothing groups unless smooth.
            /// </summary>
            public override Geometry Extrude(double depth, in WideVector3 extrudeDirection, bool addLid = true, bool smooth = false)
            {
                // A negative depth flips offset, and the floor test below copes with either
                // direction.
                var offset = extrudeDirection * depth;
                var floor = (LoopyFace)Clone();
                // Winds the floor so its normal points along offset. A floor with no area has a
                // zero normal and is left as it is.
                if (floor.Normal(false).Dot(offset) < 0)
                    floor.Reverse();
                // The floor closes its own smoothing group, so it is never smoothed into the
                // sides.
                floor.EndsSmoothingGroup = true;
                var geometry = new Geometry { floor };
                int count = floor.undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    var a = floor.undupedVertices[i].pos;
                    var b = floor.undupedVertices[(i + 1) % count].pos;
                    // Side quad over edge a to b, with the face's colour. The floor and lid are
                    // clones and carry the colour too.
                    geometry.Add(new LoopyFace(a, a + offset, b + offset, b) { Colour = Colour, EndsSmoothingGroup = !smooth });
                }
                if (addLid)
                {
                    // The lid is the floor turned over and moved by offset, so it faces the
                    // opposite way from the floor.
                    var lid = (LoopyFace)floor.Reversed;
                    lid.AddOffset(in offset);
                    lid.EndsSmoothingGroup = true;
                    geometry.Add(lid);
                }
                return geometry;
            }

            /// <summary>
            /// The loop round points lying in the plane, given in any order: sorted by their angle
            /// round their centre, wound so that the loop's normal agrees with the plane's.
            /// </summary>
            public static LoopyFace FromUnsortedCoplanarVertices(in Plane plane, WideVector3[] points, uint colour)
            {
                // u and v span the plane, and angles round the centre are measured in that basis.
                plane.Normal.GetExampleTangents(out WideVector3 u, out WideVector3 v);
                var centre = WideVector3.Zero;
                foreach (var p in points)
                    centre += p;
                centre = centre * (1.0 / points.Length);
                // Sorting by angle gives a loop that goes round the centre once. Whether it turns
                // with or against the plane's normal depends on u and v, so the check below
                // settles the winding.
                var sorted = points.OrderBy(p => Math.Atan2((p - centre).Dot(v), (p - centre).Dot(u))).ToList();
                var face = new LoopyFace(sorted) { Colour = colour };
                if (face.Normal(false).Dot(plane.Normal) < 0)
                    face.Reverse();
                return face;
            }

            /// <summary>
            /// Three separate Vertex objects, all at the origin, in opaque white; the face's area
            /// is zero.
            /// </summary>
            public static LoopyFace DegenerateTriangle()
            {
                WideVector3 origin = new WideVector3();
                return new LoopyFace(in origin, in origin, in origin, colour: 0xFFFFFFFF);
            }
            /// <summary>
            /// XY extent of the vertices; it needs at least one vertex.
            /// </summary>
            public WideRange2 RangeXY
            {
                get
                {
                    WideVector2 xy = undupedVertices[0].pos.XY;
                    WideRange2 range = new WideRange2(in xy);
                    int count = undupedVertices.Count;
                    for (int i = 1; i < count; i++)
                    {
                        xy = undupedVertices[i].pos.XY;
                        range.Include(in xy);
                    }
                    return range;
                }
            }
            /// <summary>
            /// 3D extent grown from vertex 0; it needs at least one vertex.
            /// </summary>
            public WideRange3 Range
            {
                get
                {
                    WideRange3 range = new WideRange3(in undupedVertices[0].pos);
                    int count = undupedVertices.Count;
                    for (int i = 1; i < count; i++)
                    {
                        range.Include(in undupedVertices[i].pos);
                    }
                    return range;
                }
            }
            /// <summary>
            /// Triangle constructor; colour defaults to opaque white.
            /// </summary>
            public LoopyFace(in WideVector3 a, in WideVector3 b, in WideVector3 c, uint colour = 0xFFFFFFFF)
            {
                undupedVertices = new Geometry.VertexList
                {
                    new Vertex(in a),
                    new Vertex(in b),
                    new Vertex(in c)
                };
                Colour = colour;
            }
            /// <summary>
            /// Quad constructor; the colour stays at the field default of opaque white.
            /// </summary>
            public LoopyFace(in WideVector3 a, in WideVector3 b, in WideVector3 c, in WideVector3 d)
            {
                undupedVertices = new Geometry.VertexList
                {
                    new Vertex(in a),
                    new Vertex(in b),
                    new Vertex(in c),
                    new Vertex(in d)
                };
            }
            /// <summary>
            /// Copies positions into new Vertex objects, so the clone shares no vertices with this
            /// face. Only Colour is copied: EndsSmoothingGroup starts false on the clone.
            /// </summary>
            public override object Clone()
            {
                return new LoopyFace(undupedVertices.Select(vertex => vertex.pos).ToList())
                {
                    Colour = Colour
                };
            }
            /// <summary>
            /// Plane can throw for loops without a usable normal, so the catch substitutes an
            /// all-NaN plane and the text can still be built.
            /// </summary>
            public override string ToString()
            {
                Plane plane;
                try
                {
                    plane = Plane;
                }
                catch
                {
                    Vector4 nan = new Vector4 { X = float.NaN, Y = float.NaN, Z = float.NaN, W = float.NaN };
                    plane = new Plane(nan);
                }
                StringBuilder sb = new StringBuilder(
                    undupedVertices.Count + " edges, plane " + plane);
                foreach (Vertex pt in undupedVertices)
                {
                    sb
                        .Append(", F[")
                        .Append(pt.pos.X)
                        .Append(", ")
                        .Append(pt.pos.Y)
                        .Append(", ")
                        .Append(pt.pos.Z)
                        .Append(']');
                }
                return sb.ToString();
            }
            /// <summary>
            /// Flattens the face onto its own plane through vertex 0.
            /// </summary>
            public override void StickToPlane()
            {
                ProjectOntoPlane(Plane);
            }
            /// <summary>
            /// Replaces each position with its projection, inside the existing Vertex objects.
            /// </summary>
            public override void ProjectOntoPlane(in Plane plane)
            {
                for (int i = 0; i < undupedVertices.Count; i++)
                {
                    undupedVertices[i].pos = plane.ProjectPointOnto(in undupedVertices[i].pos);
                }
            }
            /// <summary>
            /// Six times the signed volume between this face and the apex, summed over fan
            /// triangles (0, i, i-1) in the same order Emit uses. A quad yields two tetrahedra and
            /// a triangle one. Faces with fewer than three vertices yield zero but still need
            /// vertex 0 to exist.
            /// </summary>
            public override Z SignedTetrahedronVolumeX6(in WideVector3 convergencePoint)
            {
                int borderSize = undupedVertices.Count;
                Z z = 0;
                ref WideVector3 first = ref undupedVertices[0].pos;
                for (int i = 2; i < borderSize; i++)
                {
                    ref WideVector3 son = ref undupedVertices[i].pos;
                    ref WideVector3 brother = ref undupedVertices[i - 1].pos;
                    z += WideVector3.SignedVolumeOfTetrahedronX6(in first, in son, in brother, in convergencePoint);
                }
                return z;
            }

            #region Emitting
            public override WideRange3 BoundingBox
            {
                get { return new Apex.WideRange3(undupedVertices); }
            }

            /// <summary>
            /// Fans from vertex 0 with triangles (0, i, i-1), which reverses the loop's own order:
            /// a quad 0-1-2-3 emits (0,2,1) and (0,3,2). When the flag is set, the smoothing group
            /// ends after this face's triangles.
            /// </summary>
            public override void Emit(MeshEmitter emitter)
            {
                for (int i = 2; i < undupedVertices.Count; i++)
                {
                    emitter.AddTriangle(
                        in undupedVertices[0].pos, in undupedVertices[i].pos, in undupedVertices[i - 1].pos,
                        Colour);
                }
                if (EndsSmoothingGroup)
                {
                    emitter.EndSmoothingGroup();
                }
            }

            /// <summary>
            /// Appends vertices after those already present, so indices start at the current count.
            /// With 10 vertices already present, a quad adds indices 10, 12, 11, 10, 13, 12 and
            /// then its 4 positions.
            /// </summary>
            public override void AddIndicesAndVerticesTo(List<uint> indicesSoFar, List<WideVector3> verticesSoFar)
            {
                int vertexSoFar = verticesSoFar.Count;
                int verts = undupedVertices.Count;

                for (int i = 2; i < verts; i++)
                {
                    indicesSoFar.Add((uint)vertexSoFar);
                    indicesSoFar.Add((uint)(vertexSoFar + i));
                    indicesSoFar.Add((uint)(vertexSoFar + i - 1));
                }
                for (int i = 0; i < verts; i++)
                {
                    verticesSoFar.Add(undupedVertices[i].pos);
                }
            }

            #endregion

            /// <summary>
            /// Unlike Emit, this keeps the loop's order with triangles (0, i-1, i). Each triangle
            /// takes this face's colour.
            /// </summary>
            public IEnumerable<LoopyFace> FanTriangles()
            {
                for (int i = 2; i < undupedVertices.Count; i++)
                {
                    yield return new LoopyFace(
                        in undupedVertices[0].pos,
                        in undupedVertices[i - 1].pos,
                        in undupedVertices[i].pos, colour: 0xFFFFFFFF)
                    {
                        Colour = Colour
                    };
                }
            }
            /// <summary>
            /// Returns the shared Vertex object itself, not a copy.
            /// </summary>
            public override Vertex RandomVertex()
            {
                return undupedVertices[rnd.Next(undupedVertices.Count)];
            }

            /// <summary>
            /// When true, outlines get random opaque colours instead of the face colour.
            /// </summary>
            static bool randomColours = false;
            internal override void DrawFaceOutline(DDC ddc, DisplayList dList)
            {
                if (randomColours)
                {
                    // 0xFF000000 makes the colour opaque, and the low 24 bits come from a random
                    // value up to 16777215, which is 0xFFFFFF.
                    ddc.Colour(0xFF000000 | (uint)(rnd.NextDouble() * 16777215));
                }
                else
                {
                    ddc.Colour(Colour);
                }
                Vector3[] polyline = new Vector3[undupedVertices.Count + 1];
                int j = 0;
                foreach (Vertex vertex in undupedVertices)
                {
                    polyline[j++] = vertex.pos.Narrow;
                }
                polyline[j++] = undupedVertices[0].pos.Narrow;
                dList.PlacePolyLine(polyline, closed: true);
            }
            /// <summary>
            /// Creates the face on first use, so a side that never receives a vertex stays null and
            /// the caller skips it.
            /// </summary>
            internal static void AddVertex(ref LoopyFace face, uint faceColour, in WideVector3 pos)
            {
                if (face == null)
                {
                    face = new LoopyFace { Colour = faceColour };
                }
                face.undupedVertices.Add(new Vertex(in pos));
            }
            #region Area
            /// <summary>
            /// Half the sum of doubled unsigned fan-triangle areas from vertex 0. A 2 by 1
            /// rectangle gives doubled areas 2 and 2, so the result is 4 * 0.5 = 2. Because the
            /// terms are unsigned, the winding does not matter.
            /// </summary>
            public override Z Area
            {
                get
                {
                    Z area = 0;
                    for (int i = 2; i < undupedVertices.Count; i++)
                    {
                        area += WideTriangle3.UnsignedAreaX2(
                            in undupedVertices[0].pos, in undupedVertices[i - 1].pos, in undupedVertices[i].pos);
                    }
                    return area * 0.5;
                }
            }
            /// <summary>
            /// True when the area is below units.MicronSq. HasArea is its negation, and the
            /// splitters use it to drop slivers.
            /// </summary>
            public bool TooLittleArea(BSPUnits units)
            {
                double area = Area;
                if (area < units.MicronSq)
                {
                    return true;
                }
                return false;
            }
            #endregion

            /// <summary>
            /// True when any fan triangle touches the sphere; each test works on a fresh copy of
            /// the sphere value.
            /// </summary>
            public override bool IntersectsSphere(in WideSphere sphere)
            {
                for (int i = 2; i < undupedVertices.Count; i++)
                {
                    WideSphere copy = sphere;
                    if (copy.IntersectsTriangle(in undupedVertices[0].pos,
                        in undupedVertices[i - 1].pos, in undupedVertices[i].pos))
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Walks the loop once, as GenerateSplitsAcrossPlane does, but builds no pieces. It
            /// counts edges that cross the plane and, when capPairs is given, appends the points
            /// where the loop enters or leaves it. Under AreaTests, faces below the micron area are
            /// ignored. A loop crossing more than twice is tessellated through dc and its triangles
            /// are walked instead, so dc must not be null in that case.
            /// </summary>
            public void Solidify_GenerateSplitsAcrossPlane(in Plane plane, SplitFlags flags, BSPUnits units,
                List<WideVector3> capPairs, IDC dc)
            {
                if ((flags & SplitFlags.AreaTests) != 0)
                {
                    if (TooLittleArea(units))
                    {
                        return;
                    }
                }

                int intersections = 0;
                bool reallyWantSplit = false,
                    reallyWantingNonSplitToFail = false; // Non-split only allowed if these are equal, e.g. in left-only

                // The walk must start at a vertex clearly on the right, with distance below
                // -PlaneThickness, so that cap points come in matching start and end order. It
                // tries the last vertex, then earlier ones. If none qualifies, cap collection is
                // turned off for this face by nulling the local capPairs, which leaves the
                // caller's list alone.
                int lastStartedLeftAt = VertexCount - 1;
                ref WideVector3 vinitialCandidate = ref undupedVertices[lastStartedLeftAt].pos;
                double diffComparedInitialCandidate = plane.SignedDistanceToPoint(in vinitialCandidate);
                if (capPairs != null)
                {
                    while (diffComparedInitialCandidate >= -units.PlaneThickness)
                    {
                        if (lastStartedLeftAt == 0)
                        {
                            capPairs = null;
                            break;
                        }
                        --lastStartedLeftAt;
                        ref WideVector3 vinitial = ref undupedVertices[lastStartedLeftAt].pos;
                        diffComparedInitialCandidate = plane.SignedDistanceToPoint(in vinitial);
                    }
                }
                int vertexCount = VertexCount;
                // The walk visits vertices from the one after the start, round to the start
                // itself, handling the edge from the old vertex to the new one at each step.
                int lastStartedLeftAt_CopyForCaps = lastStartedLeftAt;
                List<WideVector3> capPoints = new List<WideVector3>();
                for (int i = 0; i < vertexCount; i++)
                {
                    // With 5 vertices and the start at 3, vindex runs 4, 0, 1, 2, 3.
                    int vindex = (lastStartedLeftAt_CopyForCaps + i + 1) % vertexCount;
                    Vertex vold = undupedVertices[lastStartedLeftAt];
                    Vertex vnew = undupedVertices[vindex];
                    // z is the old vertex's distance, carried over from the previous step, so each
                    // vertex is measured only once.
                    double z = diffComparedInitialCandidate;
                    double z2 = plane.SignedDistanceToPoint(in vnew.pos);

                    // Despite the names, this line classifies the old vertex: newLeading means it
                    // lies left (above PlaneThickness), and oldTrailingLeft means it lies right.
                    // The next line does the same for the new vertex.
                    bool newLeading = z > units.PlaneThickness, oldTrailingLeft = z < -units.PlaneThickness;
                    bool newFollowing = z2 > units.PlaneThickness, oldTrailingRight = z2 < -units.PlaneThickness;

                    // Being within PlaneThickness on either side counts as lying on the plane.
                    bool oldTrailingIsOnPlane = !(newLeading || oldTrailingLeft);
                    // Only strict crossings count, left to right or right to left; an edge that
                    // merely touches the plane at a vertex does not.
                    bool newTrailedLeading = newLeading && oldTrailingRight;
                    bool oldTrailedLeading = oldTrailingLeft && newFollowing;

                    if (capPairs != null)
                    {
                        if (oldTrailingIsOnPlane)
                        {
                            // On-plane vertices are cap points themselves, because the plane
                            // passes through them.
                            capPoints.Add(vold.pos);
                        }
                    }

                    reallyWantSplit = reallyWantSplit || newLeading;
                    reallyWantingNonSplitToFail = reallyWantingNonSplitToFail || oldTrailingLeft;

                    if (newTrailedLeading || oldTrailedLeading)
                    {
                        // tt is the fraction along the edge from old to new where
                        // ParametricLineIntersect places the crossing. A strict crossing always
                        // has one, which the assert checks in debug builds.
                        double? tt = Apex.Plane.ParametricLineIntersect(z, z2, 1e-8);
                        System.Diagnostics.Debug.Assert(tt != null);
                        WideVector3 cmid = vold.pos.Lerp(in vnew.pos, tt.Value);

                        ++intersections;

                        if (capPairs != null)
                        {
                            capPoints.Add(cmid);
                        }
                    }

                    lastStartedLeftAt = vindex;
                    diffComparedInitialCandidate = z2;
                }
                if (capPairs != null)
                {
                    // Cap points are only kept when they pair up into start/end edges. With an odd
                    // count no edge can be formed, so the whole face adds nothing to capPairs. With
                    // more than two crossings only the tessellated triangles below add them.
                    if (capPoints.Count % 2 == 0 && intersections <= 2)
                    {
                        capPairs.AddRange(capPoints);
                    }
                }
                // More than two crossings means the loop is not convex. A triangle crosses a plane
                // at most twice, so the tessellated triangles are split instead.
                if (intersections > 2)
                {
                    // Tessellates the loop as one contour in its own plane, producing a fresh
                    // triangle soup.
                    dc.StartTess3((uint)undupedVertices.Count, 0, false, Plane.Normal);
                    dc.AddTessContour3(undupedVertices.Select(v => v.pos).ToArray(), (uint)undupedVertices.Count);
                    FlatTriangleSoup flattened = new FlatTriangleSoup(colouredFaces: false,
                        initialCapacity: 9);
                    dc.EndTess(flattened);

                    // The piece lists here are throwaway: only capPairs, unless it was nulled
                    // above, gathers anything from the triangles.
                    flattened.GenerateSplitsAcrossPlane(in plane, new List<FlatGeometry>(),
                        new List<FlatGeometry>(), flags, units, capPairs, dc);
                }
            }

            /// <summary>
            /// Cuts the loop by the plane into a left piece and a right piece, appending each to
            /// its list when it has area, and optionally records the loop's entry and exit points
            /// in capPairs. Under AreaTests, faces below the micron area are dropped. Loops that
            /// cross the plane more than twice are tessellated through dc and split triangle by
            /// triangle.
            /// </summary>
            public override void GenerateSplitsAcrossPlane(in Plane plane, List<FlatGeometry> leftFacesSoFar, List<FlatGeometry> rightFacesSoFar,
                SplitFlags flags, BSPUnits units, List<WideVector3> capPairs = null, IDC dc = null)
            {
                bool sphereIntersects = false;
                // With the BSP debug sphere on, a face touching it records this plane in the debug
                // output.
                if (BSPTree.useDebugSphere && IntersectsSphere(in BSPTree.debugSphereObjSpace))
                {
                    sphereIntersects = true;
                    BSPTree.AddRelevantPlaneToDebug(in plane);
                }
                if ((flags & SplitFlags.AreaTests) != 0)
                {
                    if (TooLittleArea(units))
                    {
                        return;
                    }
                }

                LoopyFace leftFace = null, rightFace = null;
                int intersections = 0;
                bool reallyWantSplit = false,
                    reallyWantingNonSplitToFail = false; // Non-split only allowed if these are equal, e.g. in left-only

                // The start choice and the cap rules are the same as in
                // Solidify_GenerateSplitsAcrossPlane.
                int lastStartedLeftAt = VertexCount - 1;
                ref WideVector3 vinitialCandidate = ref undupedVertices[lastStartedLeftAt].pos;
                double diffComparedInitialCandidate = plane.SignedDistanceToPoint(in vinitialCandidate);
                if (capPairs != null)
                {
                    while (diffComparedInitialCandidate >= -units.PlaneThickness)
                    {
                        if (lastStartedLeftAt == 0)
                        {
                            capPairs = null;
                            break;
                        }
                        --lastStartedLeftAt;
                        ref WideVector3 vinitial = ref undupedVertices[lastStartedLeftAt].pos;
                        diffComparedInitialCandidate = plane.SignedDistanceToPoint(in vinitial);
                    }
                }
                int vertexCount = VertexCount;
                int lastStartedLeftAt_CopyForCaps = lastStartedLeftAt;
                List<WideVector3> capPoints = new List<WideVector3>();
                for (int i = 0; i < vertexCount; i++)
                {
                    int vindex = (lastStartedLeftAt_CopyForCaps + i + 1) % vertexCount;
                    Vertex vold = undupedVertices[lastStartedLeftAt];
                    Vertex vnew = undupedVertices[vindex];
                    double z = diffComparedInitialCandidate;
                    double z2 = plane.SignedDistanceToPoint(in vnew.pos);

                    bool newLeading = z > units.PlaneThickness, oldTrailingLeft = z < -units.PlaneThickness;
                    bool newFollowing = z2 > units.PlaneThickness, oldTrailingRight = z2 < -units.PlaneThickness;

                    bool oldTrailingIsOnPlane = !(newLeading || oldTrailingLeft);
                    bool newTrailedLeading = newLeading && oldTrailingRight;
                    bool oldTrailedLeading = oldTrailingLeft && newFollowing;

                    // The left piece gets the old vertex unless it lies strictly right, and the
                    // right piece gets it unless it lies strictly left, so on-plane vertices go to
                    // both pieces. A null leftFacesSoFar means no left piece is built.
                    if (!oldTrailingLeft && leftFacesSoFar != null)
                    {
                        AddVertex(ref leftFace, Colour, in vold.pos);
                    }
                    if (!newLeading)
                    {
                        AddVertex(ref rightFace, Colour, in vold.pos);
                    }
                    if (capPairs != null)
                    {
                        if (oldTrailingIsOnPlane)
                        {
                            capPoints.Add(vold.pos);
                        }
                    }

                    reallyWantSplit = reallyWantSplit || newLeading;
                    reallyWantingNonSplitToFail = reallyWantingNonSplitToFail || oldTrailingLeft;

                    // The crossing point ends one piece's run and starts the other's, so it joins
                    // both. Example: distances -1, -1, +1, +1 for v0 to v3 give a left piece v3,
                    // c(3→0), c(1→2), v2 and a right piece c(3→0), v0, v1, c(1→2).
                    if (newTrailedLeading || oldTrailedLeading)
                    {
                        double? tt = Apex.Plane.ParametricLineIntersect(z, z2, 1e-8);
                        System.Diagnostics.Debug.Assert(tt != null);
                        WideVector3 cmid = vold.pos.Lerp(in vnew.pos, tt.Value);

                        ++intersections;

                        if (leftFacesSoFar != null)
                        {
                            AddVertex(ref leftFace, Colour, in cmid);
                        }
                        AddVertex(ref rightFace, Colour, in cmid);
                        if (capPairs != null)
                        {
                            capPoints.Add(cmid);
                        }
                    }

                    lastStartedLeftAt = vindex;
                    diffComparedInitialCandidate = z2;
                }
                if (capPairs != null)
                {
                    if (capPoints.Count % 2 == 0 && intersections <= 2)
                    {
                        capPairs.AddRange(capPoints);
                    }
                }
                // A piece is kept when it has area, or when Allow1DTris is set and the piece has
                // just two vertices.
                if (leftFace != null && intersections <= 2)
                {
                    if (leftFace.HasArea(units)
                        || (((flags & SplitFlags.Allow1DTris) != 0) && (leftFace.VertexCount == 2)))
                    {
                        leftFacesSoFar.Add(leftFace);
                    }
                }
                if (rightFace != null && intersections <= 2)
                {
                    if (rightFace.HasArea(units)
                        || (((flags & SplitFlags.Allow1DTris) != 0) && (rightFace.VertexCount == 2)))
                    {
                        rightFacesSoFar.Add(rightFace);
                    }
                }
                // With more than two crossings the fan-built pieces above are not added, and only
                // the triangle pieces go to the output lists. The tessellated pieces receive the
                // cap points.
                if (intersections > 2)
                {
                    dc.StartTess3((uint)undupedVertices.Count, 0, false, Plane.Normal);
                    dc.AddTessContour3(undupedVertices.Select(v => v.pos).ToArray(), (uint)undupedVertices.Count);
                    FlatTriangleSoup flattened = new FlatTriangleSoup(colouredFaces: false,
                        initialCapacity: 9);
                    dc.EndTess(flattened);

                    // Here the triangle pieces go straight into the caller's lists.
                    flattened.GenerateSplitsAcrossPlane(in plane, leftFacesSoFar,
                        rightFacesSoFar, flags, units, capPairs, dc);
                }
            }
            /// <summary>
            /// Area of the loop, found from its projection onto the coordinate plane that drops the
            /// normal's largest component and scaled back up by |normal| over that component. The
            /// sign comes from the winding relative to normal, and at least two vertices are
            /// needed. Example: the unit square (0,0,0), (1,0,0), (1,1,0), (0,1,0) with normal
            /// (0,0,1) sums to 2 and returns 2 * 0.5 / 1 = 1.
            /// </summary>
            public double SignedArea(in WideVector3 normal, bool unitNormal = false)
            {
                WideVector3 anorm = normal.Abs;
                double sum = 0.0;
                int vertexCount = undupedVertices.Count;
                int previous = vertexCount - 1;
                int older = previous - 1;
                // Ties fall through: when |X| equals |Y| and both exceed |Z|, the Y branch is
                // used.
                if (anorm.X > anorm.Y && anorm.X > anorm.Z)
                {
                    for (int i = 0; i < vertexCount; ++i)
                    {
                        // Shoelace term in Y and Z: each vertex's coordinate times the difference
                        // of its neighbours' other coordinates, which is why older and previous
                        // trail i by two and one.
                        sum += undupedVertices[previous].pos.Y * (undupedVertices[i].pos.Z - undupedVertices[older].pos.Z);
                        older = previous;
                        previous = i;
                    }
                    double scale;
                    // With unitNormal the length is taken as 1, which saves a square root.
                    if (!unitNormal)
                    {
                        scale = normal.Length * 0.5;
                    }
                    else
                    {
                        scale = 0.5;
                    }
                    sum = (sum * scale) / normal.X;
                }
                else if (anorm.Y > anorm.Z)
                {
                    for (int i = 0; i < vertexCount; ++i)
                    {
                        sum += undupedVertices[previous].pos.Z * (undupedVertices[i].pos.X - undupedVertices[older].pos.X);
                        older = previous;
                        previous = i;
                    }
                    double scale;
                    if (!unitNormal)
                    {
                        scale = normal.Length * 0.5;
                    }
                    else
                    {
                        scale = 0.5;
                    }
                    sum = (sum * scale) / normal.Y;
                }
                else
                {
                    for (int i = 0; i < vertexCount; ++i)
                    {
                        sum += undupedVertices[previous].pos.X * (undupedVertices[i].pos.Y - undupedVertices[older].pos.Y);
                        older = previous;
                        previous = i;
                    }
                    double scale;
                    if (!unitNormal)
                    {
                        scale = normal.Length * 0.5;
                    }
                    else
                    {
                        scale = 0.5;
                    }
                    sum = (sum * scale) / normal.Z;
                }
                return sum;
            }
            /// <summary>
            /// The array holds the face's own Vertex objects, so changing pos through it changes
            /// this face.
            /// </summary>
            public override VertexArray VertexPositions()
            {
                int count = undupedVertices.Count;
                Vertex[] verts = new Vertex[count];
                for (int i = 0; i < count; i++)
                {
                    verts[i] = undupedVertices[i];
                }
                return new VertexArray(verts);
            }
            /// <summary>
            /// Sets each flag when any vertex lies beyond PlaneThickness on that side, and stops
            /// once both are seen. Vertices within the plane's thickness set neither flag, so a
            /// face lying in the plane reports both as false.
            /// </summary>
            public override void ClassifyVertices(in Plane plane, out bool coversLeft,
                out bool coversRight, BSPUnits units)
            {
                coversLeft = false;
                coversRight = false;
                int count = undupedVertices.Count;
                for (int i = 0; i < count; i++)
                {
                    bool left, right;
                    double sdtp = plane.SignedDistanceToPoint(in undupedVertices[i].pos);
                    left = sdtp > units.PlaneThickness;
                    coversLeft |= left;
                    right = sdtp < -units.PlaneThickness;
                    coversRight |= right;
                    if (coversLeft && coversRight)
                    {
                        return;
                    }
                }
            }

            /// <summary>
            /// Returns a reference into the vertex, so writing through it moves that corner.
            /// </summary>
            public ref WideVector3 pos(int i)
            {
                return ref undupedVertices[i].pos;
            }

            public WideVector3 UnitNormal { get { return Normal(unit: true); } }

            /// <summary>
            /// The edge from vertex 0 to vertex 1; a one-vertex face gives vertex 0 to itself.
            /// </summary>
            public override void FirstExternalEdge(out Vertex from, out Vertex to)
            {
                int ind = 0;
                from = undupedVertices[ind];
                to = undupedVertices[(ind + 1) % undupedVertices.Count];
            }
            /// <summary>
            /// Every loop vertex starts an edge, so this always returns true; when ind is the last
            /// index, the closing edge is chosen. An empty face throws.
            /// </summary>
            public override bool RandomExternalEdge(out Vertex from, out Vertex to, Random rnd)
            {
                int ind = rnd.Next(undupedVertices.Count);
                from = undupedVertices[ind];
                to = undupedVertices[(ind + 1) % undupedVertices.Count];
                return true;
            }
            /// <summary>
            /// Reverses the order in place, which flips Normal and the winding used by Emit and the
            /// volume sum.
            /// </summary>
            public override void Reverse()
            {
                undupedVertices.Reverse();
            }
            public override int VertexCount
            {
                get { return undupedVertices.Count; }
            }
            /// <summary>
            /// A new face with the positions in reverse order and this face's colour; unlike
            /// Reverse, it leaves this face unchanged.
            /// </summary>
            public override FlatGeometry Reversed
            {
                get
                {
                    return new Geometry.LoopyFace(undupedVertices.Select(vertex => vertex.pos).Reverse().ToList())
                    {
                        Colour = Colour
                    };
                }
            }

            /// <summary>
            /// Unit loop normal through vertex 0; use GetPlane when the loop may have no area.
            /// </summary>
            public override Plane Plane
            {
                get
                {
                    WideVector3 normal = Normal(unit: true);
                    return new Plane(normal, undupedVertices[0].pos, false);
                }
            }

            /// <summary>
            /// Unlike Plane, returns null instead of throwing for irregular polygons
            /// </summary>
            public override Plane? GetPlane()
            {
                if (!GetNormal(out WideVector3 normal, true))
                {
                    return null;
                }
                return new Plane(normal, undupedVertices[0].pos, false /*unitNormal*/);
            }
            /// <summary>
            /// Returns t for the first fan triangle the ray hits, or null when it hits none.
            /// </summary>
            internal override double? IntersectsLine(in WideVector3 start, in WideVector3 direction)
            {
                for (int i = 2; i < undupedVertices.Count; i++)
                {
                    double t;
                    if (WideVector3.IntersectTriangle(
                        in start, in direction, in undupedVertices[0].pos,
                        in undupedVertices[i - 1].pos, in undupedVertices[i].pos, out t))
                    {
                        return t;
                    }
                }
                return null;
            }
            /// <summary>
            /// Starting last at the final vertex makes the first step measure the closing edge. The
            /// result is a squared length, zero for an empty face.
            /// </summary>
            internal override double LongestSideSquared()
            {
                double maxSquaredLength = 0.0;
                int vertexCount = undupedVertices.Count;
                int last = vertexCount - 1;
                for (int i = 0; i < vertexCount; ++i)
                {
                    double squaredDistance = undupedVertices[i].pos.DistanceSquared(in undupedVertices[last].pos);
                    if (squaredDistance > maxSquaredLength)
                    {
                        maxSquaredLength = squaredDistance;
                    }
                    last = i;
                }
                return maxSquaredLength;
            }
        }
        #endregion Face

        #region Vertex Stuff

        /// <summary>
        /// A corner held by reference: faces and VertexArray share these objects, and every
        /// position edit changes pos in place.
        /// </summary>
        [Serializable]
        public class Vertex
        {
            public Vertex(in WideVector3 pos)
            {
                this.pos = pos;
            }
            internal WideVector3 pos;
            /// <summary>
            /// Keeps the default hash, which is tied to the object rather than to its position.
            /// </summary>
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            public override string ToString()
            {
                return pos.ToString();
            }

            public void OffsetBy(in WideVector3 offset)
            {
                pos += offset;
            }

            /// <summary>
            /// Multiplies pos by scale, so scaling is about the object origin.
            /// </summary>
            public void Scale(in WideVector3 scale)
            {
                pos = pos * scale;
            }
        }

        /// <summary>
        /// The vertex storage of a LoopyFace; through the IGroup interface it gives out positions
        /// by reference.
        /// </summary>
        [Serializable]
        public class VertexList : List<Vertex>, IGroup<WideVector3>
        {
            public VertexList() { }
            public VertexList(int capacity) : base(capacity) { }
            public VertexList(IEnumerable<Geometry.Vertex> contents) : base(contents) { }

            /// <summary>
            /// Reference to the position inside vertex i, so callers can read or write it without
            /// copying.
            /// </summary>
            public ref WideVector3 pos(int i)
            {
                return ref this[i].pos;
            }

            public int Length { get { return Count; } }
        }
        /// <summary>
        /// Wraps the given array without copying it, so it shares the same Vertex objects.
        /// </summary>
        public class VertexArray : IGroup<WideVector3>, IEnumerable<Vertex>
        {
            private Vertex[] verts;
            public VertexArray(Vertex[] vertsIn)
            {
                verts = vertsIn;
            }
            public ref WideVector3 pos(int i)
            {
                return ref verts[i].pos;
            }
            public int Length { get { return verts.Length; } }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return verts.GetEnumerator();
            }
            public IEnumerator<Vertex> GetEnumerator()
            {
                return ((IEnumerable<Vertex>)verts).GetEnumerator();
            }
        }
        #endregion Vertex stuff

        #region LinkedVector2 Stuff

        /// <summary>
        /// A node of a doubly linked chain holding a 3D point and a 2D point; next and prev give
        /// its neighbours.
        /// </summary>
        private class LinkedVector2
        {
            public WideVector3 raw;
            public Vector2 xy;
            public LinkedVector2 next;
            public LinkedVector2 prev;
        }
        #endregion LinkedVector2 Stuff
    }
}

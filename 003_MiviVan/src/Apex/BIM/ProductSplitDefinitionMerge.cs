using System;
using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan;
using static Apex.Plan;

namespace Apex.BIM
{
    [ApexResource(ClassID.ProductSplitDefinitionMerge)]
    public partial class ProductSplitDefinitionMerge : ProductSplitDefinition
    {
        /// <summary>
        /// True when no triangle of the mesh has any area.
        /// </summary>
        static bool IsDegenerateMesh(uint[] indices, Vector3[] vertices)
        {
            for (int i = 0; i + 2 < indices.Length; i += 3)
                if (Triangle3.HasArea(vertices[indices[i]], vertices[indices[i + 1]], vertices[indices[i + 2]]))
                    return false;
            return true;
        }

        /// <summary>
        /// Gives each re-tessellated triangle the colour of the source triangle (of the bucket, on
        /// the plane) that holds its centre; triangles over no source keep their colour.
        /// </summary>
        static void SampleFaceColours(in Plane plane, Vector3[] wholeVertices, PlaneTris tris, List<uint> indices, FlatTriangleSoup passing)
        {
            var sources = new List<BarycentricTriangle3D>(tris.TriCount);
            for (int i = 0; i < tris.TriCount; i++)
                sources.Add(new BarycentricTriangle3D(new ArrayGroup<WideVector3>(new[] {
                    wholeVertices[indices[3 * i]].Wide.ProjectedOnto(in plane),
                    wholeVertices[indices[3 * i + 1]].Wide.ProjectedOnto(in plane),
                    wholeVertices[indices[3 * i + 2]].Wide.ProjectedOnto(in plane) })));
            for (int j = 0; 3 * j + 2 < passing.VertexCount; j++)
            {
                var centre = (passing.GetVertexPos(3 * j) + passing.GetVertexPos(3 * j + 1) + passing.GetVertexPos(3 * j + 2)) * (1.0 / 3);
                int source = sources.FindIndex(triangle => triangle.Contains(centre));
                if (source >= 0)
                    passing.SetFaceColour(j, tris.GetColour(source));
            }
        }

        public class PlaneTris
        {
            private List<uint> colours;
            private int contributor;
            /// <summary>
            /// Only buckets holding triangles from more than one mesh are re-tessellated;
            /// single-mesh buckets are copied through unchanged.
            /// </summary>
            public bool FromMultipleMeshes { get { return contributor < 0; } }
            public List<uint> Indices { get; private set; }

            public int TriCount { get { return Indices.Count / 3; } }

            public uint GetColour(int iTri) { return colours[iTri]; }

            public PlaneTris(int contributor, uint v0, uint v1, uint v2, uint colour = 0xFFFFFFFF)
            {
                this.contributor = contributor;
                colours = new List<uint>();
                Indices = new List<uint> { v0, v1, v2 };
                colours.Add(colour);
            }

            public void AddTri(int contributor, uint v0, uint v1, uint v2, uint colour = 0xFFFFFFFF)
            {
                // Once triangles from a second contributor arrive, contributor becomes -1 and
                // stays there, which marks the bucket for overlap filtering.
                if (this.contributor != contributor)
                    this.contributor = -1;
                Indices.Add(v0);
                Indices.Add(v1);
                Indices.Add(v2);
                colours.Add(colour);
            }

            public void CheckAgainst(in Plane plane, Vector3[] verts)
            {
                int iTriCount = Indices.Count / 3;
                for (int i = 0; i < iTriCount; i++)
                {
                    uint v0 = Indices[i * 3 + 0];
                    uint v1 = Indices[i * 3 + 1];
                    uint v2 = Indices[i * 3 + 2];

                    Plane other = new Plane(in verts[v0], in verts[v1], in verts[v2], true);
                }
            }
        }

        /// <summary>
        /// Hash key for grouping coplanar triangles. Equality needs exact matches of the quantised
        /// normal and of d, so two planes fall together only when their normals round to the same
        /// hundredths and d, rounded to objectRound and narrowed to float, is bit-for-bit identical.
        /// </summary>
        struct CondensedPlane : IEquatable<CondensedPlane>
        {
            public float d;
            public sbyte nx, ny, nz;
            /// <summary>
            /// Rebuilding the normal from the rounded integers and normalising it gives a plane
            /// shared by every triangle in the bucket, rather than the exact plane of any one of
            /// them.
            /// </summary>
            public WideVector3 NormalizedNormal { get { return new WideVector3(nx, ny, nz).Normalized; } }
            public Plane Plane { get { WideVector3 vn = NormalizedNormal; return new Plane(in vn, d, false); } }

            public CondensedPlane(in Plane plane, double objectRound)
            {
                // Quantise to 0.01.  Unit Normals are therefore bedded on a 200x200x200-integers cube.
                nx = (sbyte)(Math.Round(plane.normal.X, 2) * 100);
                ny = (sbyte)(Math.Round(plane.normal.Y, 2) * 100);
                nz = (sbyte)(Math.Round(plane.normal.Z, 2) * 100);

                d = (float)(Math.Round(plane.d / objectRound) * objectRound);
            }

            public bool Equals(CondensedPlane other)
            {
                return nx == other.nx && ny == other.ny && nz == other.nz && d == other.d;
            }
        }

        int serialisedAsVersion = ProductSplitDefinitions.Version;

        Part part;

        Guid[] mergeGuids;

        IfcStub[] mergeParents;

        IfcNode[] mergeSource;

        public override int DisplayVersion => serialisedAsVersion;

        public override IEnumerable<Guid> AllInputGuids
        {
            get
            {
                return mergeGuids;
            }
        }

        public override IEnumerable<Guid> AllOutputGuids
        {
            get
            {
                if (part != null)
                    yield return part.guid;
            }
        }

        public override int PartsUsed { get { return 0; } }

        public override int PartsGenerated { get { return 0; } set { } }

        public override int MaxSplits { get { return 0; } }

        /// <summary>
        /// Returns a copy, so callers cannot alter the stored selection.
        /// </summary>
        public Guid[] MergeGuids { get { return (Guid[])mergeGuids.Clone(); } }



        public ProductSplitDefinitionMerge()
        {
        }

        public ProductSplitDefinitionMerge(Part part, Guid[] selections)
        {
            this.part = part;
            SourceGuid = part.guid;
            this.mergeGuids = selections;
        }

        public override bool Unapply(Plan.View planView)
        {
            if (!this.Applied)
                return false;

            // A definition loaded from an archive has no recorded parents, so there is nothing to
            // restore, and it reports success while staying marked as applied.
            if (mergeParents == null) return true;

            IfcAllQuickLoads root = planView.Plan.CombinedQuickLoads;
            IIfcProductRoot r = root.Locate(SourceGuid, Meshness.Yes);
            IfcStub toRemove = r.GuidToProduct(SourceGuid, Meshness.Yes) as IfcStub;
            if (toRemove == null) return false;

            // The combined part is decommissioned before the originals are put back under their
            // recorded parents.
            toRemove.DecommissionSplitPart();

            // Restore each merged part to the place where it was (e.g. the correct floors).
            for (int i = 0; i < mergeSource.Length; ++i)
            {
                IfcStub toRestore = mergeSource[i] as IfcStub;
                if (toRestore != null)
                {
                    mergeParents[i].AddNodes(toRestore);
                    foreach (Node descendant in toRestore.DescendantsAndSelf)
                    {
                        IfcNode descNode = descendant as IfcNode;
                        IIfcGlobalID descGuid = descendant as IIfcGlobalID;
                        if (descNode != null && descGuid != null)
                            r.Add(descGuid.GlobalId, descNode);
                    }
                    toRestore.CauseRebuild();
                }
            }

            mergeParents = null;
            mergeSource = null;

            Applied = false;
            return true;
        }

        public override Guid[] Apply(Plan.View planView, out bool wasUseful)
        {
            wasUseful = false;

            if (this.Applied)
                return null;

            IIfcProductRoot root = planView.Plan.CombinedQuickLoads;
            // r and triObject come from the first selected GUID that resolves. If that product is
            // not an IfcStub, the search stops and Apply returns null.
            IIfcProductRoot r = null;
            IfcStub triObject = null;
            foreach (Guid guid in mergeGuids)
            {
                r = planView.Plan.CombinedQuickLoads.Locate(guid, Meshness.Yes);
                if (r != null)
                {
                    triObject = r.GuidToProduct(guid, Meshness.Yes) as IfcStub;
                    if (triObject != null)
                        break;
                    r = null;
                    break;
                }
            }
            if (r == null) return null;
            // If the combined part's GUID is already present, the merge result already exists, so
            // nothing is rebuilt.
            if (r.GuidToProduct(part.guid, Meshness.Yes) != null)
                return null;    // Already merged, probably it was undone.



            List<IfcStub> mergeables = new List<IfcStub>();
            for (int i = 0; i < mergeGuids.Length; ++i)
            {
                // There might be multiple copies of the same GUID when floors are used.
                IEnumerable<IfcNode> eSameGuidMultipleTimes = root.GuidToProducts(mergeGuids[i], Meshness.Yes);
                mergeables.AddRange(eSameGuidMultipleTimes.OfType<IfcStub>());
            }
            // Don't merge the selected section in the plan - it's still visible when this is applied.
            foreach (IfcStub stub in mergeables)
                stub.IsSelected = false;


            MeshWrapper mesh = CombineTriangles(r.Meshes, mergeables, triObject, planView, triObject, out int nonDegenerateSourceCount);
            wasUseful = nonDegenerateSourceCount > 1;
            IfcStub newPart = triObject.MakeDividedCopy(mesh, part.guid, planView.Plan, triObject.Parent);
            part.ApplyAttributesTo(newPart);
            MeshReduction.ReduceMesh(null, newPart, true, false);
            newPart.CauseRebuild();

            // The parent and source arrays hold one entry for each copy of each merged GUID (all
            // copies went into the mesh, so all are detached; a GUID selected once for each of its
            // copies is taken once). Entries whose product has vanished stay null, and Unapply
            // skips them when restoring.
            IfcNode[] mergedCopies = mergeGuids.Distinct().SelectMany(guid => root.GuidToProducts(guid, Meshness.Yes).DefaultIfEmpty()).ToArray();
            mergeParents = new IfcStub[mergedCopies.Length];
            mergeSource = new IfcStub[mergedCopies.Length];
            List<int> indicesUnmerged = null;
            for (int i = 0; i < mergedCopies.Length; ++i)
            {
                // GuidToProducts, not GuidToOnlyMaybeUnloadedProduct because stuff could be deleted/undone while this Apply sits here.
                IfcNode mergedPart = mergedCopies[i];
                if (mergedPart == null)
                {
                    // The product disappeared since this was un-applied, we can't re-apply it!
                    // But we can still merge all the others.
                    if (indicesUnmerged == null)
                        indicesUnmerged = new List<int>();
                    indicesUnmerged.Add(i);
                    mergeParents[i] = null;
                    continue;
                }
                mergedPart.CauseRebuild();
                Node oldParent = mergedPart.Parent;
                mergeParents[i] = oldParent as IfcStub;
                mergeSource[i] = mergedPart;

                // Each merged original is detached from its parent and all of its descendant GUIDs
                // are unregistered from the root, so lookups find only the new part until Unapply
                // re-adds them.
                oldParent.RemoveNodes(mergedPart);

                // We also need to remove the merged stuff from the root's Guid lookup tables.
                foreach (Node descendant in mergedPart.DescendantsAndSelf)
                {
                    IfcNode descNode = descendant as IfcNode;
                    if (descNode == null) continue;
                    IIfcGlobalID descGuid = descendant as IIfcGlobalID;
                    if (descGuid == null) continue;
                    root.RemoveGuid(descGuid.GlobalId, descNode);
                }
            }

            this.Applied = true;

            return new Guid[] { part.guid };
        }

        MeshWrapper CombineTriangles(MeshCollection meshCollection, IEnumerable<IfcStub> products, IfcStub texturingFrom,
            Plan.View planView, IfcStub compatibleWith, out int nonDegenerateSourceCount)
        {
            DDC ddc = planView.DDC;
            Matrix44 o2w = compatibleWith.ObjectToWorldTransform;
            uint[] wholeIndices;
            Vector3[] wholeVertices;
            uint[] wholeTriColours;
            
            nonDegenerateSourceCount = CombineTrianglesRemoveZFighters(products, ddc, in o2w, out wholeIndices, out wholeVertices, out wholeTriColours);
            planView.TexAndColourManager.TextureContext = texturingFrom;
            MeshWrapper mw = MeshEmitter.BuildMeshPossiblySmoothing(meshCollection, planView, wholeVertices, wholeIndices, wholeTriColours, "merged", false);
            return mw;
        }

        public static int CombineTrianglesNaive(IEnumerable<IfcStub> products, DDC ddc, in Matrix44 firstO2W,
              out uint[] wholeIndices, out Vector3[] wholeVertices, out uint[] wholeFaceColours)
        {
            Matrix44 inverseFirstO2W = firstO2W.Inverted;
            uint defaultColour = ColourExtensions.ARGB(System.Drawing.Color.White);

            int sumI = 0, sumV = 0, sumF = 0;

            int triCount = 0;
            foreach (IfcStub stub in products)
            {
                ddc.dc.GetMeshStats(stub.MeshPtr, out int iCount, out int vCount, out int fCount, Plan.View.LodMode.Max);
                sumI += iCount;
                sumV += vCount;
                sumF += fCount;
                triCount += iCount / 3;
            }

            // A face-colour array is built only if at least one product has face colours; products
            // without them are padded with white, one entry per triangle, so the colours stay
            // aligned with the triangles.
            bool usesFaceColours = sumF > 0 && triCount > 0;
            int triCount2 = 0;
            int iIector = 0;
            uint vertBase = 0;
            int fIector = 0;
            Matrix44 toObject;
            wholeIndices = new uint[sumI];
            wholeVertices = new Vector3[sumV];
            wholeFaceColours = usesFaceColours ? new uint[triCount] : null;
            foreach (IfcStub stub in products)
            {
                ddc.dc.GetMeshStats(stub.MeshPtr, out int iCount, out int vCount, out int fCount, Plan.View.LodMode.Max);
                uint[] indexed = new uint[iCount];
                Vector3[] vertices = new Vector3[vCount];
                uint[] triFaceColours = null;
                if (fCount > 0)
                    triFaceColours = new uint[fCount];

                ddc.dc.GetMeshData(stub.MeshPtr, indexed, vertices, triFaceColours, null);

                // Returns how many products have non-degenerate geometry; Apply treats the merge
                // as useful only when more than one does.
                if (!IsDegenerateMesh(indexed, vertices)) triCount2++;

                // Each product's indices are offset by the number of vertices already appended, so
                // they address the combined vertex array.
                for (int i = 0; i < iCount; ++i)
                    indexed[i] += vertBase;
                indexed.CopyTo(wholeIndices, iIector);
                iIector += iCount;

                if (fCount > 0)
                {
                    triFaceColours.CopyTo(wholeFaceColours, fIector);
                    fIector += fCount;
                }
                else if (usesFaceColours)
                {
                    int iTriCount = iCount / 3;
                    for (int i = 0; i < iTriCount; ++i)
                        wholeFaceColours[fIector++] = defaultColour;
                }

                // Products that already share the first product's transform are copied directly;
                // the others go through object-to-world times the inverse of the first product's
                // transform, which places their vertices in the first product's object space.
                toObject = firstO2W;
                if (toObject.Equals(stub.ObjectToWorldTransform))
                {
                    vertices.CopyTo(wholeVertices, vertBase);
                    vertBase += (uint)vCount;
                    continue;
                }
                Matrix44 objectToFirst = stub.ObjectToWorldTransform * inverseFirstO2W;
                for (int i = 0; i < vCount; ++i)
                    wholeVertices[vertBase++] = Matrix.TransformCoord(vertices[i], objectToFirst);
            }

            return triCount2;
        }

        static int CombineTrianglesRemoveZFighters(IEnumerable<IfcStub> products, DDC ddc, in Matrix44 firstO2W,
            out uint[] wholeIndices, out Vector3[] wholeVertices, out uint[] wholeTriColours)
        {
            // Because meshes don't necessarily round things to the same digit:
            // Squares co-planar at (3, 2, 1, 0m) will have vertices at (3.0, 2.0, 1.0, 0.0) and (299.9999, 199.9999, 99.9999, -0.0001)
            // unless rounded first.
            double objectRound = 1.0;

            // Get the meshes as they are.
            int triCount = CombineTrianglesNaive(products, ddc, in firstO2W, out wholeIndices, out wholeVertices, out wholeTriColours);

            RemoveZFighters(products, ddc, objectRound, ref wholeIndices, ref wholeVertices, ref wholeTriColours);

            return triCount;
        }

        public static void RemoveZFighters(IEnumerable<IfcStub> products, DDC ddc, double objectRound,
            ref uint[] wholeIndices, ref Vector3[] wholeVertices, ref uint[] wholeFaceColours)
        {
            uint defaultColour = ColourExtensions.ARGB(System.Drawing.Color.White);

            // Map of planes to tris.  Try to turn masses of dangerous co-planar adjacent triangles into large silly triangles.
            Dictionary<CondensedPlane, PlaneTris> planesTris = new Dictionary<CondensedPlane, PlaneTris>();

            // Index and colour progress through Whole[]
            int iWholeIndex = 0;
            int iWholeColour = 0;   // Colour per face

            // Each ddc contributor (stub) walks its own mesh, while the Whole[] is being filled, and we track which face of which
            // stub means what.
            int iWholeContributor = 0;
            foreach (IfcStub stub in products)
            {
                ddc.dc.GetMeshStats(stub.MeshPtr, out int iCount, out int vCount, out int fCount, Plan.View.LodMode.Max);
                // iTri steps through index positions, not triangles, in strides of 3, while
                // iWholeColour advances once per triangle, so the face colour stays aligned with
                // the triangle even when a degenerate one is skipped.
                for (int iTri = 0; iTri < iCount; iWholeColour++)
                {
                    // iWholeIndex runs across the combined index array in the same product order
                    // CombineTrianglesNaive used to fill it, so both loops must enumerate products
                    // identically.
                    uint wholeI0 = wholeIndices[iWholeIndex++];
                    uint wholeI1 = wholeIndices[iWholeIndex++];
                    uint wholeI2 = wholeIndices[iWholeIndex++];

                    Plane plane = new Plane(in wholeVertices[wholeI0], in wholeVertices[wholeI1], in wholeVertices[wholeI2], true);
                    if (double.IsNaN(plane.Normal.X))
                    {
                        // Made the plane but it's degenerate: skip.
                        iTri += 3;
                        continue;
                    }
                    // Make the normal always from the three sun-facing directions, positive x, negative y, positive z.
                    plane = plane.SunnySideUp;

                    uint colour = (wholeFaceColours == null) ? defaultColour : wholeFaceColours[iWholeColour];
                    CondensedPlane condensedKey = new CondensedPlane(in plane, objectRound);
                    // Triangles from every product that land on the same quantised plane share one
                    // bucket; the bucket remembers whether they came from one contributor or
                    // several.
                    if (planesTris.TryGetValue(condensedKey, out PlaneTris pt))
                        pt.AddTri(iWholeContributor, wholeI0, wholeI1, wholeI2, colour);
                    else
                        planesTris[condensedKey] = new PlaneTris(iWholeContributor, wholeI0, wholeI1, wholeI2, colour);
                    iTri += 3;
                }
                iWholeContributor++;
            }

            // Re-arrange into new meshes, as there are no longer index vertices (and certainly not ones we can address).
            List<WideVector3> newVertices = new List<WideVector3>();
            List<uint> newFaceColours = new List<uint>();

            // For each unique plain, filter out (usually co-planar) adjacent faces.
            foreach (KeyValuePair<CondensedPlane, PlaneTris> pair in planesTris)
            {
                // Adding a whole big mess of triangles, whether co-planar or no, is just as expensive as adding one triangle.
                List<uint> indices = pair.Value.Indices;
                int trisVerts = indices.Count;
                if (pair.Value.FromMultipleMeshes)
                {
                    Plane planeTris = pair.Key.Plane;

                    // A fixed texture context is handed to StartTess3; it is not tied to any
                    // product.
                    uint tempTexContext = 100;
                    // Each bucket is tessellated twice, once per winding, so that faces pointing
                    // both ways along the plane normal survive.
                    foreach (Winding desired in new Winding[] { Winding.Positive, Winding.Negative })
                    {
                        // Filter out fully overlapping pairs of faces (!).

                        FlatTriangleSoup passing = new FlatTriangleSoup(true, 9);
                        ddc.dc.StartTess3(tempTexContext, (int)desired, false, planeTris.Normal);

                        int triCount3 = trisVerts / 3;
                        for (int iTri = 0, iIndex = 0; iTri < triCount3; ++iTri)
                        {
                            uint i0 = indices[iIndex++];
                            uint i1 = indices[iIndex++];
                            uint i2 = indices[iIndex++];

                            // Triangles (if they could all agree on facing) are folded in toward the plane, then they are reduced down to the unique two
                            // dimensions, for OSG's little brain.
                            WideVector3[] contour = new WideVector3[] {
                                wholeVertices[i0].Wide.ProjectedOnto(in planeTris)
                              , wholeVertices[i1].Wide.ProjectedOnto(in planeTris)
                              , wholeVertices[i2].Wide.ProjectedOnto(in planeTris)
                            };
                            ddc.dc.AddTessContour3(contour, 3);
                        }
                        ddc.dc.EndTess(passing);

                        if (wholeFaceColours != null)
                            SampleFaceColours(in planeTris, wholeVertices, pair.Value, indices, passing);

                        // Commit the tri-triples as proper 3D triangles
                        int first = desired == Winding.Negative ? 1 : 0;
                        int vertexCount = passing.VertexCount;
                        int triCount4 = vertexCount / 3;
                        int readPos = 0;
                        for (int j = 0; j < triCount4; j++)
                        {
                            newVertices.Add(passing.GetVertexPos(readPos + first));
                            newVertices.Add(passing.GetVertexPos(readPos + (1 - first)));
                            newVertices.Add(passing.GetVertexPos(readPos + 2));
                            newFaceColours.Add(passing.GetFaceColour(j));
                            readPos += 3;
                        }
                    }
                }
                else
                {
                    // If something needs triangulating it will automatically be un-triangulated here so that the triangulator can chew on it.
                    for (int i = 0; i < trisVerts; ++i)
                        newVertices.Add(wholeVertices[indices[i]].Wide);
                    // Note that can distinguish spot-facecolours without ambiguity!
                    if (wholeFaceColours != null)
                    {
                        int triCount5 = trisVerts / 3;
                        for (int i = 0; i < triCount5; ++i)
                            newFaceColours.Add(pair.Value.GetColour(i));
                    }
                }
            }

            // Build new whole mesh.
            int newVertCount = newVertices.Count();
            {
                List<uint> newIndices = new List<uint>(newVertCount);
                // Every triangle was emitted with its own three vertices, so the indices start out
                // as 0..n-1; CompactIdenticalVertices then merges duplicates.
                for (uint i = 0; i < newVertCount; ++i)
                    newIndices.Add(i);

                // Mysteriously, duplicate vertices of the same state are sometimes created in OSG mesh loaders, which then fail
                // the test for planar triangles.
                IfcPreAndPostStats.CompactIdenticalVertices(newIndices, newVertices, true, null);
                wholeIndices = newIndices.ToArray();
                // The combined vertices are narrowed back to Vector3 only after the dedupe, so the
                // compaction compares the wider values.
                wholeVertices = newVertices.Select(v => v.Narrow).ToArray();
                if (wholeFaceColours != null)
                {
                    wholeFaceColours = newFaceColours.ToArray();
                }
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // When storing, a recorded version below 9 is replaced by the current version, so
            // older definitions are saved in the current format.
            if (ar.Storing && serialisedAsVersion < 9)
                serialisedAsVersion = ProductSplitDefinitions.Version;
            ar.Serialize(ref serialisedAsVersion);

            ar.Serialize(ref sourceGuid);

            // On load the Part is created here before it is deserialised; the root is only
            // available while storing, so null is passed when loading.
            if (!ar.Storing && part == null)
                part = new Part();
            IIfcProductRoot root = ar.Storing ? this.OwningPlanView.Plan.CombinedQuickLoads : null;
            part.Serialize(ar, root, serialisedAsVersion);


            ar.Serialize(ref mergeGuids);
        }

        public override string ToString()
        {
            return "Merge " + mergeGuids.Length + " parts";
        }
    }
}

/*
 * Extends tessellated face sets with explicit triangle indexes, optional normals, a closed flag
 * and an optional index remapping. AssignAttributes reads these from attributes 1 through 4, and
 * Serialize splits flat arrays from older archives into one array per triangle. BuildFaceList
 * resolves each triangle's three 1-based indexes, optionally through PnIndex, into coordinates,
 * and without CoordIndex it falls back to the base class, which takes the coordinates three at a
 * time.
 */
using Apex;
using System;


namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcTriangulatedFaceSet4)]
    public class IfcTriangulatedFaceSet : IfcTessellatedFaceSet
    {
        public const string TypeName = "IFCTRIANGULATEDFACESET";

        private double[][] normals; // IfcParameterValue
        private bool? closed; // IfcBoolean
        private int[][] coordIndex; // IfcPositiveInteger
        /// <summary>
        /// When present, this maps CoordIndex entries to 1-based coordinate positions, and its
        /// length bounds the first clamp in BuildFaceList.
        /// </summary>
        protected int[] pnIndex; // IfcPositiveInteger

        [ApexResource(311)]
        public double[][] Normals => normals;

        [ApexResource(312)]
        public bool? Closed => closed;

        [ApexResource(320)]
        public int[][] CoordIndex => coordIndex;

        [ApexResource(321)]
        public int[] PnIndex => pnIndex;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            normals = this.GetJaggedArray<double>(1, true);
            closed = this.GetOptionalBool(2);
            coordIndex = this.GetJaggedArray<int>(3, false);
            pnIndex = this.GetOptionalIntList(4);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            if (ar.Version >= ApexVersion.V35)
                ar.Serialize(ref normals);
            else
            {
                // Archives before V35 store the normals flat; six values become two three-element
                // normals.
                double[] single = new double[0];
                ar.SerializeUpgradedFloatArray(ref single);
                normals = new double[single.Length / 3][];
                for (int i = 0; i < single.Length; i += 3)
                    normals[i / 3] = new double[] { single[i], single[i + 1], single[i + 2] };
            }

            ar.Serialize(ref closed);

            if (ar.Version >= ApexVersion.V11)
            {
                if (ar.Version >= ApexVersion.V35)
                    ar.Serialize(ref coordIndex);
                else
                {
                    int[] single = new int[0];
                    ar.Serialize(ref single);
                    // Triangle indexes are flattened the same way: values 1,2,3,3,2,4 become
                    // [1,2,3] and [3,2,4].
                    coordIndex = new int[single.Length / 3][];
                    for (int i = 0; i < single.Length; i += 3)
                        coordIndex[i / 3] = new int[] { single[i], single[i + 1], single[i + 2] };
                }

                ar.Serialize(ref pnIndex);
            }
            else
            {
                // Before V11 these slots hold two ints that are consumed and dropped, leaving
                // coordIndex and pnIndex untouched, so BuildFaceList can end up in the base
                // triangulation.
                int i = 0;
                ar.Serialize(ref i);
                ar.Serialize(ref i);
            }


        }
        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            Geometry faces = new Geometry();

            IfcCartesianPointList3D coords = Coordinates;
            if (coords == null)
                return faces;

            int[][] indexes = CoordIndex;
            if (indexes == null)
            {
                //Fallback to the generic tesselation implementation, if the CoordIndex was not set.
                return base.BuildFaceList(representationDiffuse, scaleGuideline, context);
            }

            uint diffuse = DiffuseOr(representationDiffuse);

            WideVector3[] vertices = coords.ToWideVector3Array();
            int nVertex = vertices.Length;
            // Upper bound for the first lookup: the remap length when present, otherwise the
            // vertex count.
            int nIndex = pnIndex != null ? pnIndex.Length : nVertex;
            // The indexes reference into the index array (indirect indexing). The index array references the actual coordinates.
            // In the whole file the index is always expressed in 1-based index. The length of the index array is the length of the coordinate array.

            // Clamp indices to array bounds, as some IFC files do not comply to the standard

            int faceIndex = 0;
            foreach (int[] singleindices in indexes)
                {
                // Every entry needs at least three values. Example: with nIndex 4, a raw index of
                // −5 becomes 5, clamps to 4, and ends as 0-based 3.
                int i1 = (Math.Abs(singleindices[0]).Clamp(1, nIndex)) - 1;
                int i2 = (Math.Abs(singleindices[1]).Clamp(1, nIndex)) - 1;
                int i3 = (Math.Abs(singleindices[2]).Clamp(1, nIndex)) - 1;

                if (pnIndex != null)
                { 
                    // The remapped value is clamped again, this time against the vertex count.
                    i1 = (Math.Abs(pnIndex[i1]).Clamp(1, nVertex)) - 1;
                    i2 = (Math.Abs(pnIndex[i2]).Clamp(1, nVertex)) - 1;
                    i3 = (Math.Abs(pnIndex[i3]).Clamp(1, nVertex)) - 1;
                }

                uint colour = IndexedColourMap?.Colour(faceIndex) ?? diffuse;

                // The vertices go in as second, first, third, which reverses each triangle's
                // winding relative to CoordIndex.
                faces.Add(new Geometry.LoopyFace(in vertices[i2], in vertices[i1], in vertices[i3], colour));
                faceIndex++;
            }
            return faces;
        }
    }
}

///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// This entity provides the most generalized geometric boundary representation for proper planar faces having not more than one hole. Since this specification lists no restriction on the number of faces, the specification is unambiguous; i.e., all faces in a polyhedral object can be ordered (and oriented). Such ordering is important because a line is inside a polygon if, and only if, it crosses the boundary an odd number of times. The specification recognizes that it may be necessary, at times, to have incomplete descriptions.
    /// This concept is of great generality and appears repeatedly in later sections. In the context of a polygonal face set, a partial boundary representation provides the values for the IfcPoint List.Coordinates and IfcPolygonalFaceSet.Faces attributes, and is equivalent to a fully ordered one where IfcPolygonalFaceSet.Closed if omitted. In the case of IfcPolygonalFaceSet.Closed being true, arbitrary edges of the indexed poly gonal faces can be indicated as a hole edge by the appropriate negative edge index that will indicate a hole boundary for the preceding edge.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcPolygonalFaceSet)]
    internal class IfcPolygonalFaceSet : IfcTessellatedFaceSet
    {
        public new const string TypeName = "IFCPOLYGONALFACESET";
        private bool? closed;

        [Apex.ApexResource(312)]
        public bool? Closed { get { return closed; } }

        [Apex.ApexResource(315)]
        public IfcIndexedPolygonalFace[] Faces { get { return GetList<IfcIndexedPolygonalFace>(2, false); } }

        [Apex.ApexResource(316)]
        public int[] PnIndex { get { return GetOptionalIntList(3); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            closed = GetOptionalBool(1);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref this.closed);
        }

        /// <summary>
        /// Each face is tessellated separately into its own triangle soup. A missing coordinate
        /// list gives an empty geometry.
        /// </summary>
        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var result = new Geometry();
            var coordinateList = this.Coordinates;
            if (coordinateList == null) return result;

            var defaultDiffuse = this.DiffuseOr(representationDiffuse);
            var ps = coordinateList.ToWideVector3Array();

            var DDC = context.DDC;
            var dc = DDC.dc;
            
            // When PnIndex is present, indices go through it twice. Face index i maps to
            // ps[pnIndex[i-1]-1], both 1-based.
            var pnIndex = this.PnIndex;

            int faceIndex = 0;
            foreach (var cl in Faces)
            {
                List<WideVector3> coordsSingle;
                if (pnIndex != null) coordsSingle = cl.CoordIndex.Select(i => ps[pnIndex[i - 1] - 1]).ToList();
                else coordsSingle = cl.CoordIndex.Select(i => ps[i - 1]).ToList();
                // The first vertex is repeated to close the loop, so a triangle {1,2,3} becomes 4
                // points. An empty face index list throws here.
                coordsSingle.Add(coordsSingle[0]);
                var arr = coordsSingle.ToArray();
                var winding = 40u;
                var normal = MiviVan.IFC2x3.IfcFaceBound.UnitNormal(arr);

                // StartTess3 must precede the outer and inner contours, and EndTess must follow
                // them all.
                dc.StartTess3(winding, 0, false, normal);
                dc.AddTessContour3(arr, (uint)coordsSingle.Count);
                {
                    var ifcPolyFaceWithVoids = cl as IfcIndexedPolygonalFaceWithVoids;
                    if (ifcPolyFaceWithVoids != null)
                    {
                        foreach (var ici in ifcPolyFaceWithVoids.InnerCoordIndices)
                        {
                            List<WideVector3> innerList;
                            if (pnIndex != null) innerList = ici.Select(i => ps[pnIndex[i - 1] - 1]).ToList();
                            else innerList = ici.Select(i => ps[i - 1]).ToList();
                            // Hole loops are closed the same way before being added as extra
                            // contours.
                            innerList.Add(innerList[0]);
                            dc.AddTessContour3(innerList.ToArray(), (uint)innerList.Count);
                        }
                    }
                }

                var flatFace = new FlatTriangleSoup(true, 9);
                dc.EndTess(flatFace);

                // A colour-map entry takes precedence over the face's own or the default diffuse
                // colour. faceIndex counts faces in file order.
                var face = this.IndexedColourMap?.Colour(faceIndex) ?? cl.DiffuseOr(defaultDiffuse);
                {
                    // VertexCount / 3 gives the triangle count. For example, 6 vertices give 2
                    // faces coloured.
                    var vertexCount = flatFace.VertexCount / 3;
                    for (int i = 0; i < vertexCount; ++i) flatFace.SetFaceColour(i, face);
                }

                result.Add(flatFace);

                ++faceIndex;
            }

            return result;
        }
    }
}

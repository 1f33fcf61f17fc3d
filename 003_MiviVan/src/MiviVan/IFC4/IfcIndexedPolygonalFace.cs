///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcIndexedPolygonalFace references vertices in the defined point list using indices. Starting with the first vertex of the contour; the ordering of the vertices conforms with a right-handed rotation about the outward normal vector.  N.B.  If IfcPolygonalFaceSet.PnIndex is defined then these indices are not into the Coordinates list, but instead into PnIndex, whose contents are themselves indices into Coordinates.
    /// The usage is restricted to open or closed shells.
    /// The first and the last vertex index are not repeated.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcIndexedPolygonalFace)]
    internal class IfcIndexedPolygonalFace : IfcTessellatedItem
    {
        public new const string TypeName = "IFCINDEXEDPOLYGONALFACE";
        /// <summary>
        /// These are 1-based indices. With PnIndex set, they index PnIndex instead of the
        /// coordinates.
        /// </summary>
        [Apex.ApexResource(310)]
        public int[] CoordIndex { get { return GetIntList(0); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

    }
}

///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// The combination of a series of 2D points for its Coordinates and for the creation of one or more 2D curves or polygons.  The list of points are used directly (as a polyline) or indirectly within other entities.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcCartesianPointList2D)]
    public class IfcCartesianPointList2D : IfcCartesianPointList
    {
        public new const string TypeName = "IFCCARTESIANPOINTLIST2D";
        [Apex.ApexResource(310)]
        public IfcDefinedType[][] CoordList { get { return GetJaggedArray<IfcDefinedType>(0, false); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        /// <summary>
        /// Always 2 for this list type. IfcIndexedPolyCurve forwards this value.
        /// </summary>
        public override int Dim { get { return 2; } }
        /// <summary>
        /// Converts each coordinate row to a vector. A missing list gives an empty array rather
        /// than null.
        /// </summary>
        public Apex.WideVector2[] ToWideVector2Array()
        {
            var cl = this.CoordList;
            var n = (cl != null) ? cl.Length : 0;
            var result = new Apex.WideVector2[n];
            for (int i = 0; i < n; ++i) result[i] = new Apex.WideVector2(cl[i]);
            return result;
        }
    }
}

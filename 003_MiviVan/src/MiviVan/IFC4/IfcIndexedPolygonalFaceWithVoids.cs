///---------------------------
///DO NOT CHANGE THIS FILE
///The contents of this file are generated with IFC4_CSharp.rb
///---------------------------

using Apex;
using MiviVan.IFC2x3;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Applied to polygonal face sets for the cases when inner loops occur in one plane. This is expected to be a frequently appearing case for buildings.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcIndexedPolygonalFaceWithVoids)]
    internal class IfcIndexedPolygonalFaceWithVoids : IfcIndexedPolygonalFace
    {
        public new const string TypeName = "IFCINDEXEDPOLYGONALFACEWITHVOIDS";
        [Apex.ApexResource(315)]
        public int[][] InnerCoordIndices { get { return GetJaggedArray<int>(1, false); } }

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

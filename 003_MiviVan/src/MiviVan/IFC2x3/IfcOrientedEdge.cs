/*
 * Represents an edge used in a given direction. Its points come from the child edge and are
 * reversed when the orientation flag is false. The flag is read from attribute position 3 and
 * written after the base data.
 */
using System;

namespace MiviVan.IFC2x3
{
    [Apex.ApexResource(Apex.ClassID.IfcOrientedEdge)]
    public class IfcOrientedEdge : IfcEdge
    {
        public const string TypeName = "IFCORIENTEDEDGE";

        private bool orientation;

        [Apex.ApexResource(320)]
        public IfcEdge EdgeElement
        {
            get
            {
                return GetChild<IfcEdge>();
            }
        }

        [Apex.ApexResource(321)]
        public bool Orientation
        {
            get
            {
                return orientation;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            orientation = GetValue(3, false);

            if (compress)
                CompressSubNodes();
        }
        public override Apex.WideVector3[] GetPoints(Apex.RenderContext context)
        {
            var points = EdgeElement.GetPoints(context);
            if (!Orientation)
            {
                // This reverses the array returned by the child edge in place; for example, points
                // A, B, C become C, B, A. When Orientation is true, the child's order is kept.
                Array.Reverse(points);
            }
            return points;
        }
        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref orientation);
        }
    }
}

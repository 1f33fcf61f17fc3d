using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC2x3
{
    /// <summary>
    /// Edge defined by a curve. SameSense tells whether the curve runs in the edge's own direction.
    /// </summary>
    [Apex.ApexResource(Apex.ClassID.IfcEdgeCurve)]
    public class IfcEdgeCurve : IfcEdge
    {
        public const string TypeName = "IFCEDGECURVE";

        private bool sameSense;

        [Apex.ApexResource(320)]
        public IfcCurve EdgeGeometry
        {
            get
            {
                return GetChild<IfcCurve>();
            }
        }

        [Apex.ApexResource(321)]
        public bool SameSense
        {
            get
            {
                return sameSense;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Defaults to false if the value is missing, which reverses the point order.
            sameSense = GetValue(3, false);

            if (compress)
                CompressSubNodes();
        }

        /// <summary>
        /// Gives the curve the reverse flag first, so its points run from the edge start to the
        /// edge end. If the curve returns no points, falls back to the base edge points, which
        /// already run that way.
        /// </summary>
        public override WideVector3[] GetPoints(RenderContext context)
        {
            var points = EdgeGeometry.CurvePoints3D(context, !SameSense);
            if (points == null)
                points = base.GetPoints(context);
            return points;
        }
        public override void Serialize(Apex.Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref sameSense);
        }
    }
}

/*
 * Represents a closed polygon loop whose vertices are its Cartesian point children. The
 * coordinates are rebuilt from the flattened children on every access, and GetLoopPoints hands
 * them out either in stored order or reversed.
 */
using MiviVan.IFC4x3rc2;
using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcPolyLoop4)]
    public class IfcPolyLoop : IfcLoop
    {
        public const string TypeName = "IFCPOLYLOOP";

        [ApexResource(310)]
        public IfcCartesianPoint[] Polygon => this.GetChilds<IfcCartesianPoint>();

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Archives from V7 up to before V10 carry a point array in this slot; it passes
            // through a local and is not kept.
            if (ar.Version >= ApexVersion.V7 && ar.Version < ApexVersion.V10)
            {
                WideVector3[] points = null;
                ar.Serialize(ref points);
            }
        }

        private WideVector3[] points
        {
            get
            {
                return this.FlatChilds<IfcCartesianPoint>().Select(pt => pt.ToWideVector3()).ToArray();
            }
        }

        [ApexResource(291)]
        public WideVector3[] Points => points;

        public override WideVector3[] GetLoopPoints(RenderContext context, bool sameSense, errCalc errCalcFn)
        {
            // An opposite sense reverses the vertex order, so A, B, C becomes C, B, A.
            if (!sameSense)
                return points.Reverse().ToArray();

            return points;
        }
    }
}

/*
 * Treats a polyline as a piecewise-linear curve over its Cartesian point children, with parameter
 * u running from 0 at the first point to n − 1 at the last, one unit per segment. Point, height
 * and height-travel lookups clamp u to that range and interpolate within the segment given by its
 * integer part. The coordinate array is rebuilt from the children on each access, so methods take
 * one local copy and reuse it.
 */
using MiviVan.IFC4x3rc2;
using Apex;
using System;
using System.Linq;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcPolyline4)]
    public class IfcPolyline : IfcBoundedCurve
    {
        public const string TypeName = "IFCPOLYLINE";

        private WideVector3[] points => this.FlatChilds<IfcCartesianPoint>().Select(point => point.ToWideVector3())
            .ToArray();

        [ApexResource(290)]
        public WideVector3[] PointsAsWideVector3 => points;
        [ApexResource(301)]
        public IfcCartesianPoint[] Points => this.FlatChilds<IfcCartesianPoint>().ToArray();

        public override string ToString()
        {
            return $"{base.ToString()} ({PointsAsWideVector3.Length})";
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
        }

        /// <summary>
        /// Takes the dimension of the first point; First throws when the polyline has no points.
        /// </summary>
        public override int Dim => this.FlatChilds<IfcCartesianPoint>().First().Dim;

        internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards, double? start,
            double? length)
        {
            // Drops Z and keeps every vertex.
            var pnts = PointsAsWideVector3.Select(point => point.XY);
            if (backwards)
                pnts = pnts.Reverse();
            return pnts.ToArray();
        }

        internal override WideVector3[] WholeCurvePoints3D(RenderContext context, bool backwards, out double[] t, WideVector2? receivedTConstraints)
        {
            var pnts = PointsAsWideVector3.Select(point => point);
            if (backwards)
                pnts = pnts.Reverse();
            var pntsArr = pnts.ToArray();
            // The parameters are the vertex indexes 0 to n − 1, still ascending after a reversal.
            t = new double[pntsArr.Length];

            for (int i = 0; i < pntsArr.Length; i++)
                t[i] = i;

            return pntsArr;
        }

        internal override void AddToMesh(RenderContext context)
        {
            var pl = CurvePoints2D(context, false, null, null);
            context.DDC.dc.AddTessContour2(pl, (uint)pl.Count());
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Archives before V10 carry an embedded point array, which is read into a local and
            // dropped because the points come from the children. From V7 on, a trimmed flag byte
            // follows and is not kept either.
            if (ar.Version < ApexVersion.V10)
            {
                WideVector3[] points = null;
                ar.Serialize(ref points);
            }

            if (ar.Version >= ApexVersion.V7)
            {
                byte trimmed = 0;
                ar.Serialize(ref trimmed);
            }

        }

        internal override WideVector3[] CurvePoints3DTrimToEdgeCurve(RenderContext context, IfcEdgeCurve edgeCurve,
            bool sameSense)
        {
            _ = edgeCurve.EdgeAsWideLine3;

            var structurePoints = points;
            var ret = new WideVector3[structurePoints.Length];

            // Returns a fresh copy, so reversing it leaves the computed points untouched.
            Array.Copy(structurePoints, ret, structurePoints.Length);
            if (!sameSense)
                Array.Reverse(ret);

            return ret;
        }

        /// <summary>
        /// This is the segment count: four points give a parametric length of 3.
        /// </summary>
        internal int ParametricLength => points.Length - 1;

        internal override WideVector3 UToPoint(RenderContext context, double u)
        {
            var structurePoints = points;
            if (u >= structurePoints.Length - 1)
                return structurePoints.Last();
            if (u <= 0)
                return structurePoints.First();

            // Example: with four points, u = 1.25 lands a quarter of the way from point 1 to point
            // 2; u ≥ 3 returns the last point and u ≤ 0 the first.
            return structurePoints[(int)u].Lerp(structurePoints[(int)u + 1], u % 1);
        }

        internal double UToY(RenderContext context, double u)
        {
            var structurePoints = points;
            if (u >= structurePoints.Length - 1)
                return structurePoints.Last().Y;
            if (u <= 0)
                return structurePoints.First().Y;

            // Uses the same clamping and segment interpolation as UToPoint, applied to Y alone.
            return structurePoints[(int)u].Y.Lerp(structurePoints[(int)u + 1].Y, u % 1);
        }

        internal double UToYTravel(RenderContext context, double u)
        {
            var structurePoints = points;
            if (u >= structurePoints.Length - 1)
                u = structurePoints.Length;
            if (u <= 0)
                u = 0;

            // Sums the absolute height change of each whole segment up to floor(u), plus a
            // fraction of the next one. Example: Y values 0, 2, 1 with u = 1.5 give 2 + 0.5 × 1 =
            // 2.5.
            var s = 0.0;
            for (int i = 0; i < structurePoints.Length - 1; i++)
            {
                var part = Math.Abs(structurePoints[i].Y - structurePoints[i + 1].Y);
                if (u - i >= 1)
                {
                    s += part;
                    continue;
                }

                s += part * (u - i);
                break;
            }

            return s;
        }
    }
}

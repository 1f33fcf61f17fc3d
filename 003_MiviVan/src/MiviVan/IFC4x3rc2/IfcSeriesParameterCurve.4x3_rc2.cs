/*
 * Defines a 2D curve by two polynomials in t, one for x and one for y, optionally placed by a
 * position. The position's transform is computed once per object and cached. CurvePoints2D samples
 * t evenly from start over length, with defaults of 0 and 1. The number of samples grows with the
 * highest power of the polynomials.
 */
using Apex;
using MiviVan.IFC4;
using System;
using System.Linq;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSeriesParameterCurve_4x3rc2)]
    public class IfcSeriesParameterCurve : IfcCurve
    {
        public const string TypeName = "IFCSERIESPARAMETERCURVE";
        public override int Dim => 2;

        private IfcPlacement position;
        public IfcPlacement Position => position;

        private double[] coefficientsX;
        public double[] CoefficientsX => coefficientsX;

        private double[] coefficientsY;
        public double[] CoefficientsY => coefficientsY;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            position = GetChild<IfcPlacement>();
            coefficientsX = GetDoubleList(this, 1);
            coefficientsY = GetDoubleList(this, 2);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref position);
            ar.Serialize(ref coefficientsX);
            ar.Serialize(ref coefficientsY);
        }

        /// <summary>
        /// The longer coefficient array minus one; a missing array counts as length 1.
        /// </summary>
        int MaxPower => Math.Max(coefficientsX?.Length ?? 1, coefficientsY?.Length ?? 1) - 1;
        double XAtT(double t) => Polynomial.Evaluate(this.coefficientsX, t);
        double YAtT(double t) => Polynomial.Evaluate(this.coefficientsY, t);

        /// <summary>
        /// Kept apart from transform because a null transform, when there is no position, is also a
        /// cached result that must not be recomputed.
        /// </summary>
        bool transformYet = false;
        WideMatrix43? transform = null;
        private void CacheTransform(RenderContext context)
        {
            if(!transformYet)
            {
                transform = position?.Transform(context);
                transformYet = true;
            }
        }

        public WideVector3 PosAtT(double t)
        {
            var point = new WideVector2(XAtT(t), YAtT(t));
            // Uses the cached transform, so before CacheTransform has run, points come back
            // untransformed.
            if (transform is WideMatrix43 trs) return trs.TransformCoord(point.XY0);
            else return point.XY0;
        }

        internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards, double? start, double? length)
        {
            // With no range given, the curve is sampled over t in [0, 1].
            start ??= 0;
            length ??= 1;
            return CurvePoints3D(context, start.Value, length.Value).Select(point => point.XY).ToArray();
        }

        private WideVector3[] CurvePoints3D(RenderContext context, double start, double length)
        {
            this.CacheTransform(context);
            // 2 << 29 is the largest point count that still fits in an int
            int third = 2 << Math.Min(MaxPower, 29);
            var dt = length / (third - 1);
            var points = new WideVector3[third];
            for (int i = 0; i < third; i++)
            {
                var t = start + dt * i;
                points[i] = PosAtT(t);
            }
            return points;
        }
    }
}

/*
 * Locates a point by a distance along a basis curve, with optional lateral, vertical and
 * longitudinal offsets. Attribute 0 is a select holding either a length or a parameter value,
 * attributes 1–3 are the offsets, and a child curve is the basis. A length is used as it is. A
 * parameter value is converted to a distance by dispatching on the curve type, with a ten-chord
 * polyline estimate for other curves. Lerp blends two such points into a new one whose distance is
 * always a length. Evaluate hands the distance and offsets to IfcDistanceExpression.PointAlong.
 */
using Apex;
using MiviVan.IFC4;
using System;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcPointByDistanceExpression_4x3rc2)]
    public class IfcPointByDistanceExpression : IfcPoint
    {
        public const string TypeName = "IFCPOINTBYDISTANCEEXPRESSION";

        /// <summary>
        /// The point has as many dimensions as its basis curve.
        /// </summary>
        public override int Dim => basisCurve.Dim;

        [ApexResource(315)]
        public IfcNode DistanceAlong => GetChild<IfcCurveMeasureSelect>().Value;

        private double? offsetLateral;
        [ApexResource(320)]
        public double? OffsetLateral => offsetLateral;

        private double? offsetVertical;
        [ApexResource(322)]
        public double? OffsetVertical => offsetVertical;

        private double? offsetLongitudinal;
        [ApexResource(324)]
        public double? OffsetLongitudinal => offsetLongitudinal;

        private IfcCurve basisCurve;
        [ApexResource(326)]
        public IfcCurve BasisCurve => basisCurve;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // The select must be assigned before DistanceAlong can read its Value.
            IfcSelect.AssignAttributes<IfcCurveMeasureSelect>(this, 0, context, compress);
            offsetLateral = GetOptionalDouble(this, 1);
            offsetVertical = GetOptionalDouble(this, 2);
            offsetLongitudinal = GetOptionalDouble(this, 3);
            basisCurve = GetChild<IfcCurve>();
            if (compress) CompressSubNodes(this);
        }

        /// <summary>
        /// The offsets and the curve are written or read in this fixed order after the base's
        /// fields, so reordering them changes the archive layout.
        /// </summary>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref offsetLateral);
            ar.Serialize(ref offsetVertical);
            ar.Serialize(ref offsetLongitudinal);
            ar.Serialize(ref basisCurve);
        }

        public static double ParamValueToDistance(RenderContext context, IfcParameterValue pval, IfcCurve basisCurve)
        {
            return UToDistance(context, pval.Value, basisCurve);
        }

        /// <summary>
        /// Line, clothoid, spiral and circle convert u to arc length themselves. Any other curve
        /// type goes to the polyline estimate.
        /// </summary>
        public static double UToDistance(RenderContext context, double u, IfcCurve basisCurve)
        {
            if (basisCurve is IfcLine line)
            {
                return line.UToArcLength(context, u);
            }
            else if (basisCurve is IfcClothoid clothoid)
            {
                return clothoid.UToArcLength(context, u);
            }
            else if (basisCurve is IFC4x3rc3.IfcSpiral spiral)
            {
                return spiral.UToArcLength(context, u);
            }
            else if (basisCurve is IfcCircle circle)
            {
                return circle.UToArcLength(context, u);
            }
            else//fallback to estimate
            {
                return FallbackEstimateLengthAlongCurveFromU(context, u, basisCurve);
            }
        }

        /// <summary>
        /// Converts a parameter value against this point's own basisCurve. Any other measure type
        /// throws ArgumentException.
        /// </summary>
        public double EvalDistanceAlong(RenderContext context)
        {
            switch (DistanceAlong)
            {
                case IfcNonNegativeLengthMeasure l: return l.Value;
                case IfcParameterValue p: return ParamValueToDistance(context, p, basisCurve);
            }
            throw new ArgumentException();
        }
        /// <summary>
        /// Samples the curve at u·i/10 for i = 0..10 and sums the ten chord lengths. For example,
        /// on a curve whose UToPoint(u) is (u,0,0), u = 5 gives dl = 0.5, ten chords of 0.5, and a
        /// length of 5. On a bent curve, chords come out shorter than the arc, and u = 0 gives 0.
        /// </summary>
        private static double FallbackEstimateLengthAlongCurveFromU(RenderContext context, double u, IfcCurve basisCurve)
        {
            //very quick and dirty way of estimating length from u.
            double dl = u / 10;
            var p0 = basisCurve.UToPoint(context, 0);
            double length = 0;
            for (int i = 1; i <= 10; i++)
            {
                var ui = dl * i;
                var pnext = basisCurve.UToPoint(context, ui);
                length += p0.Distance(pnext);
                p0 = pnext;
            }
            return length;
        }

        /// <summary>
        /// Both points must share the same basisCurve or NotSupportedException is thrown. Absent
        /// offsets count as 0, so the result always has all three offsets set. Both distances are
        /// converted to lengths before blending with frac, so the result's DistanceAlong is always
        /// a length measure.
        /// </summary>
        public IfcPointByDistanceExpression Lerp(RenderContext context, IfcPointByDistanceExpression other, double frac = 0.5)
        {
            if (basisCurve != other.basisCurve)
            {
                throw new NotSupportedException();
            }
            double offsetLateral = this.offsetLateral != null ? OffsetLateral.Value : 0;
            double offsetVertical = this.offsetVertical != null ? OffsetVertical.Value : 0;
            double offsetLongitudinal = this.offsetLongitudinal != null ? OffsetLongitudinal.Value : 0;
            double oOffsetLateral = other.offsetLateral != null ? other.OffsetLateral.Value : 0;
            double oOffsetVertical = other.offsetVertical != null ? other.OffsetVertical.Value : 0;
            double oOffsetLongitudinal = other.offsetLongitudinal != null ? other.OffsetLongitudinal.Value : 0;

            double d0 = EvalDistanceAlong(context);
            double d1 = other.EvalDistanceAlong(context);

            return new IfcPointByDistanceExpression
            {
                basisCurve = basisCurve,
                offsetLateral = offsetLateral.Lerp(oOffsetLateral, frac),
                offsetVertical = offsetVertical.Lerp(oOffsetVertical, frac),
                offsetLongitudinal = offsetLongitudinal.Lerp(oOffsetLongitudinal, frac),
                Nodes = new []
                {
                    new IfcCurveMeasureSelect
                    {
                        Nodes = new []
                        {
                            new IfcNonNegativeLengthMeasure
                            {
                                Value = d0.Lerp(d1, frac),
                            },
                        }
                    },
                }
            };
        }

        /// <summary>
        /// The point at this distance along the curve, with offsets when asked (see the IFC4
        /// distance expression).
        /// </summary>
        public WideVector3 Evaluate(RenderContext context, IfcCurve curve, out WideVector3 tangent, bool withOffsets)
        {
            // The distance is measured on the curve passed in, not on basisCurve. When withOffsets
            // is false all three offsets go to PointAlong as null.
            return IfcDistanceExpression.PointAlong(context, curve, GetDist(context, curve), withOffsets ? OffsetLongitudinal : null,
                withOffsets ? OffsetLateral : null, withOffsets ? OffsetVertical : null, out tangent);
        }

        /// <summary>
        /// Same dispatch as EvalDistanceAlong, but parameters are converted against the given
        /// curve. Callers may also supply another measure through distanceAlong to use it in place
        /// of this point's own.
        /// </summary>
        public double GetDist(RenderContext context, IfcCurve basisCurve, IfcNode distanceAlong = null)
        {
            switch (distanceAlong ??  DistanceAlong)
            {
                case IfcNonNegativeLengthMeasure l: return l.Value;
                case IfcParameterValue p: return ParamValueToDistance(context, p, basisCurve);
            }
            throw new ArgumentException("GetDist for " + DistanceAlong.GetType().Name);
        }
    }
}

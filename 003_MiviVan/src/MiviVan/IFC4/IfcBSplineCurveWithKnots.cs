/*
 * Holds a B-spline curve whose knot vector is stored in compact form, as distinct knot values with
 * a parallel array of multiplicities. AssignAttributes reads these from the parsed entity and
 * Serialize stores them in the archive. LonghandKnots expands them once into the repeated-knot
 * vector. Sample clamps u to the curve ends, finds the knot span that contains u and evaluates the
 * span with de Boor's algorithm. CurvePoints3D samples evenly between two parameters through
 * UToPoint, which calls Sample.
 */
using System;
using System.Linq;

using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcBSplineCurveWithKnots4)]
    public class IfcBSplineCurveWithKnots : IfcBSplineCurve
    {
        public const string TypeName = "IFCBSPLINECURVEWITHKNOTS";

        /// <summary>
        /// Parallel to knots: entry i says how many times knots[i] repeats in the expanded knot
        /// vector.
        /// </summary>
        private int[] knotMultiplicities;
        private double[] knots;
        /// <summary>
        /// Held as the raw sbyte from GetEnum and cast to IfcKnotType in KnotSpec.
        /// </summary>
        private sbyte knotSpec;

        public override int Dim { get { return 0; } }

        [ApexResource(320)]
        public int[] KnotMultiplicities { get { return knotMultiplicities; } }
        [ApexResource(321)]
        public double[] Knots { get { return knots; } }
        [ApexResource(322)]
        public IfcKnotType KnotSpec { get { return (IfcKnotType)knotSpec; } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Base gets false, so when compress is requested the sub-nodes are compressed once,
            // after attributes 5 to 7 have been read here.
            base.AssignAttributes(parent, context, false);
            knotMultiplicities = GetIntList(this, 5);
            knots = GetDoubleList(this, 6);
            knotSpec = GetEnum<IfcKnotType>(this, 7);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Archives older than V11 carry one int and one float in place of the two arrays. Both
            // go through discard locals, so the arrays stay unset in that case.
            if (ar.Version >= ApexVersion.V11)
            {
                ar.Serialize(ref knotMultiplicities);
                ar.SerializeUpgradedFloatArray(ref knots);
            }
            else
            {
                { int _ = 0; ar.Serialize(ref _); }
                { float _ = 0; ar.Serialize(ref _); }
            }
            ar.Serialize(ref knotSpec);
        }

        public bool IsValidSpline()
        {
            int degree = Degree;
            int knotMultiplicitySum = knotMultiplicities.Sum();
            int knotCount = knots.Length;
            int controlPointsMaxIndex = ControlPointsList.Length - 1;
            // The multiplicities must total degree + number of control points + 1. Example: degree
            // 3 with 4 control points (max index 3) needs 3 + 3 + 2 = 8, such as knots [0, 1] with
            // multiplicities [4, 4].
            if ((degree < 1) || (knotCount < 2) || (controlPointsMaxIndex < degree) || (knotMultiplicitySum != (degree + controlPointsMaxIndex + 2)))
                return false;

            int knotMultiplicity = knotMultiplicities[0];
            if ((knotMultiplicity < 1) || (knotMultiplicity > (degree + 1)))
                return false;

            // Interior knots must strictly increase and repeat at most degree times. Only the last
            // knot may repeat degree + 1 times, as the first may.
            for (int knotIterator = 1; knotIterator < knotCount; knotIterator++)
            {
                knotMultiplicity = knotMultiplicities[knotIterator];
                if ((knotMultiplicity < 1) || (Knots[knotIterator] <= Knots[knotIterator - 1]))
                    return false;
                if ((knotIterator < (knotCount - 1)) && (knotMultiplicity > degree))
                    return false;
                if ((knotIterator == (knotCount - 1)) && (knotMultiplicity > (degree + 1)))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Expanded knot vector, built on first use by LonghandKnots and then reused.
        /// </summary>
        double[] longhandKnotArray;

        /// <summary>
        /// Evaluates the curve at x within the knot span given by 'knot', using de Boor's algorithm
        /// over the given control points and the expanded (longhand) knot vector.
        /// </summary>
        Apex.WideVector3 DeBoor(int knot, int degree, double x, Apex.WideVector3[] controlPoints, double[] longKnots)
        {
            WideVector3[] d = new WideVector3[degree + 1];
            for (int j = 0; j <= degree; j++)
            {
                // Seeds d with the degree + 1 control points from knot − degree to knot, which are
                // the ones that influence the span.
                int i = j + knot - degree;
                // Clamp the index to the control set end-points, in case it exceeds bounds due to
                // having been generated exactly at the end point.
                i = i.Clamp(0, controlPoints.Length - 1);
                d[j] = controlPoints[i];
            }

            for (int r = 1; r <= degree; r++)
            {
                // j runs downwards so that d[j − 1] still holds the previous level's value when
                // d[j] is overwritten in place.
                for (int j = degree; j != r - 1; j--)
                {
                    int iA = (j + 1) + knot - r;
                    int iB = (j) + knot - degree;
                    // Clamp the knot indices to the bounds of the knot vector.
                    iA = iA.Clamp(0, longKnots.Length - 1);
                    iB = iB.Clamp(0, longKnots.Length - 1);
                    // alpha is where x lies between the two knots that bound this blend at level
                    // r.
                    double alpha = (x - longKnots[iB]) / (longKnots[iA] - longKnots[iB]);
                    d[j] = d[j - 1].Lerp(d[j], alpha);
                }
            }

            return d[degree];
        }

        int IndexOfKnotIntervalThatContains(double x, double[] longKnots)
        {
            // A linear scan over half-open intervals, so zero-length spans from repeated knots
            // never match. Example: for [0,0,0,1,2,2,2] and x = 1.5 it returns 3. It returns −1
            // when x is below the first knot or at or above the last.
            int L = longKnots.Length;
            for (int k = 0; k < L - 1; k++)
            {
                if ((longKnots[k] <= x) && (x < longKnots[k + 1]))
                {
                    return k;
                }
            }

            return -1;
        }

        protected double[] LonghandKnots
        {
            get
            {
                // Each knot is repeated by its multiplicity. Example: knots [0, 1, 2] with
                // multiplicities [3, 1, 3] give [0, 0, 0, 1, 2, 2, 2].
                if (longhandKnotArray == null)
                {
                    var totalLength = knotMultiplicities.Sum();
                    {
                        longhandKnotArray = new double[totalLength];
                        int outIterator = 0;

                        for (int knotsIterator = 0; knotsIterator < knots.Length; knotsIterator++)
                        {
                            int iterationCount = knotMultiplicities[knotsIterator];
                            for (int interationIterator = 0; interationIterator < iterationCount; interationIterator++)
                                longhandKnotArray[outIterator++] = knots[knotsIterator];
                        }
                    }
                }

                return longhandKnotArray;
            }
        }

        public virtual WideVector3 Sample(double u)
        {
            var controlPoints = ControlPointWideVector3Array;
            var longKnots = LonghandKnots;
            // The end cases return the end control points before the span search runs; that search
            // would give −1 for u equal to the last knot.
            if (u >= longKnots.Last())
                return controlPoints.Last();
            if (u <= longKnots.First())
                return controlPoints.First();

            var indexKnot = IndexOfKnotIntervalThatContains(u, longKnots);
            return DeBoor(indexKnot, Degree, u, controlPoints, longKnots);
        }

        public virtual WideVector3 Sample(double u, WideVector3[] controlPoints, double[] longKnots)
        {
            // Only the upper end is handled here. A u below the first knot reaches DeBoor with
            // span −1, where the index clamping keeps all lookups inside the arrays.
            if (u >= longKnots.Last())
                return controlPoints.Last();

            var indexKnot = IndexOfKnotIntervalThatContains(u, longKnots);
            return DeBoor(indexKnot, Degree, u, controlPoints, longKnots);
        }

        internal override WideRange1 USampleRange(RenderContext context)
        {
            var min = knots.First();
            var max = knots.Last();
            // The range runs from the first to the last distinct knot and is swapped when the
            // knots are stored in descending order.
            if (min > max)
            {
                var __ = min;
                min = max;
                max = __;
            }

            return new WideRange1 { Min = min, Max = max };
        }

        internal override WideVector3 UToPoint(RenderContext context, double t)
        {
            return Sample(t);
        }

        internal override WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double tStart, double tEnd, out double[] t)
        {
            // 20 samples, or 39 with double sampling. With 39 samples the step is halved, so the
            // 20 original parameters sit at the even indices and one new sample falls between each
            // pair.
            int count = 20;
            if (context.DoubleSampling)
                count = count * 2 - 1;
            var points = new WideVector3[count];
            t = new double[count];
            var deltaT = (tEnd - tStart) / (count - 1);
            for (int tIterator = 0; tIterator < count; tIterator++)
            {
                var tAt = tStart + tIterator * deltaT;
                points[tIterator] = UToPoint(context, tAt);
                t[tIterator] = tAt;
            }

            // Only points is reversed; t keeps the order from tStart to tEnd.
            if (backwards)
                Array.Reverse(points);

            return points;
        }
    }
}

/*
 * Adds per-control-point weights to a knotted B-spline curve. The weights are read from attribute
 * 8 and archived as an array only from version V11 onwards. A recursive Cox–de Boor basis function
 * is also supplied, and it works over a knot list written out in full with repeats.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    //ENTITY IfcRationalBSplineCurveWithKnots

    [ApexResource(ClassID.IfcRationalBSplineCurveWithKnots4)]
    public class IfcRationalBSplineCurveWithKnots : IfcBSplineCurveWithKnots
    {
        public const string TypeName = "IFCRATIONALBSPLINECURVEWITHKNOTS";

        private double[] weightsData;

        [ApexResource(330)]
        public double[] WeightsData { get { return weightsData; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 8 follows the knotted curve's eight attributes, at positions 0 to 7.
            this.weightsData = IfcNode.GetDoubleList(this, 8);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            float dummy = 0;
            // Archives before V11 hold a single float here instead; it passes through dummy so the
            // fields after it stay in step.
            if (ar.Version >= ApexVersion.V11)
            {
                ar.SerializeUpgradedFloatArray(ref weightsData);
            }
            else
            {
                ar.Serialize(ref dummy);
            }
        }

        #region check usage
        /// <summary>
        /// Returns basis function iControlPoint of the given degree at x. At degree 0 it is 1 on
        /// the half-open span [k[i], k[i+1]) and 0 elsewhere. Example: with knots 0, 0, 1, 1, i=1
        /// and x=0.5 it gives 1, and x=1 gives 0. Each degree step blends two lower-degree bases.
        /// </summary>
        internal static double CoxDeBoor(int iControlPoint, int degree, double x, double[] longKnots)
        {
            // Base case when degree of basis is 0
            if (degree == 0)
            {
                return ((longKnots[iControlPoint] <= x) && (x < longKnots[iControlPoint + 1]))
                    ? 1 : 0;
            }

            double basis = 0;
            double partA = CoxDeBoor(iControlPoint, degree - 1, x, longKnots);
            // A term is added only when its lower basis is non-zero; that basis is non-zero only
            // over a span of positive width, so the divisor is not zero here. Example: knots 0, 1,
            // 2, i=0, degree 1, x=0.5 gives partA=1, delta=0.5, result 0.5.
            if (partA != 0)
            {
                var delta = (x - longKnots[iControlPoint]) / (longKnots[iControlPoint + degree] - longKnots[iControlPoint]);
                basis += delta * partA;
            }

            var partB = CoxDeBoor(iControlPoint + 1, degree - 1, x, longKnots);
            // Likewise partB is non-zero only where k[i+degree+1] exceeds k[i+1], which keeps this
            // divisor positive.
            if (partB != 0)
            {
                var delta = (longKnots[iControlPoint + degree + 1] - x) / (longKnots[iControlPoint + degree + 1] - longKnots[iControlPoint + 1]);
                basis += delta * partB;
            }

            return basis;
        }
        #endregion
    }
}

/*
 * Defines a cosine transition curve segment from two attributes, a cosine term and a constant
 * term, archived after the base fields. Its curvature at distance s is constantTerm/2·(1 −
 * cos(πs/CosineTerm)), and its angle is the integral of that from 0. RawCurve hands the raw shape
 * to the IFC4 cosine transition code.
 */
using Apex;
using System;

namespace MiviVan.IFC4x3rc3
{
    /// <summary>
    /// This transition curve segment has a cosine shape as its transition curvature function.
    /// </summary>
    [ApexResource(ClassID.IfcCosine_4x3rc3)]
    public class IfcCosine : IfcSpiral, IFC4x3rc2.IIfcCurveSegmentCurve
    {
        new public const string TypeName = "IFCCOSINE";

        private double cosineTerm;
        private double constantTerm;

        public override int Dim => 2;

        [ApexResource(330)]
        public double CosineTerm => cosineTerm;

        [ApexResource(332)]
        public double ConstantTerm => constantTerm;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            cosineTerm = GetDouble(this, 1, 0);
            constantTerm = GetDouble(this, 2, 0);

            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref cosineTerm);
            ar.Serialize(ref constantTerm);
        }
        internal static Apex.WideVector2 RawCurve(double el, double L, double R)
        {
            return MiviVan.IFC4.IfcTransitionCurveSegment2D.RawCosine(el, L, R);
        }

        internal override void InitPolynomials(Apex.RenderContext a)
        {
        }
        /// <summary>
        /// With CosineTerm 100 and constantTerm 0.02, the curvature is 0 at s = 0, 0.01 at s = 50,
        /// and reaches the full 0.02 at s = 100.
        /// </summary>
        internal override double SignedDistToCurvature(double s)
        {
            double a = constantTerm;
            double am = (double)Math.PI / CosineTerm;
            return a/2 * (1 - Math.Cos(am*s));
        }
        /// <summary>
        /// Integral of the curvature from 0 to s. With the numbers above, s = 100 gives 0.01·(100 −
        /// 0) = 1, since sin π is 0.
        /// </summary>
        internal override double SignedDistToAngle(double s)
        {
            double a = constantTerm;
            double am = (double)Math.PI / CosineTerm;
            return a / 2 * (s - Math.Sin(am * s) / am);
        }

    }
}

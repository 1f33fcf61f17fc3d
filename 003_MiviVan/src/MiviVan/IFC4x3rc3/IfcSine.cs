/*
 * Defines a sine transition curve segment with a sine term, a linear term and a constant term,
 * read from attributes 1 to 3 and archived in that order after the base fields. The constant term
 * is a resource only from schema IFC4x3_RC4 on. RawCurve hands the raw shape to the IFC4 sine
 * transition code.
 */
using Apex;

namespace MiviVan.IFC4x3rc3
{
    /// <summary>
    /// This transition curve segment has a sine shape as its transition curvature function.
    /// </summary>
    [ApexResource(ClassID.IfcSine_4x3rc3)]
    public class IfcSine : IfcSpiral, IFC4x3rc2.IIfcCurveSegmentCurve
    {
        new public const string TypeName = "IFCSINE";

        private double sineTerm;
        private double? linearTerm;
        private double? constantTerm;

        public override int Dim => 2;

        [ApexResource(330)]
        public double SineTerm => sineTerm;

        [ApexResource(332)]
        public double? LinearTerm => linearTerm;
        [ApexResource(334, MinSchema = IfcFileSchema.gs.IFC4x3_RC4)]
        public double? ConstantTerm => constantTerm;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            sineTerm = GetDouble(this, 1, 0);
            // Both nullable terms are assigned a plain double here, so neither is null after
            // AssignAttributes.
            linearTerm = GetDouble(this, 2, 0);
            constantTerm = GetDouble(this, 3, 0);

            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref sineTerm);
            ar.Serialize(ref linearTerm);
            ar.Serialize(ref constantTerm);
        }

        internal static Apex.WideVector2 RawCurve(double el, double L, double R)
        {
            return IFC4.IfcTransitionCurveSegment2D.RawSine(el, L, R);
        }

        internal override void InitPolynomials(Apex.RenderContext a)
        {
        }
    }
}

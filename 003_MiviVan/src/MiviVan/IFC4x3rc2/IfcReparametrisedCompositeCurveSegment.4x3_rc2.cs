/*
 * Reads a reparametrised segment's parameter-value length and maps a base parameter range onto
 * 0..ParamLength, running backwards when the segment is not in the same sense.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcReparametrisedCompositeCurveSegment_4x3rc2)]
    public class IfcReparametrisedCompositeCurveSegment : IfcCompositeCurveSegment
    {
        public const string TypeName = "IFCREPARAMETRISEDCOMPOSITECURVESEGMENT";

        private IfcParameterValue paramLength;
        [ApexResource(320)]
        public IfcParameterValue ParamLength => paramLength;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            paramLength = GetChild<IfcParameterValue>(this);
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref paramLength);
        }

        /// <summary>
        /// For example, t0 = 2, t1 = 6, t = 3 and ParamLength = 8 give (3−2)·8/4 = 2 in the same
        /// sense and (6−3)·8/4 = 6 otherwise. Equal t0 and t1 return t unchanged so there is no
        /// division by zero.
        /// </summary>
        public double Reparametrise(double t0, double t1, double t)
        {
            if (t1 == t0) return t;
            return (SameSense ? t - t0 : t1 - t) * paramLength.Value / (t1 - t0);
        }
    }
}

/*
 * Holds a base curve, a list of curve segments from attribute 1, and an end placement. All three
 * are read after the base attributes, compressed once at the end, and serialized in the same
 * order. The curve's dimension is that of its base curve.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcSegmentedReferenceCurve_4x3rc2)]
    public class IfcSegmentedReferenceCurve : IfcBoundedCurve
    {
        public const string TypeName = "IFCSEGMENTEDREFERENCECURVE";

        private IfcBoundedCurve baseCurve;
        [ApexResource(320)]
        public IfcBoundedCurve BaseCurve => baseCurve;

        /// <summary>
        /// Read as a list from attribute 1, unlike the other two fields, which are found as typed
        /// children.
        /// </summary>
        private IfcCurveSegment[] segments;
        [ApexResource(322)]
        public IfcCurveSegment[] Segments => segments;

        private IfcPlacement endPoint;
        [ApexResource(324)]
        public IfcPlacement EndPoint => endPoint;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            baseCurve = GetChild<IfcBoundedCurve>();
            segments = GetList<IfcCurveSegment>(this, 1);
            endPoint = GetChild<IfcPlacement>();
            if (compress) CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref baseCurve);
            ar.Serialize(ref segments);
            ar.Serialize(ref endPoint);
        }

        public override int Dim => baseCurve.Dim;
    }
}

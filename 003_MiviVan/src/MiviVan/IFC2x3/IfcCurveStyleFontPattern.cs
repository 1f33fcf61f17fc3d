/*
 * One pattern entry of a curve style font, holding the visible and invisible segment lengths from
 * attributes 0 and 1, archived with SerializeExFloat after the base data.
 */
using System;
using Apex;


namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcCurveStyleFontPattern)]
    public class IfcCurveStyleFontPattern : IfcEntity
    {
        public const String TypeName = "IFCCURVESTYLEFONTPATTERN";

        private Double visibleSegmentLength;
        private Double invisibleSegmentLength;

        public override Type[] ParentTypes => new Type[] { typeof(IfcCurveStyleFont) };

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Missing lengths default to 0, and base.AssignAttributes is not called.
            visibleSegmentLength = GetDouble(0, 0);
            invisibleSegmentLength = GetDouble(1, 0);
            CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // The visible length is archived before the invisible one, and swapping them changes
            // the archive layout.
            ar.SerializeExFloat(ref visibleSegmentLength);
            ar.SerializeExFloat(ref invisibleSegmentLength);
        }

        [ApexResource(301)]
        public Double VisibleSegmentLength => visibleSegmentLength;

        [ApexResource(302)]
        public Double InvisibleSegmentLength => invisibleSegmentLength;
    }
}

/*
 * A vertical alignment, whose segments come either from attribute 7 (schemas up to RC2) or from
 * nested alignment segments. CurrentSegments picks between them once and caches the result.
 * GetYAtDistance finds the segment using each segment's own StartDistAlong rather than cumulative
 * lengths, turns the distance into a fraction of that segment, and asks the segment for the
 * height.
 */
using System.Linq;
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentVertical_4x3rc2)]
    public partial class IfcAlignmentVertical : IfcLinearElement
    {
        public new const string TypeName = "IFCALIGNMENTVERTICAL";

        #region Attributes
        
        IfcAlignmentVerticalSegment[] unnestedSegments;
        [ApexResource(339, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2)]
        public IfcAlignmentVerticalSegment[] Segments
        {
            get { return unnestedSegments; }
        }
        #endregion

        IfcAlignmentVerticalSegment[] nestedSegments;
        public IfcAlignmentVerticalSegment[] CurrentSegments
        {
            get
            {
                // As in the horizontal class, an existing Nests wins even when it is empty.
                // Entries that are not vertical segments become null.
                if (segments == null)
                {
                    nestedSegments = Nests?.OfType<IfcAlignmentSegment>().ToArray()?.
                        Select(seg => seg.DesignParameters as IfcAlignmentVerticalSegment).ToArray();
                    segments = nestedSegments ?? unnestedSegments;
                }
                return segments;
            }
        }
        IfcAlignmentVerticalSegment[] segments;
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (context.Schema <= IfcFileSchema.gs.IFC4x3_RC2)
                unnestedSegments = GetList<IfcAlignmentVerticalSegment>(7);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref unnestedSegments);
        }


        /// <summary>
        /// Cumulative HorizontalLength values, with one more entry than there are segments; the
        /// last entry is the total. The distance lookups in this class use StartDistAlong instead.
        /// </summary>
        double[] segmentStart;

        internal double GetSegmentStart(int i)
        {
            if (segmentStart == null)
            {
                var segs = CurrentSegments;
                int cnt = segs.Length;
                segmentStart = new double[cnt + 1];
                double s = 0;
                int k = 0;
                foreach (var seg in segs)
                {
                    segmentStart[k++] = s;
                    s += seg.HorizontalLength;
                }
                segmentStart[k] = s;
            }
            return segmentStart[i];
        }

        /// <summary>
        /// First pass: the first segment whose closed range holds the distance, so a shared
        /// boundary goes to the earlier one. Second pass: the last segment starting at or before
        /// the distance, covering gaps and overruns. Example with [0, 100] and [100, 250]: 100
        /// gives 0, 300 gives 1 and -5 gives -1.
        /// </summary>
        public int SegmentFromDistance(double distance)
        {
            var segs = CurrentSegments;
            for (int k = 0; k < segs.Length; k++)
                if (segs[k].StartDistAlong <= distance && (segs[k].StartDistAlong + segs[k].HorizontalLength) >= distance)
                    return k;
            for (int k = segs.Length - 1; k>= 0; k--)
                if (segs[k].StartDistAlong <= distance)
                    return k;
            return -1;
        }

        public double GetYAtDistance(RenderContext context, double distance)
        {
            var i = SegmentFromDistance(distance);
            if (i < 0) i = 0;
            // Reads the segments field directly. This relies on SegmentFromDistance having already
            // filled it through CurrentSegments.
            var seg = segments[i];
            var t01 = (distance - seg.StartDistAlong) / seg.HorizontalLength;
            // Example: distance 300 on a segment starting at 100 with length 150 gives 1.33, which
            // is clamped to 1.
            t01 = t01.Clamp01();
            return seg.GetYAtT01(context, t01);
        }

    }
}

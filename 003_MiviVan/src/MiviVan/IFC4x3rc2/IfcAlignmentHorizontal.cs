/*
 * A horizontal alignment, whose segments come either from attribute 8 (schemas up to RC2) or from
 * nested alignment segments. CurrentSegments chooses between the two once and caches the choice.
 * GetSegmentStart lazily builds cumulative start distances from the segment lengths.
 * SegmentFromDistance binary-searches those distances, and GetXZAtDistance turns a distance into a
 * fraction of one segment and asks that segment for the point. Neither cache is cleared in this
 * class, so they reflect the segments at first use.
 */
using System.Linq;
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc2
{
    [ApexResource(ClassID.IfcAlignmentHorizontal_4x3rc2)]
    public partial class IfcAlignmentHorizontal : IfcLinearElement
    {
        public new const string TypeName = "IFCALIGNMENTHORIZONTAL";

        #region Attributes

        /// <summary>
        /// Read but not used by the distance lookups below, which measure from 0.
        /// </summary>
        double? startDistAlong;
        [ApexResource(340)]
        public double? StartDistAlong
        {
            get { return startDistAlong; }
        }

        IfcAlignmentHorizontalSegment[] unnestedSegments;
        [ApexResource(342, MaxSchema = IfcFileSchema.gs.IFC4x3_RC2)]
        public IfcAlignmentHorizontalSegment[] Segments
        {
            get { return unnestedSegments; }
        }

        #endregion

        IfcAlignmentHorizontalSegment[] nestedSegments;
        public IfcAlignmentHorizontalSegment[] CurrentSegments
        {
            get
            {
                // If Nests exists, its result is used even when it is empty. An entry whose design
                // parameters are not horizontal becomes null in the array. Only when Nests is null
                // does the unnested list apply.
                if (ahSegments == null)
                {
                    nestedSegments = Nests?.OfType<IfcAlignmentSegment>().ToArray()?.
                        Select(seg => seg.DesignParameters as IfcAlignmentHorizontalSegment).ToArray();
                    ahSegments = nestedSegments ?? unnestedSegments;
                }
                return ahSegments;
            }
        }
        IfcAlignmentHorizontalSegment[] ahSegments;
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            startDistAlong = GetOptionalDouble(7);
            // Later schemas leave unnestedSegments null and rely on the nested segments.
            if (context.Schema <= IfcFileSchema.gs.IFC4x3_RC2)
                unnestedSegments = GetList<IfcAlignmentHorizontalSegment>(8);

            if (compress)
                CompressSubNodes();
        }
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref startDistAlong);
            ar.Serialize(ref unnestedSegments);
        }

        /// <summary>
        /// GetSegmentStart(0) fills the cache, and the last entry is the sum of all segment
        /// lengths. With no segments that sum is 0.
        /// </summary>
        public double TotalLength
        {
            get
            {
                if (segmentStart == null)
                    GetSegmentStart(0);
                return segmentStart.Last();
            }
        }

        /// <summary>
        /// Has one more entry than there are segments: entry k is where segment k starts and the
        /// last entry is the total. Example: lengths 10 and 20 give [0, 10, 30].
        /// </summary>
        double[] segmentStart;

        internal double GetSegmentStart(int i)
        {
            if (segmentStart == null)
            {
                var segments = CurrentSegments;
                int cnt = segments.Length;
                segmentStart = new double[cnt + 1];
                double s = 0;
                int k = 0;
                foreach (var seg in segments)
                {
                    segmentStart[k++] = s;
                    s += seg.SegmentLength;
                }
                segmentStart[k] = s;
            }
            return segmentStart[i];
        }

        /// <summary>
        /// Binary search over segmentStart, with a distance on a shared boundary going to the
        /// earlier segment. Example with [0, 10, 30]: distance 15 gives mid 0, and 15 is above 10,
        /// so iStart becomes 1 and segment 1 is returned. A distance past the total returns the
        /// last segment. A negative distance gives -1 when there are two or more segments, and 0
        /// when there is one. No segments gives -1.
        /// </summary>
        public int SegmentFromDistance(double distance)
        {
            GetSegmentStart(0);
            var iStart = 0;
            var iEnd = segmentStart.Length - 2;
            int TrySegment()
            {
                if (iEnd < iStart)
                    return -1;
                if (iEnd == iStart)
                    return iStart;
                var mid = (iStart + iEnd) >> 1;
                if (distance < GetSegmentStart(mid))
                {
                    iEnd = mid - 1;
                    return TrySegment();
                }
                else if (distance <= GetSegmentStart(mid + 1))
                    return mid;
                iStart = mid + 1;
                return TrySegment();
            }
            return TrySegment();
        }

        public WideVector2 GetXZAtDistance(RenderContext context, double distance)
        {
            var i = SegmentFromDistance(distance);
            // Mapping -1 to 0 and clamping t01 sends distances before the start to the first point
            // and distances past the end to the last point.
            if (i < 0) i = 0;
            var seg = CurrentSegments[i];
            // The fraction is measured from this segment's cumulative start, not from its own
            // start point.
            var t01 = (distance - GetSegmentStart(i)) / seg.SegmentLength;
            t01 = t01.Clamp01();
            return seg.GetXZAtT01(context, t01);
        }
    }
}

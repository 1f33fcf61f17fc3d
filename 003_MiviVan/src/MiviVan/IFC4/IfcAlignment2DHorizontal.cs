/*
 * Holds the ordered horizontal segments of an alignment and turns a distance along it into a 2D
 * point. The start distance of each segment is summed once from the segment lengths into a cached
 * array. TotalLength, the binary search in SegmentFromDistance and XZFromDistance all read that
 * array. GetPoints walks each segment in fixed parameter steps, skipping the part before
 * StartDistAlong, and takes each point's height from an optional vertical alignment. The cache is
 * built on first use from whatever Segments holds at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DHorizontal
	// SUBTYPE OF IfcGeometricRepresentationItem;
	// StartDistAlong : OPTIONAL IfcLengthMeasure;
	// Segments: LIST [1:?] OF IfcAlignment2DHorizontalSegment;
	// contents in a 2D plane, with (0,0,0) as the start point.
	// Need to add Vertical to make a useful 3D curve
	[ApexResource(ClassID.IfcAlignment2DHorizontal)]
	public partial class IfcAlignment2DHorizontal : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCALIGNMENT2DHORIZONTAL";

		#region Attributes

		private IfcAlignment2DHorizontalSegment[] segments;
		/// <summary>
		/// Cumulative start distances with one more entry than there are segments, so the last
		/// entry is the total length; segment lengths 10 and 20 give {0, 10, 30}.
		/// </summary>
		private double[] segmentStart;

		[ApexResource(320)]
		public double? StartDistAlong
		{
			get { return GetOptionalDouble(this, 0); }
		}

		[ApexResource(321)]
		public IfcAlignment2DHorizontalSegment[] Segments
		{
			get { return segments; }
		}

		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			segments = GetList<IfcAlignment2DHorizontalSegment>(this, 1, false);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref segments);
		}
		#endregion

		/// <summary>
		/// Builds the cumulative array on the first call and then only indexes it; i may equal the
		/// segment count to get the end of the last segment.
		/// </summary>
		double GetSegmentStart(int i)
		{
			if (segmentStart == null)
			{
				var segs = Segments;
				segmentStart = new double[segs.Length + 1];

				double ss = 0;
				int index = 0;

				foreach (var seg in segs)
				{
					segmentStart[index++] = ss;
					ss += seg.CurveGeometry.SegmentLength;
				}
				segmentStart[index] = ss;
			}

			return segmentStart[i];
		}

		public double TotalLength
		{
			get
			{
				if (segmentStart == null)
					GetSegmentStart(0);
				return segmentStart.Last();
			}
		}

		public int SegmentFromDistance(double distance)
		{
			GetSegmentStart(0);

			int iStart = 0;
			// The array has count + 1 entries, so this is the index of the last segment; with no
			// segments it is -1 and the search returns -1.
			int iEnd = segmentStart.Length - 2;

			// Recursive binary search that narrows iStart..iEnd; when the range is one segment it
			// returns it without testing the distance. For example, -5 with three segments returns
			// 0, but -5 with two segments returns -1.
			int TrySegment()
			{
				if (iEnd < iStart)
				{
					return -1;
				}
				else if (iEnd == iStart)
				{
					return iStart;
				}

				int iTry = (iStart + iEnd) >> 1;

				// A distance exactly on a boundary satisfies the upper test of the earlier
				// segment, so 10 in {0, 10, 30} resolves to segment 0.
				if (distance < GetSegmentStart(iTry))
				{
					iEnd = iTry - 1;
					return TrySegment();
				}
				else if (distance <= GetSegmentStart(iTry + 1))
				{
					return iTry;
				}
				else
				{
					iStart = iTry + 1;
					return TrySegment();
				}
			}

			return TrySegment();
		}



		public WideVector2 XZFromDistance(RenderContext context, double distance)
		{
			// Distances before the start use the first segment, so this needs at least one segment.
			int iSeg = System.Math.Max(0, SegmentFromDistance(distance));
			var seg = Segments[iSeg].CurveGeometry;

			// Fraction into the segment, clamped so that distances past its end give its end
			// point; a segment starting at 10 with length 20 at distance 25 gives 0.75.
			double t = (distance - GetSegmentStart(iSeg)) / seg.SegmentLength;
			t = t.Clamp01();
			return seg.GetXZAtT01(context, t);
		}

		internal WideVector3[] GetPoints(RenderContext context, IfcAlignment2DVertical vertical)
		{
			const float granularity = 40; // 40 sections per arc
			const float step = 1.0f / granularity;

			double segStart = 0;
			double lstart = StartDistAlong ?? 0.0;
			var pointList = new List<WideVector3>();

			var segs = Segments;
			for (int iSeg = 0; iSeg < segs.Length; iSeg++)
			{

				var curve = segs[iSeg].CurveGeometry;

				// Fraction of this segment that lies before StartDistAlong; with lstart 15, a
				// segment start of 10 and a length of 20 this is 0.25, and segments wholly before
				// lstart give at least 1 and are skipped.
				double start = segStart >= lstart ? 0 : (lstart - segStart) / curve.SegmentLength;

				if (start < 1.0)
				{

					for (double j = start; j <= 1.0; j += step)
					{
						WideVector2 p1 = curve.GetXZAtT01(context, j);
						// The distance is measured from the first segment's start, the same origin
						// the cached array uses, and is the value the vertical alignment is asked
						// about.
						double dist = GetSegmentStart(iSeg) + j * curve.SegmentLength;
						// With no vertical alignment every point has height 0.
						double y = vertical?.GetYAtDistance(context, dist) ?? 0.0;
						pointList.Add(new WideVector3(in p1, y));
					}
				}
				segStart += curve.SegmentLength;
			}

			return pointList.ToArray();
		}
	}
}

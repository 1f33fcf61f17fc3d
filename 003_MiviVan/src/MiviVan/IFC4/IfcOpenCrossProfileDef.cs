/*
 * Holds an open cross-section given as runs of width and slope, read from attributes 2 to 5, and
 * turns them into a cumulative polyline that GetOpenPoints builds once and caches. LerpWithSimilar
 * blends two such profiles point by point. When both profiles carry tags it aligns them through
 * IndexTags and IndexOf; otherwise it pairs points by position. Its results keep only the cached
 * points, with widths, slopes and tags cleared, so GetOpenPoints is the only way to read their
 * shape.
 */
using Apex;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Defines an open profile by a start position and a profile path. This is a refinement of profiles classes IfcParameterizedProfileDef and IfcCurveBoundedProfileDef in order to handle lateral and lining profiles in IfcAlignment.
    /// </summary>
    [ApexResource(ClassID.IfcOpenCrossProfileDef)]
    public class IfcOpenCrossProfileDef : IfcProfileDef
    {
        public const string TypeName = "IFCOPENCROSSPROFILEDEF";

        private bool horizontalWidths;
        private double[] widths;
        private double[] slopes;
        private string[] tags;

        // convenience
        [ApexResource(320)]
        public bool HorizontalWidths { get => horizontalWidths; }

        [ApexResource(322)]
        public double[] Widths { get => widths; }

        [ApexResource(324)]
        public double[] Slopes { get => slopes; }

        [ApexResource(326)]
        public string[] Tags { get => tags; }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            this.horizontalWidths = GetValue(2, true);
            this.widths = GetDoubleList(3);
            this.slopes = GetDoubleList(4);
            this.tags = GetOptionalStringList(5);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.Serialize(ref horizontalWidths);
            ar.Serialize(ref widths);
            ar.Serialize(ref slopes);
            ar.Serialize(ref tags);
        }

        public override IfcCurve ProfileCurve => base.ProfileCurve;

        /// <summary>
        /// Counts the start point plus one point per strictly positive width, so widths {1, 0, 2}
        /// give 3, while GetOpenPoints still returns 4 points for them.
        /// </summary>
        public int CountDistinctPoints()
        {
            int ret = 1;

            for(int i = 0; i < widths.Length; i++)
			{
                if(widths[i] > 0)
                    ret++;
			}

            return ret;
		}

        /// <summary>
        /// Polyline cache: null until the first GetOpenPoints call, or set directly on profiles
        /// that LerpWithSimilar produces.
        /// </summary>
        private WideVector3[] storedPositions;

		/// <summary>
		/// Returns the open polyline, which is stored in metric
		/// </summary>
		public WideVector3[] GetOpenPoints()
        {
            // The cached array itself is returned, so a caller that changes its elements changes
            // every later result. Returning the cache first also lets interpolated profiles, whose
            // widths are null, still answer.
            if (storedPositions != null)
                return storedPositions;

            // Holds one point per run end plus the start. Index 0 keeps the default WideVector3,
            // and each later point is the running sum of all steps before it.
            storedPositions = new WideVector3[widths.Length + 1];

            var vPos = new WideVector3();

            for(int i = 0; i < widths.Length; i++)
			{
                // With horizontal widths the width is the X step itself; otherwise it is measured
                // along the slope. The Y step uses the tangent of the slope for horizontal widths
                // and the sine otherwise. For width
                // 2 and slope 0.5 along the slope, the step is about (1.755, 0.959).
                if(horizontalWidths)
                    vPos.X += widths[i];
                else
                    vPos.X += widths[i] * Math.Cos(slopes[i]);
                vPos.Y += widths[i] * (horizontalWidths ? Math.Tan(slopes[i]) : Math.Sin(slopes[i]));
                storedPositions[i + 1] = vPos;
            }             

            return storedPositions;
        }

        // for testing purpose only
        public static void TestLerp(RenderContext context)
		{
            // The first profile measures widths horizontally and the second along the slope. Their
            // tag lists differ by c and e, so both unmatched directions of IndexTags are
            // exercised, at fractions 0, 0.5 and 1.
            var prof0 = new IfcOpenCrossProfileDef();
            prof0.tags = new string[] { "a", "b", "d", "e" };
            prof0.horizontalWidths = true;
            prof0.widths = new double[] { 1, 2, 3 };
            prof0.slopes = new double[] { 0.2, 0.4, 0.6 };

            var prof1 = new IfcOpenCrossProfileDef();
            prof1.tags = new string[] { "a", "b", "c", "d" };
            prof1.widths = new double[] { 0.7, 1.5, 4 };
            prof1.slopes = new double[] { 0.2, 0.6, 0.3 };

            var pr0 = prof0.LerpWithSimilar(context, prof1, 0);

            var pr50 = prof0.LerpWithSimilar(context, prof1, 0.5);

            var pr1 = prof0.LerpWithSimilar(context, prof1, 1);

            return;
		}

        public override IfcProfileDef LerpWithSimilar(RenderContext context, IfcProfileDef other, double fraction)
        {
            // The cast is unchecked, so passing a profile of another class throws
            // InvalidCastException.
            var prof = (IfcOpenCrossProfileDef)other;
            var thisStartPoints = GetOpenPoints();
            var otherStartPoints = prof.GetOpenPoints();

            // Tag alignment is used only when both profiles carry tags; the i-th tag names the
            // i-th open point.
            if (tags != null && prof.tags != null)
            {
                var tagIndices = IndexTags(prof);
                var fPointsLerped = new WideVector3[tagIndices.Count];
                int ip = 0;
                WideVector3 wStart = new WideVector3();
                WideVector3 oStart = new WideVector3();
                // For an entry with -1 on one side, that side's point from its previous matched
                // entry is reused, or the default point if none came yet. An unmatched tag
                // therefore blends against its neighbour's position.
                foreach (var indices in tagIndices)
                {
                    if (indices.Item1 != -1)
                        wStart = thisStartPoints[indices.Item1];
                    if (indices.Item2 != -1)
                        oStart = otherStartPoints[indices.Item2];
                    fPointsLerped[ip++] = wStart.Lerp(oStart, fraction);
                }
                IfcOpenCrossProfileDef retTags = (IfcOpenCrossProfileDef)Clone();
                retTags.tags = null;
                retTags.widths = null;
                retTags.slopes = null;
                retTags.storedPositions = fPointsLerped;
                return retTags;
            }
            else
            {
                // simple else
                var ret = (IfcOpenCrossProfileDef)Clone();
                // Pairs points by index, so other must have at least as many points as this
                // profile; any extra points on other are ignored.
                var nCount = thisStartPoints.Length;
                ret.tags = null;
                ret.widths = null;
                ret.slopes = null;
                ret.storedPositions = new WideVector3[nCount];
                for(int i = 0; i < nCount; i++)
				{
                    ret.storedPositions[i] = thisStartPoints[i].Lerp(otherStartPoints[i], fraction);
                }
                return ret;
            }
        }

        /// <summary>
        /// Aligns the two tag lists like a merge. On a mismatch it first looks ahead in o for this
        /// side's tag and, if found, emits o's skipped tags as (-1, j). Failing that, it looks
        /// ahead here for o's tag and emits this side's skipped tags as (i, -1). If neither is
        /// found it stops. For {a,b,d,e} against {a,b,c,d} the result is (0,0), (1,1), (-1,2),
        /// (2,3), (3,-1).
        /// </summary>
        private List<(int,int)> IndexTags(IfcOpenCrossProfileDef o)
        {
            var result = new List<(int, int)>();

            int i0 = 0;
            int j0 = 0;

            while(i0 < tags.Length && j0 < o.tags.Length)
			{
                if(tags[i0] == o.tags[j0])
				{
                    result.Add((i0, j0));
                    i0 += 1;
                    j0 += 1;
                }
                else
				{
                    int j1 = IndexOf(tags[i0], o, j0 + 1);
                    int i1 = IndexOf(o.tags[j0], this, i0 + 1);
                    if(j1 != -1)
					{
                        for (int j = j0; j < j1; j++)
                            result.Add((-1, j0++));   
                    }
                    else if(i1 != -1)
					{
                        for (int i = i0; i < i1; i++)
                            result.Add((i0++, -1));
                    }
                    else
					{
                        break;
					}
				}
			}

            // Everything left after the loop, including all tags after a break, is emitted
            // unpaired: first this side's tags, then o's.
            for (int i = i0; i < tags.Length; i++)
                result.Add((i0++, -1));
            for (int j = j0; j < o.tags.Length; j++)
                result.Add((-1, j0++));

            return result;
		}

        /// <summary>
        /// Linear search from iStart using string equality. It returns the first later match, so
        /// with duplicate tags the earliest one wins, and it returns -1 when nothing matches or
        /// iStart is past the end.
        /// </summary>
        private static int IndexOf(string tag, IfcOpenCrossProfileDef def, int iStart)
		{
            for(int i = iStart; i < def.tags.Length; i++)
			{
                if (tag == def.tags[i])
                    return i;
			}
            return -1;
        }
    }
}

/*
 * Axis-aligned box search for the point octree, inclusive on every face.
 */
using System;

namespace Apex
{
	public partial class PointOctree
    {
        public class CuboidSearch : IPointOctreeSearchVolume
        {
            WideVector3 Min;
            WideVector3 Max;
            public CuboidSearch(in WideVector3 min, in WideVector3 max)
            {
                this.Min = min;
                this.Max = max;
            }

            /// <summary>
            /// Starts from all eight children and keeps only one side of an axis when the box
            /// cannot reach the other. Min equal to the centre means the + side only, which matches
            /// the tie rule used on insertion. For example, centre (0,0,0) with a box running from
            /// X 1 to 3 leaves RightKids, mask 170.
            /// </summary>
            public int GetOverlappingChildren(SearchContext context)
            {
                int overlaps = 255;
                if (Min.X >= context.center.X) overlaps &= RightKids;
                if (Max.X < context.center.X) overlaps &= LeftKids;
                if (Min.Y >= context.center.Y) overlaps &= BottomKids;
                if (Max.Y < context.center.Y) overlaps &= TopKids;
                if (Min.Z >= context.center.Z) overlaps &= BackKids;
                if (Max.Z < context.center.Z) overlaps &= FrontKids;
                return overlaps;
            }

            public bool Contains(in WideVector3 pos)
            {
                return pos.X >= Min.X && pos.Y >= Min.Y && pos.Z >= Min.Z
                                        && pos.X <= Max.X && pos.Y <= Max.Y && pos.Z <= Max.Z;
            }

            bool IPointOctreeSearchVolume.Contains(in WideVector3 pos)
            {
                return Contains(pos);
            }
        }
    }
}

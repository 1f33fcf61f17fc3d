/*
 * Root of a point octree that also keeps the box it must cover. The box is gathered first, and
 * EndPlan turns it into the root cube. Points are then inserted with AddPoint and read back
 * through GetFruit or GetFruitIndices, which test each leaf point against the search volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
    partial class RootPointOctree : PointOctree
    {
        double armLength;
        WideVector3 center;
        WideRange3 bbox;

        /// <summary>
        /// Returns the next representable double above x: one step up the bit pattern for
        /// positives, one step down (toward zero) for negatives, and double.Epsilon for zero.
        /// </summary>
        public static double NextDouble(double x)
        {
            unsafe
            {
                long px = BitConverter.DoubleToInt64Bits(x);
                if (x > 0)
                    return BitConverter.Int64BitsToDouble(px + 1);
                else if (x < 0)
                    return BitConverter.Int64BitsToDouble(px - 1);
                else
                    return double.Epsilon;
            }
        }

        public RootPointOctree() : base()
        {
            armLength = 0;
            this.center = new WideVector3(0.0, 0.0, 0.0);
            bbox = WideRange3.Empty;
        }

        /// <summary>
        /// The points only size the root cube; none of them are inserted.
        /// </summary>
        public RootPointOctree(List<WideVector3> points)
        {
            this.bbox = WideRange3.Empty;
            foreach (WideVector3 p in points)
                bbox.Include(p);
			EndPlan();
		}

		/// <summary>
		/// Ends planning: the root becomes the cube around the planned box.
		/// </summary>
		public void EndPlan()
		{
			if (bbox.IsEmpty) return;
			center = bbox.Mid;
			// Half the largest extent, one step larger: a 10 × 4 × 2 box gives an arm just over 5
			// around its midpoint.
			armLength = NextDouble(Math.Max(bbox.X.Size, Math.Max(bbox.Y.Size, bbox.Z.Size)) * 0.5);
		}

		public IEnumerable<PointOctreeFruit> GetFruit(IPointOctreeSearchVolume search)
		{
			foreach (PointOctree node in GetNodesCoveringVolume(search, armLength, center))
			{
				if (node.Fruit != null)
				{
					var f = node.Fruit;
					int fruitCount = f.Count();
					for (int i = 0; i < fruitCount; i++)
					{
						if (search.Contains(f[i].point))
							yield return f[i];
					}
				}
			}
		}

		public IEnumerable<int> GetFruitIndices(IPointOctreeSearchVolume search)
		{
			foreach (PointOctree node in GetNodesCoveringVolume(search, armLength, center))
			{
				if (node.Fruit != null)
				{
					var f = node.Fruit;
					int fruitCount = f.Count();
					for (int i = 0; i < fruitCount; i++)
					{
						if (search.Contains(f[i].point))
							yield return f[i].index;
					}
				}
			}
		}

		public void AddPoint(in PointOctreeFruit fruit)
		{
            AddPoint(fruit, armLength, center);
        }
    }
}

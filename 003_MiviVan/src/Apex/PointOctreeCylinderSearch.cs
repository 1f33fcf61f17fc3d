using System;

namespace Apex
{
	public partial class PointOctree
	{
		public partial class CylinderSearch : IPointOctreeSearchVolume
		{
			WideVector3 start;
			WideVector3 end;
			WideVector3 invDiff;
			CuboidSearch bboxSearch;
			WideVector3 delta;

			double radius;
			double radiusSq;
			double deltaLenSq;
			WideVector3 deltaTimesInvDeltaDotDelta;
			bool segment;

			/// <summary>
			/// Clips the parameter range t along one axis to the slab between x0 and x1. Returns
			/// false once the range is empty. A segment parallel to the axis either leaves t
			/// unchanged or empties it.
			/// </summary>
			static bool RangeTests1D(ref WideRange1 t, double x0, double x1, double startX, double endX, double invDiff)
			{
				if (startX == endX)
				{
					if (startX < x0 || startX > x1)
					{
						t = WideRange1.Empty;
						return false;
					}
					// else t completely covers
				}
				else
				{
					double tMin = (startX - x0) * invDiff;
					double tMax = (startX - x1) * invDiff;

					// A negative invDiff swaps which boundary is entered first.
					if (tMin > tMax)
					{
						// minimum axial t is where the x1 boundary/surface intersects 
						if (tMax > t.Min) t.Min = tMax;
						if (tMin < t.Max) t.Max = tMin;
					}
					else
					{
						// minimum axial t is where the x0 boundary/surface intersects 
						if (tMin > t.Min) t.Min = tMin;
						if (tMax < t.Max) t.Max = tMax;
					}
				}
				return t.Min <= t.Max;
			}

			bool IPointOctreeSearchVolume.Contains(in WideVector3 pos)
			{
				return Contains(pos);
			}
		}
	}
}

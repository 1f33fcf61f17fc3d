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

			/// <summary>
			/// Points within radius of the segment from start to end (or of the whole line when
			/// segment is false).
			/// </summary>
			public CylinderSearch(in WideVector3 start, in WideVector3 end, double radius, bool segment)
			{
				this.start = start;
				this.end = end;
				this.radius = radius;
				this.segment = segment;
				radiusSq = radius * radius;
				delta = end - start;
				deltaLenSq = delta.LengthSquared;
				invDiff = new WideVector3(1 / delta.X, 1 / delta.Y, 1 / delta.Z);
				deltaTimesInvDeltaDotDelta = deltaLenSq == 0 ? WideVector3.Zero : delta * (1 / deltaLenSq);
				var r = new WideVector3(radius, radius, radius);
				var box = new WideRange3(new System.Collections.Generic.List<WideVector3> { start, end });
				bboxSearch = new CuboidSearch(box.Min - r, box.Max + r);
			}

			public bool Contains(in WideVector3 pos)
			{
				double t = (pos - start).Dot(deltaTimesInvDeltaDotDelta);
				if (segment) t = t.Clamp01();
				return (start + delta * t).DistanceSquared(pos) <= radiusSq;
			}

			/// <summary>
			/// The children the cylinder's bounding box reaches; an unbounded line may reach all.
			/// </summary>
			public int GetOverlappingChildren(SearchContext context) => segment ? bboxSearch.GetOverlappingChildren(context) : 255;

			bool IPointOctreeSearchVolume.Contains(in WideVector3 pos)
			{
				return Contains(pos);
			}
		}
	}
}

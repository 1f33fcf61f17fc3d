/*
 * Abstract parametric surface that maps between uv parameters and 3D points and turns uv triangles
 * into flat faces. Derived types override UVToPoint and, if they wrap in u, WrapsInU. PointToUV
 * inverts the mapping by sampling a uv grid whose points are cached in a SampleContext, and
 * GetNormalAt builds on it. The EnsureNonWrappingLoopUs pair unrolls a face loop's u values across
 * the seam of a wrapping surface: it first tries a between-check for each pivot and falls back to
 * an area test. SampleContext carries the cache and the angle unit that these calls share.
 */
using Apex;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;

namespace MiviVan.IFC4
{
	public abstract class IfcSurface : IfcGeometricRepresentationItem
	{
		public abstract int Dim
		{
			get;
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
		/// <summary>
		/// Returns null by default, but PointToUV reads PointCache from its context, so a non-null
		/// context must be supplied before sampling.
		/// </summary>
		public virtual SampleContext GetSampleContext(RenderContext context)
		{
			return null;
		}
		/// <summary>
		/// The base returns the zero vector for every uv, so PointToUV on it returns range.Min.
		/// </summary>
		public virtual WideVector3 UVToPoint(in WideVector2 uv, SampleContext sampleContext)
		{
			return default(WideVector3);
		}
		/// <summary>
		/// Get a UV closest to point, by checking the UV sampled cloud of points
		/// </summary>
		/// <param name="point"></param>
		/// <param name="sampleContext"></param>
		/// <returns>a close approximation to UV co-ords</returns>
		public virtual WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
		{
			// With the default unit range and 100 by 100 steps, the grid has 101 by 101 = 10201
			// samples, both ends included; for example, x = 50 gives u = 0.5.
			var range = UVSampleRange(sampleContext);
			var step = UVSampleSteps;
			bool hasNoCache = sampleContext.PointCache == null;
			// The first call fills the cache, and later calls look up the exact uv keys. Those
			// lookups only succeed when the range and steps match the call that filled the cache.
			if(hasNoCache)
				sampleContext.PointCache = new Dictionary<WideVector2, WideVector3>();

			var bestUV = WideVector2.MaxValue;
			var bestValue = double.MaxValue;

			var uv = range.Min;
			for(int y = 0; y <= step.Y; y++)
			{
				uv.Y = range.Y.Lerp((double)y / step.Y);
				for(int x = 0; x <= step.X; x++)
				{
					uv.X = range.X.Lerp((double)x / step.X);

					double closeness;
					if(hasNoCache)
					{
						var newXyz = UVToPoint(uv, sampleContext);
						sampleContext.PointCache[uv] = newXyz;
						closeness = newXyz.DistanceSquared(point);
					}
					else
						closeness = sampleContext.PointCache[uv].DistanceSquared(point);

					// Only a strictly smaller distance replaces the best, so ties keep the earlier
					// sample in row-by-row order from range.Min.
					if(closeness < bestValue)
					{
						bestValue = closeness;
						bestUV = uv;
					}
				}
			}
			// Stays WideVector2.MaxValue only if no sample gives a distance below double.MaxValue.
			return bestUV;
		}

		/// <summary>
		/// The unit normal at a point on the surface: the cross product of the surface's steps in
		/// u and in v at the point's uv.
		/// </summary>
		public virtual WideVector3 GetNormalAt(in WideVector3 point, SampleContext sampleContext)
		{
			// Central differences taken 1e-4 either side of the grid uv, so the normal is only as
			// exact as PointToUV's grid allows.
			const double step = 1e-4;
			var uv = PointToUV(point, sampleContext);
			var du = UVToPoint(new WideVector2(uv.X + step, uv.Y), sampleContext) - UVToPoint(new WideVector2(uv.X - step, uv.Y), sampleContext);
			var dv = UVToPoint(new WideVector2(uv.X, uv.Y + step), sampleContext) - UVToPoint(new WideVector2(uv.X, uv.Y - step), sampleContext);
			return WideVector3.Cross(du, dv).Normalized;
		}

		/// <summary>
		/// When false, both EnsureNonWrappingLoopUs methods just copy out the even-indexed uvs.
		/// </summary>
		public virtual bool WrapsInU => false;

		/// <summary>
		/// Fallback that uses only the even entries. For each pivot point it shifts every u at or
		/// above the pivot down by whole turns, and keeps the arrangement whose signed area around
		/// a point half a turn left of the pivot is greatest.
		/// </summary>
		public WideVector2[] EnsureNonWrappingLoopUs_Alternate(
		WideVector3[] points, WideVector2[] pointUVs, SampleContext sampleContext, int debugIDNumber)
		{
			double Granulate(double u)
			{
				// granulate to a useful resolution for impossibly small faces (because the UV co's can stop being unique)
				return Math.Ceiling(u * 0x400 /* 1024 */) / 0x400 /* 1/1024 */;
			}

			// pointUVs holds two entries per loop point, and the point's own uv is at the even
			// index; for example, 6 entries give 3 uvs from indexes 0, 2 and 4.
			var N = pointUVs.Length / 2;
			var finalResult = new WideVector2[N];
			var result = finalResult;

			if(!WrapsInU)
			{
				for(int i = 0; i < N; i++)
					finalResult[i] = pointUVs[i << 1];
				return finalResult;
			}

			// One full turn in the context's angle units: 2π when the unit is the radian, or 360
			// when AngleUnitInRadians is π/180.
			var revInAngleUnits = sampleContext.RadiansToAngleUnits(PI2);

			double greatest_area = double.MinValue;
			for(int outer = 0; outer < N; outer++)
			{
				var pivotUattempt = Granulate(pointUVs[outer << 1].X);

				for(int inner = 0; inner < N; inner++)
				{
					var attemptABU = Granulate(pointUVs[inner << 1].X);
					double uInner;
					// With a turn of 6.283 and a pivot of 1.0, u = 3.0 becomes -3.283 and u = 0.5
					// stays, so the loop is cut at the pivot.
					if(attemptABU >= pivotUattempt)
					{
						uInner = Granulate(pointUVs[inner << 1].X - revInAngleUnits);
						while(uInner >= pivotUattempt)
							uInner -= revInAngleUnits;
					}
					else
						uInner = attemptABU;
					finalResult[inner].X = uInner;
					finalResult[inner].Y = pointUVs[inner << 1].Y;
				}
				var pivot = new WideVector2(pivotUattempt - 0.5 * revInAngleUnits, 0); // origin on the outside of the loop choice

				// using that origin, sum the area of all the triangles formed around it by the chosen 2D polygon
				var area = 0.0;
				for(int current = 1; current < N; current++)
				{
					area += WideVector2.SignedAreaOfTriangleX2(pivot, finalResult[current - 1], finalResult[current]);
				}

				// if this is the largest area solution, use this set of UV
				if(area > greatest_area)
				{
					if(result == finalResult) // if aliased, make an unaliase temp storage
						result = new WideVector2[finalResult.Length];
					// Copying, rather than keeping a reference, matters because the next pivot
					// rewrites finalResult in place.
					Array.Copy(finalResult, result, finalResult.Length);
					greatest_area = area;
				}
			}

			// An empty input skips the pivot loop and returns the empty array.
			return result;
		}

		/// <summary>
		/// First method tried. For each candidate pivot, u values are unrolled below the pivot, and
		/// the first pivot that keeps every odd entry in u between its neighbouring points is used.
		/// </summary>
		public WideVector2[] EnsureNonWrappingLoopUs(WideVector3[] points, WideVector2[] pointUVs, SampleContext sampleContext, int debugIDNumber)
		{
			double Granulate(double u)
			{
				// granulate to a useful resolution for impossibly small faces (because the UV co's can stop being unique)
				return Math.Ceiling(u * 0x400 /* 1024 */) / 0x400 /* 1/1024 */;
			}

			var pL = pointUVs.Length;
			var N = pL / 2;
			var result = new WideVector2[N];
			if(!WrapsInU)
			{
				for(int i = 0; i < N; i++)
					result[i] = pointUVs[i << 1];
				return result;
			}

			// Only u is unrolled; v is copied once up front.
			for(int j = 0; j < N; j++)
				result[j].Y = pointUVs[j * 2].Y;

			var revInAngleUnits = sampleContext.RadiansToAngleUnits(PI2);

			var us = new double[pL];
			for(int outer = 0; outer < N; outer++)
			{
				var pivotUattempt = Granulate(pointUVs[outer << 1].X);
				for(int inner = 0; inner < pL; inner++)
				{
					// Unlike the fallback, odd entries are shifted too, because the check below
					// compares them against the points around them.
					var attemptABU = Granulate(pointUVs[inner].X);
					if(attemptABU >= pivotUattempt)
					{
						us[inner] = Granulate(pointUVs[inner].X - revInAngleUnits);
						while(us[inner] >= pivotUattempt)
							us[inner] -= revInAngleUnits;
					}
					else
						us[inner] = attemptABU;
				}

				// now, being a loop, what do we start with?
				int start = pL - 2;

				// Starting from the last point closes the loop: the first test is entry pL-1 lying
				// between the last point and the first.
				bool outerLoopOk = true;
				for(int q = 0; outerLoopOk && q < pL; q += 2)
				{
					if(BetweenOrIrrelevant(us[start + 1], us[start], us[q]))
						start = q;
					else
						outerLoopOk = false;
				}
				if(outerLoopOk)
				{
					for(int c = 0; c < N; c++)
						result[c].X = us[c << 1];

					return result;
				}
			}

			// Every pivot failed the check; the counter is static, so it totals across all
			// surfaces.
			fails++;
			return EnsureNonWrappingLoopUs_Alternate(points, pointUVs, sampleContext, debugIDNumber);
		}
		static int fails = 0;

		/// <summary>
		/// Equal ends accept any value, and otherwise value must lie in the closed interval,
		/// whichever end is larger.
		/// </summary>
		private bool BetweenOrIrrelevant(double value, double a, double b)
		{
			if(a == b)
				return true;
			return a > b ? value >= b && value <= a : value >= a && value <= b;
		}

		/// <summary>
		/// Moves angleEnd and angleMid into [angleStart, angleStart + one turn) through the refs,
		/// and only the return value carries a backward choice. For example, with start 0, mid 5,
		/// end 1 and a turn of 2π, mid lies past end, so it returns 1 - 6.283 = -5.283.
		/// </summary>
		private double LineWraps(double angleStart, ref double angleMid, ref double angleEnd, SampleContext sampleContext, double oneRevolutionInAngleUnits)
		{
			while(angleEnd - angleStart >= oneRevolutionInAngleUnits)
			{
				angleEnd = angleEnd - oneRevolutionInAngleUnits;
			}
			while(angleEnd < angleStart)
			{
				angleEnd = angleEnd + oneRevolutionInAngleUnits;
			}
			if(angleStart == angleEnd)
				return angleEnd;

			while(angleMid - angleStart >= oneRevolutionInAngleUnits)
				angleMid = angleMid - oneRevolutionInAngleUnits;

			while(angleMid < angleStart)
				angleMid = angleMid + oneRevolutionInAngleUnits;

			if(angleMid <= angleEnd)
				return angleEnd;
			return angleEnd - oneRevolutionInAngleUnits;
		}

		public virtual WideRange2 UVSampleRange(SampleContext context) => WideRange2.Unit;
		public virtual Point UVSampleSteps => new Point(100, 100);

		/// <summary>
		/// uv must hold three corners. xyz is sampled from them when not given, and flatEdge is
		/// allocated when null.
		/// </summary>
		public void AddTrianglePossiblySubdividing(
			List<FlatGeometry> faceList, SampleContext sampleContext, uint colour,
			WideVector2[] uv, bool[] flatEdge = null, WideVector3[] xyz = null)
		{
			if(xyz == null)
			{
				xyz = new[] { UVToPoint(in uv[0], sampleContext), UVToPoint(in uv[1], sampleContext), UVToPoint(in uv[2], sampleContext) };
			}

			// recursionDepth starts at 1, so depths 1, 2 and 3 split and depth 4 emits, which
			// gives 4^3 = 64 faces per input triangle.
			int recursionMax = 4;

			if(recursionDepth < recursionMax)
			{
				var midUVs = new[]
				{
					uv[0].Lerp(uv[1], 0.5),
					uv[1].Lerp(uv[2], 0.5),
					uv[2].Lerp(uv[0], 0.5)
				};

				if(flatEdge == null)
					flatEdge = new bool[3];
				// The incoming flags are cleared, so every midpoint below is sampled from the
				// surface, not interpolated.
				flatEdge[0] = false;
				flatEdge[1] = false;
				flatEdge[2] = false;

				var midPoints = new[]
				{
					flatEdge[0] ? xyz[0].Lerp(xyz[1], 0.5) : UVToPoint(midUVs[0], sampleContext),
					flatEdge[1] ? xyz[1].Lerp(xyz[2], 0.5) : UVToPoint(midUVs[1], sampleContext),
					flatEdge[2] ? xyz[2].Lerp(xyz[0], 0.5) : UVToPoint(midUVs[2], sampleContext),
				};

				// recursionDepth is an instance field that must return to its entry value, so the
				// decrement follows all four child calls.
				recursionDepth++;
				// Three corner triangles and then the centre triangle, each keeping the parent's
				// uv order.
				AddTrianglePossiblySubdividing(
					faceList, sampleContext, colour,
					new[] {uv[0],midUVs[0],midUVs[2] },
					new[] { flatEdge[0], false , flatEdge[2] },
					new[] { xyz[0], midPoints[0], midPoints[2] });

				AddTrianglePossiblySubdividing(
					faceList, sampleContext, colour,
					new[] { uv[1],midUVs[1],midUVs[0] },
					new[] { flatEdge[1], false, flatEdge[0] },
					new[] { xyz[1], midPoints[1], midPoints[0] });

				AddTrianglePossiblySubdividing(
					faceList, sampleContext, colour,
					new[] { uv[2],midUVs[2],midUVs[1] },
					new[] { flatEdge[2], false , flatEdge[1] },
					new[] { xyz[2], midPoints[2], midPoints[1] });

				AddTrianglePossiblySubdividing(
					faceList, sampleContext, colour,
					new[] { midUVs[0],midUVs[1],midUVs[2] },
					new[] { false,false,false },
					new[] { midPoints[0], midPoints[1], midPoints[2] });

				recursionDepth--;
			}
			else
			{
				// The face's winding follows the uv order passed in.
				var face = new Geometry.LoopyFace(xyz[0], xyz[1], xyz[2], colour);

				faceList.Add(face);
			}
		}

		/// <summary>
		/// Same single face as the subdividing method's last level, with no split, and it samples
		/// all three corners.
		/// </summary>
		public void AddTriangle(List<FlatGeometry> faceList, SampleContext sampleContext, WideVector2[] uv, uint colour)
		{
			var xyz = UVToPoint(uv[0], sampleContext);
			var xyz1 = UVToPoint(uv[1], sampleContext);
			var xyz2 = UVToPoint(uv[2], sampleContext);

			var face = new Geometry.LoopyFace(xyz, xyz1, xyz2, colour);
			faceList.Add(face);
		}

		private int recursionDepth = 1;
	}

	/// <summary>
	/// Shared between the sampling calls of one surface: it carries the uv point cache, the angle
	/// unit and a scale guideline.
	/// </summary>
	public class SampleContext
	{
		public Dictionary<WideVector2, WideVector3> PointCache;

		/// <summary>
		/// Divides by the size of the unit; for example, with AngleUnitInRadians = π/180, 2π
		/// becomes 360.
		/// </summary>
		public double RadiansToAngleUnits(double radians) => radians / AngleUnitInRadians;
		public double AngleUnitInRadians = 1;
		public double ScaleGuideline;
	}
}

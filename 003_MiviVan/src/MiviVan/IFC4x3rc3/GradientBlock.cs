using System;
using System.Diagnostics;
using System.Collections.Generic;
using Apex;
using System.Linq;
using static System.Math;
using MiviVan.IFC4;
using static Apex.DirectX;

#pragma warning disable CS0659

namespace MiviVan.IFC4x3rc3
{
	/// <summary>
	/// It's a block in a horizontal and a vertical gradient polyline. It is typically defined by a horixontal and vertical curve segment.
	/// I created this because you cannot magically intersect a horizontal with a vertical, so a block is an intersection of a horizontal and a vertical.
	/// These have all of: horizontal u, vertical u, 2D and 3D arclengths.
	/// Unit for everything is meters.
	/// </summary>
	[DebuggerDisplay("{ToString()}")]
	public class GradientBlock: IComparable<GradientBlock>
	{
		/// <summary>
		/// Only one of the two segments is set by the constructor; the other stays null until the
		/// block is paired, and a null segment counts as zero start distance and class ID 0.
		/// </summary>
		internal IGradientSegment HorizCurveSeg { get; set; }
		internal IGradientSegment VertCurveSeg { get; set; }
		
		public GradientBlock HorizSegStartBlock { get; set; }
		public GradientBlock VertSegStartBlock { get; set; }

		public double Dist2DSinceHoriz { get; set; }
		public double Dist2DSinceVert { get; set; }

		/// <summary>
		/// Local block range (local meaning without Dist2DSinceHoriz included)
		/// </summary>
		public WideRange1 Dist2DRange { get; set; }
		public WideRange1 HorizURange { get; set; }
		/// <summary>
		/// This is cumulative along the whole gradient, 
		/// not just this block with Dist3DRange.Min starting at zero for th first block.
		/// </summary>
		public WideRange1 Dist3DRange { get; set; }



		/// <summary>
		/// A block is drawn with as many steps as the finer of its two segments needs; a segment of
		/// any other type counts as 2 steps.
		/// </summary>
		public int Steps => Math.Max(StepsFor(HorizCurveSeg), StepsFor(VertCurveSeg));

		public double BlockDist2D => Dist2DRange.Max - Dist2DRange.Min;

		/// <summary>
		/// The segment goes into the horizontal or vertical slot depending on the flag; uRange is
		/// always stored as the horizontal U range.
		/// </summary>
		internal GradientBlock(IGradientSegment segment, in WideRange1 uRange, bool horizontal, in WideRange1 dist2DRange)
		{
			if (horizontal)
			{
				HorizCurveSeg = segment;
			}
			else
			{
				VertCurveSeg = segment;
			}
			HorizURange = uRange;
			Dist2DRange = dist2DRange;
		}

		int StepsFor(IGradientSegment segment)
		{
			switch (segment)
			{
				case IFC4x3rc2.IfcCurveSegment ics:
					return ics.Steps;
				case IFC4x3rc2.IfcCompositeCurveSegment comp:
					return comp.Steps;
				default:
					return 2;
			}
		}

		public override string ToString()
		{
			string h = HorizCurveSeg?.ToString().Split(' ')[0] ?? "-";
			string v = VertCurveSeg?.ToString().Split(' ')[0] ?? "-";
			return string.Format("d2:{0} d3:{1} uh:{2} h:{3}, v:{4}", Dist2DRange, Dist3DRange, HorizURange, h, v);
		}

		/// <summary>
		/// Orders by start distance, then by end distance, so blocks with the same start sort
		/// shorter first. Equal ranges compare as 0.
		/// </summary>
		public int CompareTo(GradientBlock other)
		{
			double d = Dist2DRange.Min - other.Dist2DRange.Min;
			if (d < 0)
				return -1;
			if (d > 0)
				return 1;
			d = Dist2DRange.Max - other.Dist2DRange.Max;
			if (d < 0)
				return -1;
			if (d > 0)
				return 1;
			return 0;
		}

		/// <summary>
		/// For letting the computation enumerator generate e.g. 100 blocks and then
		/// making them user-split to the actual number of actual rendering steps.
		/// Results in temporarily broken state about 
		/// between (aCurSeg.EndU == aBlock.HorizURange.Min) state
		/// and when the similar thing has been done to vertical.
		/// </summary>
		public void ShrinkDist2DAndURanges(in WideRange1 d2dRangeNew)
		{
			// Maps the new 2D range linearly onto the U range. For example, old 2D [0,10] with U
			// [0,1] shrunk to [2,5] gives U [0.2,0.5].
			var uRngNew = new WideRange1
			{
				Min = HorizURange.Lerp(Dist2DRange.Delerp(d2dRangeNew.Min)),
				Max = HorizURange.Lerp(Dist2DRange.Delerp(d2dRangeNew.Max))
			};
			// U must be computed from the old Dist2DRange, so Dist2DRange is only replaced
			// afterwards.
			HorizURange = uRngNew;
			Dist2DRange = d2dRangeNew;
		}

		static ClassID SegmentToClassID(IGradientSegment segment, out IFC4.IfcCurve parentCurve)
		{
			switch (segment)
			{
				case IFC4x3rc2.IfcCurveSegment ics:
					parentCurve = ics.ParentCurve;
					return parentCurve.ClassID;
				case IFC4x3rc2.IfcCompositeCurveSegment comp:
					parentCurve = comp.ParentCurve;
					return parentCurve.ClassID;
				default:
					if (segment == null)
					{
						parentCurve = null;
						return 0;
					}
					parentCurve = null;
					// This is the class ID of the segment's own type. No parent curve is returned
					// in this case.
					return (ClassID)segment.GetType().ClassID();
			}
		}

		internal double Dist2DToHorizontalU(RenderContext context, double dist2dGlobal)
		{
			return HorizURange.Lerp(Dist2DRange.Delerp(dist2dGlobal));
		}

		double SegmentStartDistance(IGradientSegment segment, RenderContext context)
		{
			switch (segment)
			{
				case IFC4x3rc2.IfcCurveSegment ics:
					return ics.SegmentStartDistance(context);
				case IFC4x3rc2.IfcCompositeCurveSegment comp:
					return 0;
				case null:
					return 0;
				default:
					throw new NotImplementedException($"SegmentStartDistance {segment}");
			}
		}

		internal static double TotalU(List<GradientBlock> blocks)
		{
			// This is the sum of the U sizes over all blocks.
			return blocks.Sum(block => block.HorizURange.Size);
		}

		internal static double TotalDist3D(List<GradientBlock> blocks)
		{
			return blocks.Sum(block => block.Dist3DRange.Size);
		}

		/// <summary>
		/// Blocks must already be sorted along the alignment. A new segment starts whenever the
		/// reference changes from the previous block, and its running 2D distance resets to zero.
		/// </summary>
		internal static void CalculateBlock3DArcLengthsAndMissings(RenderContext context, List<GradientBlock> blocks)
		{
			IGradientSegment lastHoriz = null;
			IGradientSegment lastVert = null;
			double distSinceHoriz = 0;
			double distSinceVert = 0;
			GradientBlock startHorizBlock = null;
			GradientBlock startVertBlock = null;

			double total = 0.0;
			foreach (var block in blocks)
			{
				if (block.HorizCurveSeg != lastHoriz)
				{
					startHorizBlock = block;
					lastHoriz = block.HorizCurveSeg;
					distSinceHoriz = 0;
				}
				if (block.VertCurveSeg != lastVert)
				{
					startVertBlock = block;
					lastVert = block.VertCurveSeg;
					distSinceVert = 0;
				}
				block.HorizSegStartBlock = startHorizBlock;
				block.VertSegStartBlock = startVertBlock;
				// The distance since the segment start is assigned before adding this block's
				// size, so the first block of each segment gets 0.
				block.Dist2DSinceHoriz = distSinceHoriz;
				block.Dist2DSinceVert = distSinceVert;
				distSinceHoriz += block.Dist2DRange.Size;
				distSinceVert += block.Dist2DRange.Size;
				// This needs Dist2DSinceHoriz and Dist2DSinceVert to be set first, because the 3D
				// length is measured from the block's offset inside each segment.
				var dist3d = block.GetIntraBlockDist3D(context, block.BlockDist2D);
				block.Dist3DRange = new WideRange1 { Min = total, Max = total + dist3d };
				total += dist3d;
			}
		}

		/// <summary>
		/// Currently this is done because there is not analytical inverse for
		/// arclength function of gradient segment.
		/// </summary>
		public double Dist3DToDist2D_Search(RenderContext context, double dist3d)
		{
			var rng2d = Dist2DRange; // p
			var rng3d = Dist3DRange; // f(p)
			if (dist3d <= rng3d.Min)
				return rng2d.Min;
			if (dist3d >= rng3d.Max)
				return rng2d.Max;
			// The search narrows the bracket, assuming the 3D length grows monotonically with 2D
			// distance. It stops once the 3D bracket is under 0.5 mm.
			while (true)
			{
				double rng3dSize = rng3d.Size;
				double rel3DPos = (dist3d - rng3d.Min) / rng3dSize;
				// Squeezing the guess toward the middle keeps it within [0.25,0.75] of the
				// bracket. A guess of 0.9, for example, becomes 0.7, so the bracket always shrinks
				// even when the ends sit at a flat spot.
				double containedRel3DPos = (rel3DPos + 0.5) * 0.5;
				double p2dGuess = rng2d.Lerp(containedRel3DPos);
				if (rng3dSize < 0.0005)
				{
					return p2dGuess;
				}
				double f3dGuess = Dist3DRange.Min + GetIntraBlockDist3D(context, p2dGuess - Dist2DRange.Min);
				if (f3dGuess > dist3d)
				{
					rng2d.Max = p2dGuess;
					rng3d.Max = f3dGuess;
				}
				else
				{
					rng2d.Min = p2dGuess;
					rng3d.Min = f3dGuess;
				}
			}
		}

		public double GetIntraBlockDist3D(RenderContext context, double dist2d)
		{
			var classIDV = SegmentToClassID(VertCurveSeg, out IFC4.IfcCurve curveV);
			var classIDH = SegmentToClassID(HorizCurveSeg, out IFC4.IfcCurve curveH);
			// Positions are measured from the start of each segment plus how far this block lies
			// inside it. The difference vStart - hStart passes the offset of the vertical segment.
			var hStart = SegmentStartDistance(HorizCurveSeg, context) + Dist2DSinceHoriz;
			var vStart = SegmentStartDistance(VertCurveSeg, context) + Dist2DSinceVert;
			var rng = new WideRange1(hStart, hStart+ dist2d);
			return IFC4.IfcCurve.XYCurveAndYCurveToDist3D(context, curveH, curveV, rng, vStart - hStart);
		}
	}
}

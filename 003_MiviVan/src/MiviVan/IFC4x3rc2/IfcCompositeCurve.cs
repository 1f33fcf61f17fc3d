/*
 * Joins a list of segments into one curve. For point lists, it samples each segment's parent
 * curve, reverses the result when the segment is not same-sense, and appends it to the running
 * list. For curve segments, it lazily builds and caches one GradientBlock per segment. Each block
 * holds the segment's cumulative 2D distance range and, in horizontal use, its cumulative
 * parameter range. Sampling and distance-to-parameter conversion all read that cache. Render
 * samples distances, maps each distance to a parameter through the blocks, and then finds the
 * point by walking the segments.
 */
using Apex;
using MiviVan.IFC4;
using MiviVan.IFC4x3rc3;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC4x3rc2 {
	[ApexResource(ClassID.IfcCompositeCurve_4x3rc2)]
	public class IfcCompositeCurve : IfcBoundedCurve, IIfcCompositeCurve {
		public const string TypeName = "IFCCOMPOSITECURVE";
		IfcSegment[] segments;
		[ApexResource(320)]
		public IfcSegment[] Segments { get { return segments; } }

		bool selfIntersect;
		[ApexResource(322)]
		public bool SelfIntersect { get { return selfIntersect; } }

		public override int Dim {
			get {
				// An empty segment list gives 0. Otherwise the result is the largest parent
				// dimension, and a segment with no recognised parent counts as 2. For example, one
				// 3D parent among 2D ones gives 3.
				var segments = Segments;
				if (segments.Length == 0) {
					return 0;
				}
				else {
					return segments.Max(seg => { return ParentCurve(seg)?.Dim ?? 2; });
				}
			}
		}

		public override void AssignAttributes(
			IfcNode parent, AssignContext context, bool compress) {

			base.AssignAttributes(parent, context, false);
			this.segments = GetList<IfcSegment>(this, 0);
			// An absent attribute 1 is treated as not self-intersecting.
			this.selfIntersect = GetOptionalBool(this, 1) ?? false;

			if (compress) {
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize<IfcSegment>(ref segments);
			ar.Serialize(ref selfIntersect);
		}

		internal override void AddToMesh(RenderContext context) {
			// Only planar curves add a tessellation contour. For any other dimension this method
			// does nothing.
			if (Dim == 2) {
				var points = this.CurvePoints2D(context, false);
				context.DDC.dc.AddTessContour2(points, (uint)points.Count());
			}
		}

		IfcCurve ParentCurve(IfcSegment segment) {
			if (segment is IfcCompositeCurveSegment segment2) {
				return segment2.ParentCurve;
			}
			else if (segment is IfcCurveSegment segment3) {
				return segment3.ParentCurve;
			}
			// Any other segment kind has no parent, so both point methods skip it.
			return null;
		}

		internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards,
				double? start = null, double? length = null) {
			var segmentPoints = new List<WideVector2>();
			foreach (var segment in Segments) {
				bool reverseSense = false;
				var par = ParentCurve(segment);
				if (segment is IfcCompositeCurveSegment segmentBase) {
					reverseSense = !segmentBase.SameSense;
				}
				else if (segment is IfcCurveSegment base2) {
					// For a curve segment, its parent is sampled from the segment's start
					// distance, and the end distance is passed as the length argument.
					start = base2.SegmentStartDistance(context);
					length = base2.SegmentEndDistance(context);
				}
				if (par != null) {
					var parentPoints = new List<WideVector2>(par.CurvePoints2D(context, false, start: start, length: length));
					if (reverseSense) {
						parentPoints.Reverse();
					}
					// The new points are reconciled with those already gathered, using a 0.0001
					// tolerance, before they are appended.
					CleanUpPoints(0.0001, segmentPoints, parentPoints);
					segmentPoints.AddRange(parentPoints);
				}
			}
			// Reversal is applied once to the joined list, after every segment has been added in
			// order.
			if (backwards) {
				segmentPoints.Reverse();
			}
			return segmentPoints.ToArray();
		}

		internal override WideVector3[] WholeCurvePoints3D(RenderContext context, bool backwards,
				out double[] t, WideVector2? receivedTConstraints) {
			t = null;
			var segmentPoints = new List<WideVector3>();
			foreach (var segment in Segments) {
				bool reverseSense = false;
				var par = ParentCurve(segment);
				if (segment is IfcCompositeCurveSegment base1) {
					reverseSense = !base1.SameSense;
				}
				else if (segment is IfcCurveSegment base2) {
					base2.SegmentStartDistance(context);
					base2.SegmentEndDistance(context);
				}
				if (par != null) {
					var parentPoints = new List<WideVector3>(par.WholeCurvePoints3D(context, false, out t, null));
					if (reverseSense) {
						parentPoints.Reverse();
					}
					CleanUpPoints(0.0001, segmentPoints, parentPoints);
					segmentPoints.AddRange(parentPoints);
				}
			}
			if (backwards) {
				segmentPoints.Reverse();
			}
			return segmentPoints.ToArray();
		}

		/// <summary>
		/// Null until EnsureBlocks first runs. Nothing here clears it, so the blocks reflect the
		/// segments as they were at first use.
		/// </summary>
		protected List<GradientBlock> blocks;
		protected void EnsureBlocks(RenderContext context) {
			if (blocks == null) {
				blocks = GenerateBlocks(context);
			}
		}

		internal virtual List<GradientBlock> GenerateBlocks(RenderContext context) {
			var blocks = GetBlocks(context, Segments, true);
			GradientBlock.CalculateBlock3DArcLengthsAndMissings(context, blocks);
			return blocks;
		}

		/// <summary>
		/// Example: two curve segments with end-to-end distances 10 and 5, and parameter widths 10
		/// and 5, give distance ranges [0,10] and [10,15]. In horizontal use they also get
		/// parameter ranges [0,10] and [10,15]. Otherwise the parameter range stays empty. Any
		/// non-curve segment throws.
		/// </summary>
		internal override List<GradientBlock> GetBlocks(RenderContext context, IfcSegment[] segments, bool isHorizontal) {
			var blocks = new List<GradientBlock>();
			double elev3DArcLengthAsLast = 0;
			double hor2DArcLengthAsLast = 0;
			foreach (var segment in segments) {
				if (segment is IfcCurveSegment sg) {
					var parentLength2D = sg.EndToEndDistance(context);
					var horizontalDistRange = WideRange1.Empty;
					if (isHorizontal) {
						var w2df = hor2DArcLengthAsLast;
						var seg2DLength = sg.ParameterRangeWidth(context);
						horizontalDistRange = new WideRange1(w2df, w2df + seg2DLength);
						hor2DArcLengthAsLast = w2df + seg2DLength;
					}
					var dist2DRange = new WideRange1(elev3DArcLengthAsLast, elev3DArcLengthAsLast + parentLength2D);
					var block = new GradientBlock(sg, in horizontalDistRange, isHorizontal, in dist2DRange);
					blocks.Add(block);
					elev3DArcLengthAsLast += parentLength2D;
				} else {
					throw new System.NotImplementedException($"composite curve GetBlocks {segment}");
				}
			}
			return blocks;
		}

		internal override bool SupportsSampleUValues => true;

		/// <summary>
		/// Each block with a parameter range contributes Steps evenly spaced values from its
		/// minimum to its maximum. The Min call holds the last value at the range end despite
		/// rounding. Example: range [10,15] with 6 steps gives 10, 11, 12, 13, 14, 15. The
		/// colour-change list is returned empty.
		/// </summary>
		internal override List<double> GetSampleUValues(RenderContext context, out List<double> colourChangeUValues) {
			EnsureBlocks(context);
			colourChangeUValues = new List<double>();
			var uList = new List<double>();
			var cCount = blocks.Count;
			for (int i = 0; i < cCount; i++) {
				var item = blocks[i];
				if (!item.HorizURange.IsEmpty) {
					var steps = item.Steps;
					var size = item.HorizURange.Size;
					var s = size / (steps - 1);
					double size2 = 0;
					for (int j = 0; j < steps; j++) {
						size2 = System.Math.Min(size, s * j) + item.HorizURange.Min;
						uList.Add(size2);
					}
				}
			}
			return MiviVan.IFC4x3rc3.IfcAlignment.DedupingMergeLists(uList, new List<double>());
		}

		/// <summary>
		/// Works like GetSampleUValues but over the distance ranges, and every block contributes,
		/// whether or not it has a parameter range.
		/// </summary>
		internal override List<double> GetSampleDistValues(RenderContext context, out List<double> colourChangeDistValues) {
			EnsureBlocks(context);
			colourChangeDistValues = new List<double>();
			var distList = new List<double>();
			var cCount = blocks.Count;
			for (int i = 0; i < cCount; i++) {
				var item = blocks[i];
				var steps = item.Steps;
				var size = item.Dist2DRange.Size;
				var s = size / (steps - 1);
				double distValue = 0;
				for (int j = 0; j < steps; j++) {
					distValue = System.Math.Min(size, s * j) + item.Dist2DRange.Min;
					distList.Add(distValue);
				}
			}
			return MiviVan.IFC4x3rc3.IfcAlignment.DedupingMergeLists(distList, new List<double>());
		}

		/// <summary>
		/// Blocks are scanned in order. minHU holds the parameter maximum of the last block that
		/// had a parameter range, or 0 if none has one yet. Example: with block 1 at distance
		/// [0,10] and parameters [0,10], and block 2 at distance [10,15] with no parameters,
		/// distance 12 returns 10. A distance outside every block throws.
		/// </summary>
		internal double Dist2DToU(RenderContext context, double dist) {
			this.EnsureBlocks(context);
			var minHU = 0.0;
			foreach (var block in blocks) {
				if (!block.HorizURange.IsEmpty) {
					minHU = block.HorizURange.Max;
				}
				if (block.Dist2DRange.Contains(dist)) {
					if (!block.HorizURange.IsEmpty) {
						var horizU = block.Dist2DToHorizontalU(context, dist);
						return horizU;
					}
					else {
						return minHU;
					}
				}
			}
			throw new System.NotImplementedException();
		}

		internal override WideVector3 DistToPoint(RenderContext context, double dist) {
			var u = Dist2DToU(context, dist);
			return UToPoint(context, u);
		}

		/// <summary>
		/// The parameter is treated as running through all segments end to end, and each earlier
		/// segment's width is subtracted in turn. Example: with widths 10 and 5, u = 12 becomes 2
		/// on the second segment, and u = 20 is clamped to 5 on the last one.
		/// </summary>
		internal override WideVector3 UToPoint(RenderContext context, double u) {
			var segments = Segments;
			for (int i = 0; i < segments.Length; i++) {
				if (segments[i] is IfcCurveSegment curveSegment) {
					var uRange = curveSegment.ParameterRangeWidth(context);
					if (u <= uRange || i == segments.Length - 1) {
						if (u > uRange) { u = uRange; }
						return curveSegment.UToPoint(context, u);
					}else {
						u -= uRange;
					}
				} else {
					throw new System.NotImplementedException("composite curve UToPoint {seg}");
				}
			}
			throw new System.NotImplementedException("composite curve u out of range");
		}

		/// <summary>
		/// Points come from the block-based distance samples, so the polyline follows the cached
		/// blocks rather than CurvePoints2D.
		/// </summary>
		public void Render(RenderContext context, MiviVan.IFC4.IfcProduct product) {
			this.EnsureBlocks(context);
			var points = new List<Apex.WideVector3>(); 
			var dists = this.GetSampleDistValues(context, out List<double> colourByValues);
			foreach (var dist in dists) {
				var point = this.DistToPoint(context, dist);
				points.Add(point);
			}
			MiviVan.IFC4x3rc3.IfcAlignment.RenderLatePolyLine(context,points.ToArray(), product, true);
		}
	}
}

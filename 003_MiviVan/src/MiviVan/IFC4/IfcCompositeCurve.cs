/*
 * Represents a curve built from an ordered list of segments, each wrapping a parent curve that is
 * sampled on its own and chained onto the result. Point sampling walks Segments in order, flips a
 * segment's points when it runs against its parent curve, passes each join through CleanUpPoints,
 * and appends; the whole list is flipped at the end when backwards is requested. Dim decides
 * whether AddToMesh feeds a 2D contour.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Apex;


namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCompositeCurve4)]
	public class IfcCompositeCurve : IfcBoundedCurve , IIfcCompositeCurve
	{
		public new const string TypeName = "IFCCOMPOSITECURVE";

		// attributes
		private bool selfIntersect;


		// associated instances
		[ApexResource(310)]
		public IfcCompositeCurveSegment[] Segments { get { return GetChilds<IfcCompositeCurveSegment>(this); } }

		// properties
		[ApexResource(311)]
		public bool SelfIntersect { get { return selfIntersect; } }

		/// <summary>
		/// The largest Dim among the segments, so one 3D segment makes the whole curve 3D; with no
		/// segments it is 0.
		/// </summary>
		public override int Dim {
			get {
				var segs = Segments;
				if( segs.Length == 0 )
					return 0;

				return segs.Select(seg => seg.Dim).Max();
			}
		}


		// methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			
			selfIntersect = GetValue(this, 1, false);
			
			if (compress)
				CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref selfIntersect);
		}

		internal override void AddToMesh(RenderContext context)
		{
			// Only 2D composites add a tessellation contour; any other Dim adds nothing.
			if( Dim == 2 ) {
			   	WideVector2[] p = CurvePoints2D(context, false);
			   	context.DDC.dc.AddTessContour2(p, (uint)p.Count());
		   	}
		}

		internal override WideVector3 UToPoint(RenderContext context, double t)
		{
			return base.UToPoint(context, t);
		}

		internal override WideVector2[] CurvePoints2D(RenderContext context, bool backwards = false, double? start = null, double? length = null)
		{
			var segPoints = new List<WideVector2>();
			foreach( var seg in Segments ) {
				var curve = seg.ParentCurve as IfcBoundedCurve;
				var points = new List<WideVector2>(curve.CurvePoints2D(context, false));
				if (!seg.SameSense )
					points.Reverse();

				const double clTolerance = 0.0001;
				// CleanUpPoints sees both the points gathered so far and the new segment before
				// they are joined, at a tolerance of 0.0001.
				CleanUpPoints(clTolerance, segPoints, points);

				segPoints.AddRange(points);
			}

			if (backwards)
				segPoints.Reverse();

			return segPoints.ToArray();
		}

		internal override WideVector3[] WholeCurvePoints3D(RenderContext context, bool backwards, out double[] t, WideVector2? receivedTConstraints = null)
		{
			// t is reassigned by every segment's call, so on return it holds the last segment's
			// parameters, or null when there are no segments.
			t = null;
			var segPoints = new List<WideVector3>();
			foreach( var seg in Segments ) {
				var curve = seg.ParentCurve as IfcBoundedCurve;
				var points = new List<WideVector3>(curve.WholeCurvePoints3D(context, false, out t));
				if (!seg.SameSense )
					points.Reverse();

				const double clTolerance = 0.0001;
				CleanUpPoints(clTolerance, segPoints, points);

				segPoints.AddRange(points);
			}

			if (backwards)
				segPoints.Reverse();

			return segPoints.ToArray();
		}

		protected override void Render(RenderContext context)
		{
			base.Render(context);
			return;
		}
	}
}

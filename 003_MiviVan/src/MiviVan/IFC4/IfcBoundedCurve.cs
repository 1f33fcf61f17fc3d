/*
 * Abstract base for bounded curves, with a helper that returns a curve's 2D points in
 * anticlockwise order.
 */
using Apex;

using System;
using System.Collections.Generic;

namespace MiviVan.IFC4
{
	public abstract class IfcBoundedCurve : IfcCurve
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
		/// <summary>
		/// The curve's points in the plane, turned to run anticlockwise.
		/// </summary>
		internal WideVector2[] AntiClockwiseCurvePoints2D(RenderContext context)
		{
			var points = CurvePoints2D(context, false);
			// A positive doubled loop area from the IFC2x3 helper is taken as the opposite
			// winding, so the array is reversed in place.
			if (MiviVan.IFC2x3.IfcBoundedCurve.AreaOfLoopX2(points) > 0.0)
				Array.Reverse(points);
			return points;
		}

		/// <summary>
		/// Calling this on a curve type that does not override it throws.
		/// </summary>
		internal virtual List<IFC4x3rc3.GradientBlock> GetBlocks(RenderContext context, IFC4x3rc2.IfcSegment[] segments, bool isHorizontal)
		{
			throw new NotImplementedException($"GetBlocks not implemented {this}");
		}
	}
}

/*
 * Abstract conic that is placed by its Position child and whose points come from subclasses
 * through ConicPoints3D. The Position transform is worked out once and cached, and CurvePoints3D
 * passes it to the shared IFC2x3 ellipse sampler. CurvePoints3DTrimToEdgeCurve turns an edge's two
 * end vertices into start and end angles in the conic's plane, then samples between them.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcConic : IfcCurve
	{
		[ApexResource(310)]
		public IfcAxis2Placement Position => GetChild<IfcAxis2Placement>(this);

		public override int Dim => Position.Dim;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcAxis2Placement>(this, 0, context, compress);
		}

		/// <summary>
		/// Filled on the first Transform call; later calls return this matrix even when they pass a
		/// different context.
		/// </summary>
		System.Nullable<WideMatrix43> transform;
		public WideMatrix43 Transform(RenderContext context)
		{
			if(!transform.HasValue)
				transform = Position.Transform(context);
			return transform.Value;
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

		/// <summary>
		/// Points of the conic from tStart to tEnd radians on an ellipse with the two semi axes,
		/// placed by the conic's Position (see the IFC2x3 conic).
		/// </summary>
		internal WideVector3[] CurvePoints3D(RenderContext context, bool backwards, double tStart, double tEnd, double semiAxis1, double semiAxis2, out double[] t)
		{
			return MiviVan.IFC2x3.IfcConic.EllipsePoints(Transform(context), backwards, tStart, tEnd, semiAxis1, semiAxis2, out t);
		}

		internal abstract WideVector3[] ConicPoints3D(RenderContext context, bool backwards, double uStartRadians, double uEndRadians, out double[] t);

		internal WideVector3[] CurvePoints3DTrimToEdgeCurve(RenderContext context, IfcEdgeCurve edgeCurve, bool sameSense, in WideMatrix43 toObj, double radius1, double radius2)
		{
			var edge = edgeCurve.EdgeAsWideLine3;
			// toObj must map world points into the conic's local frame, so that each vertex's
			// angle is read about the conic's centre.
			var obStart = toObj.TransformCoord(edge.Start);
			var obEnd = toObj.TransformCoord(edge.End);
			var startAngle = obStart.PositiveAtan2;
			var endAngle = obEnd.PositiveAtan2;
			// Runs when the angle order disagrees with sameSense, and adds a turn to one end to
			// fix it. For example, with sameSense true, start 5.0 and end 1.0, end becomes 7.28 so
			// the sweep increases. With sameSense false, start 1 and end 2, start becomes 7.28.
			if(!((endAngle > startAngle) ^ !sameSense))
			{
				if(endAngle > startAngle)
					startAngle += PI2;
				else
					endAngle += PI2;
			}
			// Equal angles get here only when sameSense is false, because with sameSense true the
			// branch above has already added 2π to the end.
			if(endAngle == startAngle) // full revolution
				endAngle = endAngle + PI2;
			double[] t=null;
			// The angle order alone sets the direction, so backwards is passed as false.
			return ConicPoints3D(context, false, startAngle, endAngle, out t);
		}
	}
}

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

		System.Nullable<WideMatrix43> transform;
		public WideMatrix43 Transform(RenderContext context)
		{
			// The transform is computed once and kept, so later changes to Position or context are
			// not seen.
			if(!transform.HasValue)
				transform = Position.Transform(context);
			return transform.Value;
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

		internal abstract WideVector3[] ConicPoints3D(RenderContext context, bool backwards, double uStartRadians, double uEndRadians, out double[] t);

		internal WideVector3[] CurvePoints3DTrimToEdgeCurve(RenderContext context, IfcEdgeCurve edgeCurve, bool sameSense, in WideMatrix43 toObj, double radius1, double radius2)
		{
			var edge = edgeCurve.EdgeAsWideLine3;
			var obStart = toObj.TransformCoord(edge.Start);
			var obEnd = toObj.TransformCoord(edge.End);
			var startAngle = obStart.PositiveAtan2;
			var endAngle = obEnd.PositiveAtan2;
			// Swaps an endpoint by a full turn when the angle direction disagrees with sameSense,
			// so the sweep runs the right way.
			if(!((endAngle > startAngle) ^ !sameSense))
			{
				if(endAngle > startAngle)
					startAngle += PI2;
				else
					endAngle += PI2;
			}
			// Equal endpoints are taken as a closed curve, so the sweep covers the full 2π.
			if(endAngle == startAngle) // full revolution
				endAngle = endAngle + PI2;
			double[] t=null;
			return ConicPoints3D(context, false, startAngle, endAngle, out t);
		}
	}
}

/*
 * Abstract base for the 2D horizontal alignment segments. It holds the start point, the start
 * direction and the length, and leaves the point-at-fraction formula to subtypes. Subtypes build
 * their points from StartXY and StartVector. Both helpers depend on the render context's angle
 * unit, which makes the direction value meaningful.
 */
using Apex;
using System;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCurveSegment2D)]
	public abstract partial class IfcCurveSegment2D : IfcBoundedCurve
	{
		public const string TypeName = "IFCCURVESEGMENT2D";

		#region Attributes
		private IfcCartesianPoint startPoint;
		private double startDirection;
		private double segmentLength;

		[ApexResource(320)]
		public IfcCartesianPoint StartPoint
		{
			get { return startPoint; }
		}

		[ApexResource(321)]
		public double StartDirection
		{
			get { return startDirection; }
		}

		[ApexResource(322)]
		public double SegmentLength
		{
			get { return segmentLength; }
		}

		#endregion Attribuites

		#region Methods

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			startPoint = GetChild<IfcCartesianPoint>();
			// Start direction and length are taken from attribute positions 1 and 2, which
			// subtypes follow with their own attributes from 3 on.
			startDirection = GetDouble(this, 1);
			segmentLength = GetDouble(this, 2);
			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref startPoint);
			ar.Serialize(ref startDirection);
			ar.Serialize(ref segmentLength);
		}

		#endregion
		public abstract WideVector2 GetXZAtT01(RenderContext context, double t01);

		public WideVector2 StartXY
		{
			// Drops the third coordinate of the start point.
			get { return StartPoint.ToWideVector3().XY; }
		}

		public WideVector2 StartVector(RenderContext context)
		{
			// Converts the stored angle to radians before taking the unit vector; with a degree
			// unit, 90 becomes π/2 and gives (0, 1).
			double rads = context.AngleUnitInRadians * StartDirection;
			return new WideVector2(Math.Cos(rads), Math.Sin(rads));
		}
	}
}

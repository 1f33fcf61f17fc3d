/*
 * A vertical segment shaped as a circular arc. It reads the radius and the convexity after the
 * base segment's attributes and computes the height at a fraction of its horizontal length.
 */
using Apex;
using System;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DVerSegCircularArc
	// SUBTYPE OF IfcAlignment2DVerticalSegment;
	// Radius : IfcLengthMeasure;
	// IsConvex : BOOL;
	[ApexResource(ClassID.IfcAlignment2DVerSegCircularArc)]
	public partial class IfcAlignment2DVerSegCircularArc : IfcAlignment2DVerticalSegment
	{
		public const string TypeName = "IFCALIGNMENT2DVERSEGCIRCULARARC";

		#region Attributes
		private double radius;
		private bool isConvex;

		[ApexResource(340)]
		public double Radius
		{
			get { return radius; }
		}

		[ApexResource(341)]
		public bool IsConvex
		{
			get { return isConvex; }
		}
		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Positions 7 and 8 follow the seven attributes that the base classes read at 0 to 6.
			radius = GetDouble(this, 7);
			isConvex = GetValue<bool>(this, 8, true);

			if (compress)
			{
				CompressSubNodes(this);
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref radius);
			ar.Serialize(ref isConvex);
		}
		#endregion

		public override double GetYAtT01(RenderContext context, double t01)
		{
			double x = t01 * HorizontalLength;
			// The circle's centre lies chord below the start and StartGradient·chord ahead of it
			// for a convex arc, and the mirror of that for a concave arc. This makes the height
			// equal StartHeight at x = 0 with slope StartGradient. For example, radius 100 with
			// gradient 0 gives chord 100, and a convex arc at x = 10 gives StartHeight − 0.501.
			double chord = radius / Math.Sqrt(1 + StartGradient * StartGradient); // m

			if (isConvex)
				return StartHeight + Math.Sqrt(radius * radius - Math.Pow(x - StartGradient * chord, 2)) - chord;
			else
				return StartHeight - Math.Sqrt(radius * radius - Math.Pow(x + StartGradient * chord, 2)) + chord;
		}

	}
}

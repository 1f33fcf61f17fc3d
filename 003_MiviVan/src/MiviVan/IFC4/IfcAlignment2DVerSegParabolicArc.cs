/*
 * A vertical segment shaped as a parabola. It reads its constant and convexity at positions 7 and
 * 8, after the base attributes, and computes the height at a fraction of its horizontal length.
 */
using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DVerSegParabolicArc
	// SUBTYPE OF IfcAlignment2DVerticalSegment;
	// ParabolaConstant : IfcPositiveLengthMeasure;
	// IsConvex : BOOL;
	[ApexResource(ClassID.IfcAlignment2DVerSegParabolicArc)]
	public partial class IfcAlignment2DVerSegParabolicArc : IfcAlignment2DVerticalSegment
	{
		public const string TypeName = "IFCALIGNMENT2DVERSEGPARABOLICARC";

		#region Attributes
		private double parabolaConstant;
		private bool isConvex;

		[ApexResource(340)]
		public double ParabolaConstant
		{
			get { return parabolaConstant; }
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
			parabolaConstant = GetDouble(this, 7);
			isConvex = GetValue<bool>(this, 8, true);

			if (compress)
			{
				CompressSubNodes(this);
			}

		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref parabolaConstant);
			ar.Serialize(ref isConvex);
		}
		#endregion

		public override double GetYAtT01(RenderContext context, double t01)
		{
			// A convex arc uses a negative constant, so its gradient falls with distance.
			double K = isConvex ? -parabolaConstant : parabolaConstant;
			double H = StartHeight;
			double G = StartGradient;
			double D = HorizontalLength * t01;
			// E is the gradient at distance D, and Z works out to H + G·D + D²/(2K). With K 1000,
			// G 0.01 and D 100, E is 0.11 and Z is H + 6.
			double E = D / K + G;
			double Z = D * (E + G) / 2 + H;

			return Z;

		}

	}
}

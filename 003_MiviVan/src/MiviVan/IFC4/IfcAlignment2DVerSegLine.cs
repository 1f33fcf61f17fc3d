/*
 * A straight vertical segment whose height changes linearly by StartGradient per unit of
 * horizontal distance. For example, length 50, gradient 0.02 and t01 0.5 give StartHeight + 0.5.
 */
using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DVerSegLine
	// SUBTYPE OF IfcAlignment2DVerticalSegment;
	[ApexResource(ClassID.IfcAlignment2DVerSegLine)]
	public partial class IfcAlignment2DVerSegLine : IfcAlignment2DVerticalSegment
	{
		public const string TypeName = "IFCALIGNMENT2DVERSEGLINE";

		#region Methods
		public override double GetYAtT01(RenderContext context, double t01)
		{
			return StartHeight + HorizontalLength * StartGradient * t01;
		}
		#endregion
	}
}

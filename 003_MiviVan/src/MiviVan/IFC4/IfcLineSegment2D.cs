using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcLineSegment2D)]
	public partial class IfcLineSegment2D : IfcCurveSegment2D
	{
		public const string TypeName = "IFCLINESEGMENT2D";

		#region Attributes

		#endregion Attribuites

		/// <summary>
		/// A plan-only segment, so it has two dimensions.
		/// </summary>
		public override int Dim 
		{ 
			get { return 2; } 
		}

		/// <summary>
		/// The point at the fraction t01 of the segment's length along its start direction.
		/// </summary>
		public override WideVector2 GetXZAtT01(RenderContext context, double t01)
		{
			return StartXY + StartVector(context) * (t01 * SegmentLength);
		}
	}
}

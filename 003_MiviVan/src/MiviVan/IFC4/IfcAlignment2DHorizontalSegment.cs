using Apex;
namespace MiviVan.IFC4
{
	// ENTITY IfcAlignment2DHorizontalSegment
	// SUBTYPE OF IfcAlignment2DSegment;
	// CurveGeometry : IfcCurveSegment2D 
	// contents in a 2D plane, with (0,0,0) as the start point.
	// Need to add Vertical to make a useful 3D curve
	[ApexResource(ClassID.IfcAlignment2DHorizontalSegment)]
	public partial class IfcAlignment2DHorizontalSegment : IfcAlignment2DSegment
	{
		public const string TypeName = "IFCALIGNMENT2DHORIZONTALSEGMENT";

		#region Attributes

		private IfcCurveSegment2D curveGeometry;


		[ApexResource(330)]
		public IfcCurveSegment2D CurveGeometry
		{
			get { return curveGeometry; }
		}
		#endregion Attribuites

		#region Methods
		/// <summary>
		/// This segment is also the parent of its curve geometry, which is read as a child node.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);
			curveGeometry = GetChild<IfcCurveSegment2D>();

		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref curveGeometry);
		}
		#endregion
	}
}

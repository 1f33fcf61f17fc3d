/*
 * Carries two direction children, lateral at index 0 and vertical at index 1, both read on every
 * access. IfcLinearPlacement uses them as the X and Z axes of its transform and derives Y from
 * their cross product.
 */
using Apex;
namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcOrientationExpression)]
	public partial class IfcOrientationExpression : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCORIENTATIONEXPRESSION";

		#region Attributes

		[ApexResource(320)]
		public IfcDirection LateralAxisDirection
		{
			get { return GetChild<IfcDirection>(this, 0); }
		}

		[ApexResource(321)]
		public IfcDirection VerticalAxisDirection
		{
			get { return GetChild<IfcDirection>(this, 1); }
		}

		#endregion Attribuites

		#region Methods
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}

		#endregion


	}
}

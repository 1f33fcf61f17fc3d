using Apex;

using System.Linq;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcAnnotationFillArea4)]
	public class IfcAnnotationFillArea : IfcGeometricRepresentationItem
	{
		public const string TypeName = "IFCANNOTATIONFILLAREA";

		/// <summary>
		/// OuterBoundary
		/// refers to the outer boundary of the region to be identified. 
		/// The curve shall be a closed curve.
		/// </summary>
		[ApexResource(310)]
		public IfcCurve OuterBoundary => GetChild<IfcCurve>(this, 0);

		/// <summary>
		/// InnerBoundaries
		/// specifies zero or more inner boundaries. 
		/// The curves shall be bounded closed curves
		/// and are required to lie within the outer boundary. 
		/// They may not intersect or touch each other.
		/// </summary>
		[ApexResource(311)]
		public IfcCurve[] InnerBoundaries => GetChilds<IfcCurve>(this).Skip(1).ToArray();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if(compress)
				CompressSubNodes(this);
		}
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
		}

	}
}

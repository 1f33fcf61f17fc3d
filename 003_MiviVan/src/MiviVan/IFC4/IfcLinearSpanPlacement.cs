using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcLinearSpanPlacement
	
	[ApexResource(ClassID.IfcLinearSpanPlacement)]
	public class IfcLinearSpanPlacement : IfcLinearPlacement
	{
		#region Declarations
		public const string TypeName = "IFCLINEARSPANPLACEMENT";  // IFC type name
		/// <summary>
		/// Read from index 5. Half of it shifts the derived Distance.
		/// </summary>
		double span;                                                              // Attribute:Span
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcLinearSpanPlacement_Span)]
		public double Span
		{
			get
			{
				return span;
			}
		}
		/// <summary>
		/// Gets the derived Distance, IfcLinearSpanPlacement overrides this function
		/// </summary>
		public override IfcDistanceExpression Distance
		{
			get
			{
				// use the base class distance as base
				IfcDistanceExpression distance = (IfcDistanceExpression)base.Distance.Clone();

				// add half of the span
				distance.DistanceAlong += span * 0.5;

				return distance;
			}
		}
		#endregion

		#region Assignment
		/// <summary>
		/// Assignment of attributes
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="context"></param>
		/// <param name="compress"></param>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// assign attributes of base class
			base.AssignAttributes(parent, context, false);

			// assign own attributes
			span = IfcNode.GetDouble(this, 5);

			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}
		#endregion

		#region Serialization
		/// <summary>
		/// Serialization
		/// </summary>
		/// <param name="ar"></param>
		public override void Serialize(Apex.Archive ar)
		{
			// serialize base class
			base.Serialize(ar);

			// serialize own attributes
			ar.Serialize(ref span);
		}
		#endregion
	}
}

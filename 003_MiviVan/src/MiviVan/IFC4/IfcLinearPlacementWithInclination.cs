using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcLinearPlacementWithInclination
	
	[ApexResource(ClassID.IfcLinearPlacementWithInclination)]
	public class IfcLinearPlacementWithInclination : IfcLinearPlacement
	{
		#region Declarations
		public const string TypeName = "IFCLINEARPLACEMENTWITHINCLINATION";  // IFC type name
		/// <summary>
		/// The only own attribute. Everything else comes from the linear placement base.
		/// </summary>
		IfcAxisLateralInclination inclinating;                                                 // Attribute:Inclinating
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcLinearPlacementWithInclination_Inclinating)]
		public IfcAxisLateralInclination Inclinating
		{
			get
			{
				return inclinating;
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
			inclinating = IfcNode.GetChild<IfcAxisLateralInclination>(this);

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
			ar.Serialize(ref inclinating);
		}
		#endregion
	}
}

using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcInclinedReferenceSweptAreaSolid
	
	[ApexResource(ClassID.IfcInclinedReferenceSweptAreaSolid)]
	public class IfcInclinedReferenceSweptAreaSolid : IfcDirectrixDistanceSweptAreaSolid
	{
		#region Declarations
		public const string TypeName = "IFCINCLINEDREFERENCESWEPTAREASOLID";  // IFC type name
		/// <summary>
		/// Optional flag, null when the file gives none. Inclinating is found as a child by type.
		/// </summary>
		bool? fixedAxisVertical;                                                    // Attribute:FixedAxisVertical
		IfcAxisLateralInclination inclinating;                                                 // Attribute:Inclinating
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcInclinedReferenceSweptAreaSolid_FixedAxisVertical)]
		public bool? FixedAxisVertical
		{
			get
			{
				return fixedAxisVertical;
			}
		}

		[ApexResource(ResourceID.IfcInclinedReferenceSweptAreaSolid_Inclinating)]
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
			fixedAxisVertical = IfcNode.GetOptionalBool(this, 5);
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
			ar.Serialize(ref fixedAxisVertical);
			// Archived after the flag. This order must match reading of existing archives.
			ar.Serialize(ref inclinating);
		}
		#endregion
	}
}

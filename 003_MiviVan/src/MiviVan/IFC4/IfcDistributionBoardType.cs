using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcDistributionBoardType
	
	[ApexResource(ClassID.IfcDistributionBoardType)]
	public class IfcDistributionBoardType : IfcFlowControllerType, IElectricalDomain
	{
		#region Declarations
		public const string TypeName = "IFCDISTRIBUTIONBOARDTYPE";  // IFC type name
		/// <summary>
		/// The type object reads a required enum at index 9, one past the occurrence's index 8.
		/// </summary>
		sbyte predefinedType;                                                        // Attribute:PredefinedType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcDistributionBoardType_PredefinedType)]
		public IfcDistributionBoardTypeEnum? PredefinedType
		{
			get
			{
				return (IfcDistributionBoardTypeEnum)predefinedType;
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
			predefinedType = IfcNode.GetEnum<IfcDistributionBoardTypeEnum>(this, 9);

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
			ar.Serialize(ref predefinedType);
		}
		#endregion
	}
}

using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcMobileTelecommunicationsApplianceType
	
	[ApexResource(ClassID.IfcMobileTelecommunicationsApplianceType)]
	public class IfcMobileTelecommunicationsApplianceType : IfcFlowTerminalType, IElectricalDomain
	{
		#region Declarations
		public const string TypeName = "IFCMOBILETELECOMMUNICATIONSAPPLIANCETYPE";  // IFC type name
		/// <summary>
		/// The type object reads a required enum at index 9, unlike the optional index 8 on the
		/// occurrence.
		/// </summary>
		sbyte predefinedType;                                                        // Attribute:PredefinedType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcMobileTelecommunicationsApplianceType_PredefinedType)]
		public IfcMobileTelecommunicationsApplianceTypeEnum PredefinedType
		{
			get
			{
				return (IfcMobileTelecommunicationsApplianceTypeEnum)predefinedType;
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
			predefinedType = IfcNode.GetEnum<IfcMobileTelecommunicationsApplianceTypeEnum>(this, 9);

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

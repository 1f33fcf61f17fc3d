using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcMobileTelecommunicationsAppliance
	
	[ApexResource(ClassID.IfcMobileTelecommunicationsAppliance)]
	public class IfcMobileTelecommunicationsAppliance : IfcFlowTerminal, IElectricalDomain
	{
		#region Declarations
		public const string TypeName = "IFCMOBILETELECOMMUNICATIONSAPPLIANCE";  // IFC type name
		/// <summary>
		/// Nullable because attribute 8 is optional on the occurrence. Null means no predefined
		/// type.
		/// </summary>
		sbyte? predefinedType;                                                       // Attribute:PredefinedType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcMobileTelecommunicationsAppliance_PredefinedType)]
		public IfcMobileTelecommunicationsApplianceTypeEnum? PredefinedType
		{
			get
			{
				return (IfcMobileTelecommunicationsApplianceTypeEnum?)predefinedType;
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
			predefinedType = IfcNode.GetOptionalEnum<IfcMobileTelecommunicationsApplianceTypeEnum>(this, 8);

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

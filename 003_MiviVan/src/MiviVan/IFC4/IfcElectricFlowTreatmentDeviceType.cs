using System;
using Apex;
namespace MiviVan.IFC4
{
	//IfcElectricFlowTreatmentDeviceType
	
	[ApexResource(ClassID.IfcElectricFlowTreatmentDeviceType)]
	public class IfcElectricFlowTreatmentDeviceType : IfcFlowTreatmentDeviceType, IElectricalDomain
	{
		#region Declarations
		public const string TypeName = "IFCELECTRICFLOWTREATMENTDEVICETYPE";  // IFC type name
		/// <summary>
		/// The type object reads a required enum at index 9, one past the occurrence's index 8.
		/// </summary>
		sbyte predefinedType;                                                        // Attribute:PredefinedType
		#endregion

		#region Attributes
		[ApexResource(ResourceID.IfcElectricFlowTreatmentDeviceType_PredefinedType)]
		public IfcElectricFlowTreatmentDeviceTypeEnum? PredefinedType
		{
			get
			{
				return (IfcElectricFlowTreatmentDeviceTypeEnum)predefinedType;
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
			predefinedType = IfcNode.GetEnum<IfcElectricFlowTreatmentDeviceTypeEnum>(this, 9);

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

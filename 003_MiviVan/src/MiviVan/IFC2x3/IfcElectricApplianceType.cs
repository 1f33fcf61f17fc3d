using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The appliance type's predefined enum is archived as one signed byte.
	/// </summary>
	[ApexResource(ClassID.IfcElectricApplianceType)]		
	public class IfcElectricApplianceType : IfcFlowTerminalType, IElectricalDomain
	{
		public new const string TypeName = "IFCELECTRICAPPLIANCETYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcElectricApplianceTypeEnum PredefinedType
		{
			get
			{
				return (IfcElectricApplianceTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Index 9 is read after the base; compression runs only after this read.
			this.predefinedType = GetEnum<IfcElectricApplianceTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			ar.Serialize(ref this.predefinedType );
        }
    }
}

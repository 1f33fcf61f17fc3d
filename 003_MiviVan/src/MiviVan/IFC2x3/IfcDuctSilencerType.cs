using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The silencer type's predefined enum is stored as a signed byte.
	/// </summary>
	[ApexResource(ClassID.IfcDuctSilencerType)]		
	public class IfcDuctSilencerType : IfcFlowTreatmentDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCDUCTSILENCERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcDuctSilencerTypeEnum PredefinedType
		{
			get
			{
				return (IfcDuctSilencerTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Attribute 9 follows the flow treatment device's base attributes.
			this.predefinedType = GetEnum<IfcDuctSilencerTypeEnum>(this, 9);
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

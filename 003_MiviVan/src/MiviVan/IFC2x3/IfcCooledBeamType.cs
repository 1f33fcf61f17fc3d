/*
 * Records a cooled beam type's predefined kind, read from attribute index 9 as an enum and held in
 * one signed byte that the property casts back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCooledBeamType)]		
	public class IfcCooledBeamType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCOOLEDBEAMTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCooledBeamTypeEnum PredefinedType
		{
			get
			{
				return (IfcCooledBeamTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base skips compression so it happens only after index 9 is read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCooledBeamTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Written right after the base fields, in a fixed order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

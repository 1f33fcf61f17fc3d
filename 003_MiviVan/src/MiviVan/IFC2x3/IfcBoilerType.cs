/*
 * Records a boiler type's predefined kind, taken as an enum from attribute index 9 and stored as a
 * signed byte that the property casts back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcBoilerType)]		
	public class IfcBoilerType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCBOILERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcBoilerTypeEnum PredefinedType
		{
			get
			{
				return (IfcBoilerTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false so sub-nodes are compressed only once, after index 9 has been
            // read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcBoilerTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Written after the base data; readers expect that order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

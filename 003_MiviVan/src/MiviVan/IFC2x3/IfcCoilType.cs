/*
 * Holds a coil type's predefined kind: the enum at attribute index 9 is stored as a signed byte
 * and cast back when the property is read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCoilType)]		
	public class IfcCoilType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCOILTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCoilTypeEnum PredefinedType
		{
			get
			{
				return (IfcCoilTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base gets false so the sub-nodes are compressed last, once index 9 is read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCoilTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// One byte after the base data, in a fixed order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

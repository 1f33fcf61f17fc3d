/*
 * Holds a cooling tower type's predefined kind: the enum at attribute index 9 is kept as a signed
 * byte, and the getter casts it back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCoolingTowerType)]		
	public class IfcCoolingTowerType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCOOLINGTOWERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCoolingTowerTypeEnum PredefinedType
		{
			get
			{
				return (IfcCoolingTowerTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is deferred to the end of this method, after index 9 is taken from the
            // sub-nodes.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCoolingTowerTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// One byte after the base data; keep this archive order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

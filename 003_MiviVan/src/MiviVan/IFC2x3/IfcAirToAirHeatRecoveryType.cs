/*
 * Keeps the predefined kind of an air-to-air heat recovery type: attribute index 9 is read as an
 * enum, stored in one signed byte, and cast back on access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcAirToAirHeatRecoveryType)]		
	public class IfcAirToAirHeatRecoveryType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCAIRTOAIRHEATRECOVERYTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcAirToAirHeatRecoveryTypeEnum PredefinedType
		{
			get
			{
				return (IfcAirToAirHeatRecoveryTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression until this class has read index 9; compressing first could
            // leave nothing to read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcAirToAirHeatRecoveryTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// The byte follows the base fields, and this order must not change.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

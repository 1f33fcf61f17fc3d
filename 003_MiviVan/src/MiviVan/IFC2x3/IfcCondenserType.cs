/*
 * Keeps a condenser type's predefined kind: attribute index 9 is read as an enum, stored in a
 * signed byte, and cast back on access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCondenserType)]		
	public class IfcCondenserType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCONDENSERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCondenserTypeEnum PredefinedType
		{
			get
			{
				return (IfcCondenserTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // False defers compression so index 9 can be read from intact sub-nodes.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCondenserTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Follows the base fields; the order must stay the same both ways.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

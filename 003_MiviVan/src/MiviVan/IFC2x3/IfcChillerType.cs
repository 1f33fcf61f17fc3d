/*
 * Records a chiller type's predefined kind, taken as an enum from attribute index 9 and stored in
 * one signed byte that the property casts back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcChillerType)]		
	public class IfcChillerType : IfcEnergyConversionDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCHILLERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcChillerTypeEnum PredefinedType
		{
			get
			{
				return (IfcChillerTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false makes compression happen only after index 9 is read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcChillerTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Written after the base fields; the read and write order must match.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

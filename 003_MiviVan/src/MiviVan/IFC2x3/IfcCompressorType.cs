/*
 * Stores a compressor type's predefined kind, read as an enum from attribute index 9 and kept as a
 * signed byte that the getter casts back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCompressorType)]		
	public class IfcCompressorType : IfcFlowMovingDeviceType, IHVACDomain
	{
		public new const string TypeName = "IFCCOMPRESSORTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCompressorTypeEnum PredefinedType
		{
			get
			{
				return (IfcCompressorTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is held off until this class has read index 9.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCompressorTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Archived after the base fields; readers rely on this order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

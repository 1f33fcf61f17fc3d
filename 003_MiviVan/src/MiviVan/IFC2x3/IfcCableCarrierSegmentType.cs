/*
 * Stores a cable carrier segment type's predefined kind: the enum at attribute index 9 is kept in
 * a signed byte, and the getter casts it back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCableCarrierSegmentType)]		
	public class IfcCableCarrierSegmentType : IfcFlowSegmentType, IElectricalDomain
	{
		public new const string TypeName = "IFCCABLECARRIERSEGMENTTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCableCarrierSegmentTypeEnum PredefinedType
		{
			get
			{
				return (IfcCableCarrierSegmentTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base call passes false so that compression comes last, after the read of index
            // 9.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCableCarrierSegmentTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Serialized after the base fields, the same way in both directions.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

/*
 * Stores a damper type's predefined kind, read as an enum from attribute index 9 and stored in a
 * signed byte that is cast back on access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcDamperType)]		
	public class IfcDamperType : IfcFlowControllerType, IHVACDomain
	{
		public new const string TypeName = "IFCDAMPERTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcDamperTypeEnum PredefinedType
		{
			get
			{
				return (IfcDamperTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Passing false keeps the sub-nodes uncompressed until index 9 has been read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcDamperTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Serialized after the base fields, in matching order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

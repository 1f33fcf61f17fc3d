/*
 * Holds a cable carrier fitting type's predefined kind, read as an enum from attribute index 9 and
 * kept as a signed byte that is cast back on access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCableCarrierFittingType)]		
	public class IfcCableCarrierFittingType : IfcFlowFittingType, IElectricalDomain
	{
		public new const string TypeName = "IFCCABLECARRIERFITTINGTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCableCarrierFittingTypeEnum PredefinedType
		{
			get
			{
				return (IfcCableCarrierFittingTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression waits until the end of this method, so index 9 is still readable from
            // the sub-nodes.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCableCarrierFittingTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// One byte after the base fields; the archive order must stay fixed.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

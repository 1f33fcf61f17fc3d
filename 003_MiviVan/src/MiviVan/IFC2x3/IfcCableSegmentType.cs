/*
 * Keeps a cable segment type's predefined kind, read from attribute index 9 as an enum and held as
 * a signed byte that is cast back on each access.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcCableSegmentType)]		
	public class IfcCableSegmentType : IfcFlowSegmentType, IElectricalDomain
	{
		public new const string TypeName = "IFCCABLESEGMENTTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcCableSegmentTypeEnum PredefinedType
		{
			get
			{
				return (IfcCableSegmentTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is deferred here so index 9 can still be read from the sub-nodes.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcCableSegmentTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Follows the base fields in the archive; keep this order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

/*
 * Holds the predefined kind of an air terminal box type: the enum value at attribute index 9 is
 * kept as a signed byte and cast back on each read.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcAirTerminalBoxType)]		
	public class IfcAirTerminalBoxType : IfcFlowControllerType, IHVACDomain
	{
		public new const string TypeName = "IFCAIRTERMINALBOXTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcAirTerminalBoxTypeEnum PredefinedType
		{
			get
			{
				return (IfcAirTerminalBoxTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // The base reads its attributes with compression off, so sub-nodes are compressed only
            // at the end, after index 9 is read.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcAirTerminalBoxTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Goes after the base fields; reading and writing must keep this order.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

/*
 * Stores an air terminal type's predefined kind, read as an enum from attribute index 9 and held
 * as a signed byte that the getter casts back.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcAirTerminalType)]		
	public class IfcAirTerminalType : IfcFlowTerminalType, IHVACDomain
	{
		public new const string TypeName = "IFCAIRTERMINALTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcAirTerminalTypeEnum PredefinedType
		{
			get
			{
				return (IfcAirTerminalTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Compression is held back here so the sub-nodes still exist when index 9 is read
            // below.
            base.AssignAttributes(parent, context, false);
			this.predefinedType = GetEnum<IfcAirTerminalTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Archived right after the base fields, in the same order both ways.
			ar.Serialize(ref this.predefinedType );
        }
    }
}

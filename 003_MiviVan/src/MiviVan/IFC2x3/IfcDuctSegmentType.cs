using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The duct segment type's predefined enum is archived as one signed byte.
	/// </summary>
	[ApexResource(ClassID.IfcDuctSegmentType)]		
	public class IfcDuctSegmentType : IfcFlowSegmentType, IHVACDomain
	{
		public new const string TypeName = "IFCDUCTSEGMENTTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcDuctSegmentTypeEnum PredefinedType
		{
			get
			{
				return (IfcDuctSegmentTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Attribute 9 follows the flow segment type's base attributes.
			this.predefinedType = GetEnum<IfcDuctSegmentTypeEnum>(this, 9);
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			ar.Serialize(ref this.predefinedType );
        }
    }
}

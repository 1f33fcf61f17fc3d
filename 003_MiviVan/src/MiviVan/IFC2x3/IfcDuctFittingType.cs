using Apex;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// The duct fitting type's predefined enum is stored as a signed byte.
	/// </summary>
	[ApexResource(ClassID.IfcDuctFittingType)]		
	public class IfcDuctFittingType : IfcFlowFittingType, IHVACDomain
	{
		public new const string TypeName = "IFCDUCTFITTINGTYPE";
		
		private sbyte predefinedType;

		[ApexResource(340)]
		public IfcDuctFittingTypeEnum PredefinedType
		{
			get
			{
				return (IfcDuctFittingTypeEnum)predefinedType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Index 9 is read after the base; compression comes after.
			this.predefinedType = GetEnum<IfcDuctFittingTypeEnum>(this, 9);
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

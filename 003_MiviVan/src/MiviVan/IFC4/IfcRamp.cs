/*
 * Holds an optional ramp predefined type as a nullable signed byte. It is read from attribute 8
 * and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRamp4)]
	public class IfcRamp : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAMP";
		private sbyte? predefinedType; //  OPTIONAL : .IfcRampTypeEnum.;

		[ApexResource(350)]
		public IfcRampTypeEnum? PredefinedType { get { return (IfcRampTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// A missing attribute leaves null, which casts to a null IfcRampTypeEnum.
			predefinedType = GetOptionalEnum<IfcRampTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field is written after the base data, in a fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

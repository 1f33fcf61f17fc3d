/*
 * Holds an optional vibration isolator predefined type as a nullable signed byte. It is read from
 * attribute 8 and written after the element component base data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcVibrationIsolator4)]
	public class IfcVibrationIsolator : IfcElementComponent, IHVACDomain
	{
		public const string TypeName = "IFCVIBRATIONISOLATOR";
		private sbyte? predefinedType; //  OPTIONAL : .IfcVibrationIsolatorTypeEnum.;

		[ApexResource(350)]
		public IfcVibrationIsolatorTypeEnum? PredefinedType { get { return (IfcVibrationIsolatorTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// When the attribute is missing this is null, and PredefinedType passes the null on.
			predefinedType = GetOptionalEnum<IfcVibrationIsolatorTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field is written after the base data in a fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

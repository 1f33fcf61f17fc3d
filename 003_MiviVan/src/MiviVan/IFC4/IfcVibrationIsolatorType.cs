/*
 * Keeps the required predefined type of a vibration isolator type as a signed byte. It is read
 * from attribute 9 and archived after the element component type data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcVibrationIsolatorType4)]
	public class IfcVibrationIsolatorType : IfcElementComponentType, IHVACDomain
	{
		public const string TypeName = "IFCVIBRATIONISOLATORTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcVibrationIsolatorTypeEnum PredefinedType { get { return (IfcVibrationIsolatorTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Passing false defers compression until attribute 9 is read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcVibrationIsolatorTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field follows the base data, so keep this order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

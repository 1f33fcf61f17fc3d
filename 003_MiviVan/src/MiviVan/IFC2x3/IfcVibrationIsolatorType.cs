/*
 * Vibration isolator type that stores one predefined-type enum byte. The byte is loaded from
 * position 9 after the base attributes, with compression deferred to the end, and archived after
 * the base state.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	#region IfcVibrationIsolatorType
	[ApexResource(ClassID.IfcVibrationIsolatorType)]
	public class IfcVibrationIsolatorType : IfcDiscreteAccessoryType, IHVACDomain
	{
		public const string TypeName = "IFCVIBRATIONISOLATORTYPE";

		private sbyte predefinedType;
		[ApexResource(340)]
		public IfcVibrationIsolatorTypeEnum PredefinedType { get { return (IfcVibrationIsolatorTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			predefinedType = GetEnum<IfcVibrationIsolatorTypeEnum>(this, 9);
			if (compress) CompressSubNodes(this);
		}
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref predefinedType);
		}
	}
	#endregion
}

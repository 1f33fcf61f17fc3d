/*
 * Keeps the required predefined type of a ramp flight type as a signed byte. It is read from
 * attribute 9 and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRampFlightType4)]
	public class IfcRampFlightType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAMPFLIGHTTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcRampFlightTypeEnum PredefinedType { get { return (IfcRampFlightTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Passing false defers CompressSubNodes until after attribute 9 has been read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcRampFlightTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field follows the base data, and the order is fixed.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

/*
 * Holds an optional shading device predefined type as a nullable signed byte. It is read from
 * attribute 8 and written to the archive after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcShadingDevice4)]
	public class IfcShadingDevice : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSHADINGDEVICE";

		private sbyte? predefinedType;

		[ApexResource(350)]
		public IfcShadingDeviceTypeEnum? PredefinedType { get { return (IfcShadingDeviceTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// When the attribute is absent this stays null, and the property passes that null
			// through.
			predefinedType = GetOptionalEnum<IfcShadingDeviceTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The byte follows the base data, so keep this order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

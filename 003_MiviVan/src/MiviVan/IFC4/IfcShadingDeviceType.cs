/*
 * Keeps the required predefined type of a shading device type as a signed byte. It is read from
 * attribute 9 and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcShadingDeviceType4)]
	public class IfcShadingDeviceType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSHADINGDEVICETYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcShadingDeviceTypeEnum PredefinedType { get { return (IfcShadingDeviceTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Passing false leaves compression to the end of this method, after attribute 9 is
			// read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcShadingDeviceTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field is written after the base data, and the order must match on load.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

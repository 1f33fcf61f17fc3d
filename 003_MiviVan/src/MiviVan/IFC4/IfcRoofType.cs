/*
 * Keeps the required predefined type of a roof type in one signed byte. It is read from attribute
 * 9 and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRoofType4)]
	public class IfcRoofType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCROOFTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcRoofTypeEnum PredefinedType { get { return (IfcRoofTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so compression happens once, after attribute 9 is read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcRoofTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field follows the base data, in a fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

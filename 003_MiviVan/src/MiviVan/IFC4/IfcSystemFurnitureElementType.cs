/*
 * Holds the predefined type of a system furniture element type as a nullable signed byte. It is
 * read from attribute 9 and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSystemFurnitureElementType4)]
	public class IfcSystemFurnitureElementType : IfcFurnishingElementType, IFacilitiesDomain
	{
		public const string TypeName = "IFCSYSTEMFURNITUREELEMENTTYPE";
		private sbyte? predefinedType; //  .IfcSystemFurnitureElementTypeEnum.;

		[ApexResource(350)]
		public IfcSystemFurnitureElementTypeEnum? PredefinedType { get { return (IfcSystemFurnitureElementTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Unlike most type classes here, this read is optional, so the value can be null when
			// the attribute is missing.
			predefinedType = GetOptionalEnum<IfcSystemFurnitureElementTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This serializes as nullable, matching the field, and follows the base data.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

/*
 * Holds an optional predefined type for a system furniture element as a nullable signed byte. It
 * is read from attribute 8 and written after the furnishing element base data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSystemFurnitureElement4)]
	public class IfcSystemFurnitureElement : IfcFurnishingElement, IFacilitiesDomain
	{
		public const string TypeName = "IFCSYSTEMFURNITUREELEMENT";
		private sbyte? predefinedType; //  OPTIONAL : .IfcSystemFurnitureElementTypeEnum.;

		[ApexResource(350)]
		public IfcSystemFurnitureElementTypeEnum? PredefinedType { get { return (IfcSystemFurnitureElementTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// An absent attribute gives null, and the property returns a null
			// IfcSystemFurnitureElementTypeEnum.
			predefinedType = GetOptionalEnum<IfcSystemFurnitureElementTypeEnum>(8);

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

/*
 * Holds an optional slab predefined type as a nullable signed byte. It is read from attribute 8
 * and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSlab4)]
	public class IfcSlab : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSLAB";
		private sbyte? predefinedType; //  OPTIONAL : .IfcSlabTypeEnum.;

		[ApexResource(350)]
		public IfcSlabTypeEnum? PredefinedType { get { return (IfcSlabTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// A missing attribute gives null, which the property casts to a null IfcSlabTypeEnum.
			predefinedType = GetOptionalEnum<IfcSlabTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This byte follows the base data, in a fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

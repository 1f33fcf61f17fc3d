/*
 * Holds an optional stair predefined type as a nullable signed byte. It is read from attribute 8
 * and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStair4)]
	public class IfcStair : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSTAIR";
		private sbyte? predefinedType; //  OPTIONAL : .IfcStairTypeEnum.;

		[ApexResource(350)]
		public IfcStairTypeEnum? PredefinedType { get { return (IfcStairTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// This is null when the attribute is missing, and PredefinedType returns null as well.
			predefinedType = GetOptionalEnum<IfcStairTypeEnum>(8);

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

/*
 * Keeps the required predefined type of a stair type as a signed byte. It is read from attribute 9
 * and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStairType4)]
	public class IfcStairType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSTAIRTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcStairTypeEnum PredefinedType { get { return (IfcStairTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so compression runs once, at the end.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcStairTypeEnum>(9);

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

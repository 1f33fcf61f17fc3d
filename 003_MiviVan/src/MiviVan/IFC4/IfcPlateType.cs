/*
 * Keeps the required predefined type of a plate type as one signed byte. It is read from attribute
 * 9 and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPlateType4)]
	public class IfcPlateType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCPLATETYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcPlateTypeEnum PredefinedType { get { return (IfcPlateTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so compression runs only below, once attribute 9 has been read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcPlateTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The field order here must match on read and write.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

/*
 * Keeps the required predefined type of a railing type in a signed byte. It is read from attribute
 * 9 and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRailingType4)]
	public class IfcRailingType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAILINGTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcRailingTypeEnum PredefinedType { get { return (IfcRailingTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression is held back here and done once at the end, after attribute 9 is read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcRailingTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field follows the base data in a fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

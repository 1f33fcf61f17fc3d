/*
 * Keeps the required predefined type of a ramp type as a signed byte. It is read from attribute 9
 * and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRampType4)]
	public class IfcRampType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAMPTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcRampTypeEnum PredefinedType { get { return (IfcRampTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression waits until this class has read attribute 9.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcRampTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field is written after the base data in fixed order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

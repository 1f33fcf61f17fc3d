/*
 * Keeps the required predefined type of a stair flight type as a signed byte. It is read from
 * attribute 9 and archived after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcStairFlightType4)]
	public class IfcStairFlightType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSTAIRFLIGHTTYPE";

		private sbyte predefinedType;
		[ApexResource(350)] public IfcStairFlightTypeEnum PredefinedType { get { return (IfcStairFlightTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// Compression waits until attribute 9 has been read below.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcStairFlightTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field is written after the base data, and the order must be kept.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

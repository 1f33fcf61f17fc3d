/*
 * Keeps a space type's required predefined type as a signed byte and an optional long name. They
 * are read from attributes 9 and 10 and archived in that order after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSpaceType4)]
	public class IfcSpaceType : IfcSpatialStructureElementType
	{
		public const string TypeName = "IFCSPACETYPE";

		private sbyte predefinedType;
		private string longName; //  OPTIONAL : IfcLabel;

		[ApexResource(350)] public IfcSpaceTypeEnum PredefinedType { get { return (IfcSpaceTypeEnum)predefinedType; } }
		[ApexResource(351)] public string LongName { get { return longName; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcSpaceTypeEnum>(9);
			// An absent long name becomes an empty string, so it never reads as null here.
			longName = GetOptionalValue(10, "");

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The base data comes first, then the type byte, then the name; this order must not
			// change.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
			ar.Serialize(ref longName);
		}
	}
}

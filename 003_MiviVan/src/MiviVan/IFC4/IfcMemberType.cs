/*
 * Keeps the required predefined type of a member type as one signed byte. It is read from
 * attribute 9 and written to the archive after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMemberType4)]
	public class IfcMemberType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCMEMBERTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcMemberTypeEnum PredefinedType { get { return (IfcMemberTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so CompressSubNodes runs once, after attribute 9 is read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcMemberTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// Base data comes first, so readers must take the fields in this order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

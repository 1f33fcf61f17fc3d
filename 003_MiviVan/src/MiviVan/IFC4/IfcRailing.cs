/*
 * Holds an optional railing predefined type as a nullable signed byte. It is read from attribute 8
 * and written to the archive after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRailing4)]
	public class IfcRailing : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAILING";
		private sbyte? predefinedType; //  OPTIONAL : .IfcRailingTypeEnum.;

		[ApexResource(350)]
		public IfcRailingTypeEnum? PredefinedType { get { return (IfcRailingTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// When the attribute is missing this is null, and PredefinedType returns null too.
			predefinedType = GetOptionalEnum<IfcRailingTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// This field follows the base data, so the order must be kept.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

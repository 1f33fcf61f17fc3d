/*
 * Holds an optional plate predefined type as a nullable signed byte. It is read from attribute 8,
 * so an absent value stays null through the property and the archive.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcPlate4)]
	public class IfcPlate : IfcBuildingElement, IIfcUsedToDefaultToTransparent, IBuildingElementsDomain
	{
		public const string TypeName = "IFCPLATE";
		private sbyte? predefinedType; //  OPTIONAL : .IfcPlateTypeEnum.;

		[ApexResource(350)]
		public IfcPlateTypeEnum? PredefinedType { get { return (IfcPlateTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// An absent attribute gives null, which the property casts to a null enum.
			predefinedType = GetOptionalEnum<IfcPlateTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The byte follows the base class data, and this order must stay fixed.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

/*
 * Holds an optional ramp flight predefined type as a nullable signed byte. It is read from
 * attribute 8 and archived right after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcRampFlight4)]
	public class IfcRampFlight : IfcBuildingElement, IBuildingElementsDomain
	{
		public const string TypeName = "IFCRAMPFLIGHT";
		private sbyte? predefinedType; //  OPTIONAL : .IfcRampFlightTypeEnum.;

		[ApexResource(350)]
		public IfcRampFlightTypeEnum? PredefinedType { get { return (IfcRampFlightTypeEnum?)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// This is null when the attribute is absent, so callers of PredefinedType must handle
			// null.
			predefinedType = GetOptionalEnum<IfcRampFlightTypeEnum>(8);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The byte comes after the base data, and this order must stay fixed for reads to line
			// up.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

/*
 * Holds a space's optional predefined type and optional elevation with flooring, both read from
 * attributes 9 and 10. Serialize writes them after the base data, with the elevation going through
 * SerializeExFloat.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSpace4)]
	public class IfcSpace : IfcSpatialStructureElement, IIfcDefaultToHidden
	{
		public const string TypeName = "IFCSPACE";
		private double? elevationWithFlooring;
		private sbyte? predefinedType; //  OPTIONAL : .IfcSpaceTypeEnum.;

		[ApexResource(360)]
		public IfcSpaceTypeEnum? PredefinedType { get { return (IfcSpaceTypeEnum?)predefinedType; } }

		[ApexResource(361)]
		public double? ElevationWithFlooring { get { return elevationWithFlooring; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Both values stay null when their attribute is absent, and both properties return
			// that null.
			predefinedType = GetOptionalEnum<IfcSpaceTypeEnum>(9);
			elevationWithFlooring = GetOptionalDouble(10);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The type byte comes before the elevation, and both follow the base data, so the
			// archive layout depends on this order.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
			ar.SerializeExFloat(ref elevationWithFlooring);
		}
	}
}

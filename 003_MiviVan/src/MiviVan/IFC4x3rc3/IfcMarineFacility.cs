/*
 * Facility node for marine works: once the facility base has read its attributes, it reads an
 * optional predefined type from attribute 9 into a nullable sbyte, exposes it as the marine
 * facility enum and serializes it after the base fields.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcMarineFacility_4x3rc3)]
	public class IfcMarineFacility : IFC4.IfcFacility, IPortsAndWaterwaysDomain
	{
		public const string TypeName = "IFCMARINEFACILITY";

		private sbyte? predefinedType = null;
		[ApexResource(360)]
		public IFC4.IfcMarineFacilityTypeEnum? PredefinedType { get => (IFC4.IfcMarineFacilityTypeEnum?)predefinedType; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			predefinedType = GetOptionalEnum<IFC4.IfcMarineFacilityTypeEnum>(this, 9);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

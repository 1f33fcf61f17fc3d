/*
 * Railway facility node: after the facility base has read its attributes, it reads an optional
 * predefined type from attribute 9 into a nullable sbyte, exposes it as the railway type enum and
 * archives it after the base fields.
 */
using Apex;
using MiviVan.IFC4;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcRailway_4x3rc3)]
	public class IfcRailway : IFC4.IfcFacility, IRailDomain
	{
		public const string TypeName = "IFCRAILWAY";

		private sbyte? predefinedType = null;
		[ApexResource(360)]
		public IfcRailwayTypeEnum? PredefinedType { get => (IfcRailwayTypeEnum?)predefinedType; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			predefinedType = GetOptionalEnum<IfcRailwayTypeEnum>(this, 9);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

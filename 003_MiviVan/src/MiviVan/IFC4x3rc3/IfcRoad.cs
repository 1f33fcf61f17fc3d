/*
 * Road facility node that reads an optional predefined type from attribute 9 after the facility
 * base attributes, holds it as a nullable sbyte shown as the road type enum, and archives it after
 * the base.
 */
using Apex;

namespace MiviVan.IFC4x3rc3
{
	[ApexResource(ClassID.IfcRoad_4x3rc3)]
	public class IfcRoad : IFC4.IfcFacility, IRoadDomain
	{
		public const string TypeName = "IFCROAD";

		private sbyte? predefinedType = null;
		[ApexResource(360)]
		public IfcRoadTypeEnum? PredefinedType { get => (IfcRoadTypeEnum?)predefinedType; }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			predefinedType = GetOptionalEnum<IfcRoadTypeEnum>(this, 9);

			if (compress) CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

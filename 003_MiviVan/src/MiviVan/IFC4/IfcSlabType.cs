/*
 * Keeps the required predefined type of a slab type as a signed byte. It is read from attribute 9
 * and written after the base class data.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSlabType4)]
	public class IfcSlabType : IfcBuildingElementType, IBuildingElementsDomain
	{
		public const string TypeName = "IFCSLABTYPE";

		private sbyte predefinedType;

		[ApexResource(350)] public IfcSlabTypeEnum PredefinedType { get { return (IfcSlabTypeEnum)predefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base gets false so CompressSubNodes runs only after attribute 9 has been read.
			base.AssignAttributes(parent, context, false);

			predefinedType = GetEnum<IfcSlabTypeEnum>(9);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			// The field order here is fixed.
			base.Serialize(ar);

			ar.Serialize(ref predefinedType);
		}
	}
}

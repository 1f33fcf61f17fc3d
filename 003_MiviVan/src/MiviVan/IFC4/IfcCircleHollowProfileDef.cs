/*
 * Hollow circular profile: the circle profile's attributes plus a required wall thickness, read
 * from attribute slot 4 and written to the archive after the base's fields.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcCircleHollowProfileDef4)]
	public class IfcCircleHollowProfileDef : IfcCircleProfileDef
	{
		public const string TypeName = "IFCCIRCLEHOLLOWPROFILEDEF";
		private double wallThickness;

		[ApexResource(340)]
		public double WallThickness => wallThickness;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			wallThickness = GetDouble(4);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref wallThickness);
		}
	}
}

/*
 * Slippage connection condition with optional slippage values along X, Y and Z, read from
 * attribute slots 1 to 3 after the base's attributes and kept null when absent. Serialize writes
 * them in X, Y, Z order after the base's data.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcSlippageConnectionCondition4)]
	public class IfcSlippageConnectionCondition : IfcStructuralConnectionCondition
	{
		public const string TypeName = "IFCSLIPPAGECONNECTIONCONDITION";

		private double? slippageX;

		private double? slippageY;

		private double? slippageZ;

		[ApexResource(310)]
		public double? SlippageX => slippageX;

		[ApexResource(311)]
		public double? SlippageY => slippageY;

		[ApexResource(312)]
		public double? SlippageZ => slippageZ;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			slippageX = GetOptionalDouble(1);
			slippageY = GetOptionalDouble(2);
			slippageZ = GetOptionalDouble(3);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref slippageX);
			ar.SerializeExFloat(ref slippageY);
			ar.SerializeExFloat(ref slippageZ);
		}
	}
}

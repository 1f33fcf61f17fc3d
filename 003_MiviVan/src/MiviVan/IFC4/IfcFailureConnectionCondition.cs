/*
 * Connection condition giving up to six failure values: tension along X, Y and Z from attribute
 * slots 1 to 3, and compression along X, Y and Z from slots 4 to 6. Each is optional and kept as a
 * nullable double, so an absent attribute stays null rather than becoming zero. AssignAttributes
 * fills the fields after the base, and Serialize passes them through the archive in the same
 * tension-then-compression, X-Y-Z order after the base's data.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcFailureConnectionCondition4)]
	public class IfcFailureConnectionCondition : IfcStructuralConnectionCondition
	{
		public const string TypeName = "IFCFAILURECONNECTIONCONDITION";

		private double? tensionFailureX;

		private double? tensionFailureY;

		private double? tensionFailureZ;

		private double? compressionFailureX;

		private double? compressionFailureY;

		private double? compressionFailureZ;

		[ApexResource(310)]
		public double? TensionFailureX => tensionFailureX;

		[ApexResource(311)]
		public double? TensionFailureY => tensionFailureY;

		[ApexResource(312)]
		public double? TensionFailureZ => tensionFailureZ;

		[ApexResource(313)]
		public double? CompressionFailureX => compressionFailureX;

		[ApexResource(314)]
		public double? CompressionFailureY => compressionFailureY;

		[ApexResource(315)]
		public double? CompressionFailureZ => compressionFailureZ;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			tensionFailureX = GetOptionalDouble(1);
			tensionFailureY = GetOptionalDouble(2);
			tensionFailureZ = GetOptionalDouble(3);
			compressionFailureX = GetOptionalDouble(4);
			compressionFailureY = GetOptionalDouble(5);
			compressionFailureZ = GetOptionalDouble(6);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// This sequence is the archive layout for these fields, so reading and writing depend
			// on it staying the same.
			ar.SerializeExFloat(ref tensionFailureX);
			ar.SerializeExFloat(ref tensionFailureY);
			ar.SerializeExFloat(ref tensionFailureZ);
			ar.SerializeExFloat(ref compressionFailureX);
			ar.SerializeExFloat(ref compressionFailureY);
			ar.SerializeExFloat(ref compressionFailureZ);
		}
	}
}

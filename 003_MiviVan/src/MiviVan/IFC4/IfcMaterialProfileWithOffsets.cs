/*
 * Material profile with a list of offset values read from attribute slot 6. Serialize passes the
 * array for archive version V11 and later. Older versions get a zero count in its place, and
 * offsetValues is left untouched.
 */
using System;
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialProfileWithOffsets4)]
	public class IfcMaterialProfileWithOffsets : IfcMaterialProfile
	{
		public const string TypeName = "IFCMATERIALPROFILEWITHOFFSETS";

		private double[] offsetValues;

		[ApexResource(320)]
		public double[] OffsetValues => offsetValues;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			offsetValues = GetDoubleList(6);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			int legacyCount = 0;
			if (ar.Version >= ApexVersion.V11)
			{
				ar.SerializeUpgradedFloatArray(ref offsetValues);
			}
			else
			{
				ar.Serialize(ref legacyCount);
			}
		}

		internal override Bucket Bucket => Bucket.Material;
	}
}

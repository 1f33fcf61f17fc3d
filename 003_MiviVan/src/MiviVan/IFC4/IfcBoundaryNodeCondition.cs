/*
 * Node boundary condition holding six optional stiffness values: translational along X, Y and Z
 * from attribute slots 1 to 3, and rotational about X, Y and Z from slots 4 to 6. Each is attached
 * as a child node during AssignAttributes and read back through GetOptionalChild, so an absent
 * value comes from that call rather than from a stored field. Serialize only forwards to the base
 * because this class keeps no field of its own.
 */
using Apex;
using MiviVan;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcBoundaryNodeCondition4)]
	public class IfcBoundaryNodeCondition : IfcBoundaryCondition
	{
		public const string TypeName = "IFCBOUNDARYNODECONDITION";

		[ApexResource(310)]
		public IfcTranslationalStiffnessSelect TranslationalStiffnessX => GetOptionalChild<IfcTranslationalStiffnessSelect>();

		[ApexResource(311)]
		public IfcTranslationalStiffnessSelect TranslationalStiffnessY => GetOptionalChild<IfcTranslationalStiffnessSelect>();

		[ApexResource(312)]
		public IfcTranslationalStiffnessSelect TranslationalStiffnessZ => GetOptionalChild<IfcTranslationalStiffnessSelect>();

		[ApexResource(313)]
		public IfcRotationalStiffnessSelect RotationalStiffnessX => GetOptionalChild<IfcRotationalStiffnessSelect>();

		[ApexResource(314)]
		public IfcRotationalStiffnessSelect RotationalStiffnessY => GetOptionalChild<IfcRotationalStiffnessSelect>();

		[ApexResource(315)]
		public IfcRotationalStiffnessSelect RotationalStiffnessZ => GetOptionalChild<IfcRotationalStiffnessSelect>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base runs uncompressed so the child list is still open for the six assignments
			// that follow.
			base.AssignAttributes(parent, context, compress: false);
			AssignAttributes<IfcTranslationalStiffnessSelect>(1, context, compress);
			AssignAttributes<IfcTranslationalStiffnessSelect>(2, context, compress);
			AssignAttributes<IfcTranslationalStiffnessSelect>(3, context, compress);
			AssignAttributes<IfcRotationalStiffnessSelect>(4, context, compress);
			AssignAttributes<IfcRotationalStiffnessSelect>(5, context, compress);
			AssignAttributes<IfcRotationalStiffnessSelect>(6, context, compress);
			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

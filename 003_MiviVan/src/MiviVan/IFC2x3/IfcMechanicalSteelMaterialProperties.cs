/*
 * Extends mechanical material properties with six optional steel stress and strain values. They
 * are read from attributes 6 to 11 and archived in that same order, while relaxation data stays in
 * child nodes.
 */
using Apex;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcMechanicalSteelMaterialProperties)]
	public class IfcMechanicalSteelMaterialProperties : IfcMechanicalMaterialProperties
	{
		public const string TypeName = "IFCMECHANICALSTEELMATERIALPROPERTIES";

		private double? yieldStress;
		[ApexResource(330)]
		public double? YieldStress => yieldStress;

		private double? ultimateStress;
		[ApexResource(331)]
		public double? UltimateStress => ultimateStress;

		private double? ultimateStrain;
		[ApexResource(332)]
		public double? UltimateStrain => ultimateStrain;

		private double? hardeningModule;
		[ApexResource(333)]
		public double? HardeningModule => hardeningModule;

		private double? proportionalStress;
		[ApexResource(334)]
		public double? ProportionalStress => proportionalStress;

		private double? plasticStrain;
		[ApexResource(335)]
		public double? PlasticStrain => plasticStrain;

		[ApexResource(336)]
		public IfcRelaxation[] Relaxations => GetChilds<IfcRelaxation>();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Each value may be absent in the source, in which case it stays null rather than
			// becoming zero.
			yieldStress = GetOptionalDouble(6);
			ultimateStress = GetOptionalDouble(7);
			ultimateStrain = GetOptionalDouble(8);
			hardeningModule = GetOptionalDouble(9);
			proportionalStress = GetOptionalDouble(10);
			plasticStrain = GetOptionalDouble(11);

			if (compress)
			{
				CompressSubNodes();
			}
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			// These calls follow the base data in a fixed order, and reordering them changes the
			// archive layout; the nullable fields pass through the archive as they are.
			ar.SerializeExFloat(ref yieldStress);
			ar.SerializeExFloat(ref ultimateStress);
			ar.SerializeExFloat(ref ultimateStrain);
			ar.SerializeExFloat(ref hardeningModule);
			ar.SerializeExFloat(ref proportionalStress);
			ar.SerializeExFloat(ref plasticStrain);
		}
	}
}

/*
 * Holds five optional mechanical values of a material property table (viscosity, the two moduli,
 * Poisson ratio and expansion coefficient) as nullable doubles. AssignAttributes reads them from
 * slots 1 to 5 after the base has run, and any missing one stays null. Serialize archives them in
 * declaration order, so that order is the stored layout.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	[Apex.ApexResource(Apex.ClassID.IfcMechanicalMaterialProperties)]
	public class IfcMechanicalMaterialProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCMECHANICALMATERIALPROPERTIES";
		private double? dynamicViscosity;
		private double? youngModulus;
		private double? shearModulus;
		private double? poissonRatio;
		private double? thermalExpansionCoefficient;

		[Apex.ApexResource(320)] public double? DynamicViscosity => this.dynamicViscosity;

		[Apex.ApexResource(321)] public double? YoungModulus => this.youngModulus;

		[Apex.ApexResource(322)] public double? ShearModulus => this.shearModulus;

		[Apex.ApexResource(323)] public double? PoissonRatio => this.poissonRatio;

		[Apex.ApexResource(324)] public double? ThermalExpansionCoefficient => this.thermalExpansionCoefficient;

		/// <summary>
		/// The base always gets compress: false, and compression is requested only after every slot
		/// is read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.dynamicViscosity = IfcNode.GetOptionalDouble(this, 1);
			this.youngModulus = IfcNode.GetOptionalDouble(this, 2);
			this.shearModulus = IfcNode.GetOptionalDouble(this, 3);
			this.poissonRatio = IfcNode.GetOptionalDouble(this, 4);
			this.thermalExpansionCoefficient = IfcNode.GetOptionalDouble(this, 5);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Each value goes through SerializeExFloat, which takes the nullable field by reference.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.dynamicViscosity);
			ar.SerializeExFloat(ref this.youngModulus);
			ar.SerializeExFloat(ref this.shearModulus);
			ar.SerializeExFloat(ref this.poissonRatio);
			ar.SerializeExFloat(ref this.thermalExpansionCoefficient);
		}
	}
}

/*
 * Holds nine optional optical values of a material property table as nullable doubles:
 * transmittances, infrared emissivities and reflectances. AssignAttributes reads them from
 * attribute slots 1 to 9 in the order the fields are declared, and a missing attribute leaves its
 * property null. Serialize writes them in that same order, so field order, slot numbers and
 * archive layout must change together.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	[Apex.ApexResource(Apex.ClassID.IfcOpticalMaterialProperties)]
	public class IfcOpticalMaterialProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCOPTICALMATERIALPROPERTIES";
		private double? visibleTransmittance;
		private double? solarTransmittance;
		private double? thermalIrTransmittance;
		/// <summary>
		/// Back and front do not follow one pattern: the infrared emissivity and visible
		/// reflectance pairs put Back first, while the solar reflectance pair puts Front first, and
		/// the slot numbers follow this same order.
		/// </summary>
		private double? thermalIrEmissivityBack;
		private double? thermalIrEmissivityFront;
		private double? visibleReflectanceBack;
		private double? visibleReflectanceFront;
		private double? solarReflectanceFront;
		private double? solarReflectanceBack;

		[Apex.ApexResource(320)] public double? VisibleTransmittance => this.visibleTransmittance;

		[Apex.ApexResource(321)] public double? SolarTransmittance => this.solarTransmittance;

		[Apex.ApexResource(322)] public double? ThermalIrTransmittance => this.thermalIrTransmittance;

		[Apex.ApexResource(323)] public double? ThermalIrEmissivityBack => this.thermalIrEmissivityBack;

		[Apex.ApexResource(324)] public double? ThermalIrEmissivityFront => this.thermalIrEmissivityFront;

		[Apex.ApexResource(325)] public double? VisibleReflectanceBack => this.visibleReflectanceBack;

		[Apex.ApexResource(326)] public double? VisibleReflectanceFront => this.visibleReflectanceFront;

		[Apex.ApexResource(327)] public double? SolarReflectanceFront => this.solarReflectanceFront;

		[Apex.ApexResource(328)] public double? SolarReflectanceBack => this.solarReflectanceBack;

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.visibleTransmittance = IfcNode.GetOptionalDouble(this, 1);
			this.solarTransmittance = IfcNode.GetOptionalDouble(this, 2);
			this.thermalIrTransmittance = IfcNode.GetOptionalDouble(this, 3);
			this.thermalIrEmissivityBack = IfcNode.GetOptionalDouble(this, 4);
			this.thermalIrEmissivityFront = IfcNode.GetOptionalDouble(this, 5);
			this.visibleReflectanceBack = IfcNode.GetOptionalDouble(this, 6);
			this.visibleReflectanceFront = IfcNode.GetOptionalDouble(this, 7);
			this.solarReflectanceFront = IfcNode.GetOptionalDouble(this, 8);
			this.solarReflectanceBack = IfcNode.GetOptionalDouble(this, 9);
			// As in the other material property classes, sub-nodes are compressed only after all
			// nine slots have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Base fields are archived first, then the nine values, each through SerializeExFloat.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.visibleTransmittance);
			ar.SerializeExFloat(ref this.solarTransmittance);
			ar.SerializeExFloat(ref this.thermalIrTransmittance);
			ar.SerializeExFloat(ref this.thermalIrEmissivityBack);
			ar.SerializeExFloat(ref this.thermalIrEmissivityFront);
			ar.SerializeExFloat(ref this.visibleReflectanceBack);
			ar.SerializeExFloat(ref this.visibleReflectanceFront);
			ar.SerializeExFloat(ref this.solarReflectanceFront);
			ar.SerializeExFloat(ref this.solarReflectanceBack);
		}
	}
}

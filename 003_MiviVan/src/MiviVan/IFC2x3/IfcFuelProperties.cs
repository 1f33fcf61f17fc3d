using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Each of the four values is optional and is null when it is absent.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcFuelProperties)]
	public class IfcFuelProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCFUELPROPERTIES";
		private double? combustionTemperature;
		private double? carbonContent;
		private double? lowerHeatingValue;
		private double? higherHeatingValue;

		/// <summary>
		/// Temperature produced through combustion.
		/// </summary>
		[Apex.ApexResource(320)] public double? CombustionTemperature => this.combustionTemperature;

		/// <summary>
		/// Proportion of carbon materials that a fuel contains.
		/// </summary>
		[Apex.ApexResource(321)] public double? CarbonContent => this.carbonContent;

		/// <summary>
		/// Quantity of heat produced by the complete combustion of a unit quantity of fuel.
		/// </summary>
		[Apex.ApexResource(322)] public double? LowerHeatingValue => this.lowerHeatingValue;

		/// <summary>
		/// Heat produced by the complete combustion of a unit quantity of fuel only.
		/// </summary>
		[Apex.ApexResource(323)] public double? HigherHeatingValue => this.higherHeatingValue;

		/// <summary>
		/// Reads positions 1 to 4, because position 0 is the material, which is reached as a child
		/// node.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.combustionTemperature = IfcNode.GetOptionalDouble(this, 1);
			this.carbonContent = IfcNode.GetOptionalDouble(this, 2);
			this.lowerHeatingValue = IfcNode.GetOptionalDouble(this, 3);
			this.higherHeatingValue = IfcNode.GetOptionalDouble(this, 4);
			// Compression runs only after all values have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// SerializeExFloat is used for each nullable double, and the order here must match on
		/// write and read.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.combustionTemperature);
			ar.SerializeExFloat(ref this.carbonContent);
			ar.SerializeExFloat(ref this.lowerHeatingValue);
			ar.SerializeExFloat(ref this.higherHeatingValue);
		}
	}
}

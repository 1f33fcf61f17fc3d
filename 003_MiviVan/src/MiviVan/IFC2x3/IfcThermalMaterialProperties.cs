using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// All four values are optional and are null when absent.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcThermalMaterialProperties)]
	public class IfcThermalMaterialProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCTHERMALMATERIALPROPERTIES";
		private double? specificHeatCapacity;
		private double? boilingPoint;
		private double? freezingPoint;
		private double? thermalConductivity;

		/// <summary>
		/// Specific heat capacity. Heat energy input required to raise the temperature of a unit mass of a material by one degree.
		/// </summary>
		[Apex.ApexResource(320)] public double? SpecificHeatCapacity => this.specificHeatCapacity;

		/// <summary>
		/// The temperature at which the SaturationVapourPressure of the material equals standard atmospheric pressure.
		/// </summary>
		[Apex.ApexResource(321)] public double? BoilingPoint => this.boilingPoint;

		/// <summary>
		/// The temperature when the phase of material changes from a liquid to a solid.
		/// </summary>
		[Apex.ApexResource(322)] public double? FreezingPoint => this.freezingPoint;

		/// <summary>
		/// Thermal conductivity of the material.
		/// </summary>
		[Apex.ApexResource(323)] public double? ThermalConductivity => this.thermalConductivity;

		/// <summary>
		/// Reads positions 1 to 4, because position 0 is the material reference.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.specificHeatCapacity = IfcNode.GetOptionalDouble(this, 1);
			this.boilingPoint = IfcNode.GetOptionalDouble(this, 2);
			this.freezingPoint = IfcNode.GetOptionalDouble(this, 3);
			this.thermalConductivity = IfcNode.GetOptionalDouble(this, 4);
			// Compression runs only after all values have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// The four values are written in the same order as they are read, and that order must stay
		/// the same on both sides.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.specificHeatCapacity);
			ar.SerializeExFloat(ref this.boilingPoint);
			ar.SerializeExFloat(ref this.freezingPoint);
			ar.SerializeExFloat(ref this.thermalConductivity);
		}
	}
}

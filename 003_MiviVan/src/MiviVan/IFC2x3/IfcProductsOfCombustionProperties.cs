using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// All four values are optional and are null when absent.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcProductsOfCombustionProperties)]
	public class IfcProductsOfCombustionProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCPRODUCTSOFCOMBUSTIONPROPERTIES";
		private double? specificHeatCapacity;
		private double? n20Content;
		private double? cOContent;
		private double? cO2Content;

		/// <summary>
		/// Specific heat capacity. Heat energy input required to raise the temperature of a unit mass of a material by one degree.
		/// </summary>
		[Apex.ApexResource(320)] public double? SpecificHeatCapacity => this.specificHeatCapacity;

		/// <summary>
		/// Nitrogen ratio content after combustion.
		/// </summary>
		[Apex.ApexResource(321)] public double? N20Content => this.n20Content;

		/// <summary>
		/// Carbon monoxide ratio content after combustion.
		/// </summary>
		[Apex.ApexResource(322)] public double? COContent => this.cOContent;

		/// <summary>
		/// Carbon dioxide ratio content after combustion.
		/// </summary>
		[Apex.ApexResource(323)] public double? CO2Content => this.cO2Content;

		/// <summary>
		/// Reads positions 1 to 4, because position 0 is the material reference.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.specificHeatCapacity = IfcNode.GetOptionalDouble(this, 1);
			this.n20Content = IfcNode.GetOptionalDouble(this, 2);
			this.cOContent = IfcNode.GetOptionalDouble(this, 3);
			this.cO2Content = IfcNode.GetOptionalDouble(this, 4);
			// Compression runs only after all values have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// The field order here must match on write and read.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.specificHeatCapacity);
			ar.SerializeExFloat(ref this.n20Content);
			ar.SerializeExFloat(ref this.cOContent);
			ar.SerializeExFloat(ref this.cO2Content);
		}
	}
}

/*
 * Holds the five optional moisture-related values of a material property table as nullable
 * doubles, so an absent attribute stays null instead of becoming zero. AssignAttributes runs the
 * base first and then reads the values from attribute slots 1 to 5. Serialize writes them to the
 * archive in the order the fields are declared, so that order is the stored layout.
 */
using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	[Apex.ApexResource(Apex.ClassID.IfcHygroscopicMaterialProperties)]
	public class IfcHygroscopicMaterialProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCHYGROSCOPICMATERIALPROPERTIES";
		private double? upperVaporResistanceFactor;
		private double? lowerVaporResistanceFactor;
		private double? isothermalMoistureCapacity;
		private double? vaporPermeability;
		private double? moistureDiffusivity;

		[Apex.ApexResource(320)] public double? UpperVaporResistanceFactor => this.upperVaporResistanceFactor;

		[Apex.ApexResource(321)] public double? LowerVaporResistanceFactor => this.lowerVaporResistanceFactor;

		[Apex.ApexResource(322)] public double? IsothermalMoistureCapacity => this.isothermalMoistureCapacity;

		[Apex.ApexResource(323)] public double? VaporPermeability => this.vaporPermeability;

		[Apex.ApexResource(324)] public double? MoistureDiffusivity => this.moistureDiffusivity;

		/// <summary>
		/// The base is always called with compression off, and sub-nodes are compressed only after
		/// all five slots have been read.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.upperVaporResistanceFactor = IfcNode.GetOptionalDouble(this, 1);
			this.lowerVaporResistanceFactor = IfcNode.GetOptionalDouble(this, 2);
			this.isothermalMoistureCapacity = IfcNode.GetOptionalDouble(this, 3);
			this.vaporPermeability = IfcNode.GetOptionalDouble(this, 4);
			this.moistureDiffusivity = IfcNode.GetOptionalDouble(this, 5);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Base fields are archived first; reordering the five calls below would misalign archives
		/// written in this order.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.upperVaporResistanceFactor);
			ar.SerializeExFloat(ref this.lowerVaporResistanceFactor);
			ar.SerializeExFloat(ref this.isothermalMoistureCapacity);
			ar.SerializeExFloat(ref this.vaporPermeability);
			ar.SerializeExFloat(ref this.moistureDiffusivity);
		}
	}
}

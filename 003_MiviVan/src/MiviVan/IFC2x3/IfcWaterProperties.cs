using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// Every attribute is optional, and absent ones stay null, including the nullable potability
	/// flag.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcWaterProperties)]
	public class IfcWaterProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCWATERPROPERTIES";
		private bool? isPotable;
		private double? hardness;
		private double? alkalinityConcentration;
		private double? acidityConcentration;
		private double? impuritiesContent;
		private double? pHLevel;
		private double? dissolvedSolidsContent;

		/// <summary>
		/// Describes if the water is fit to drink.
		/// </summary>
		[Apex.ApexResource(320)] public bool? IsPotable => this.isPotable;

		/// <summary>
		/// Describes the softness or hardness of the water as measured from the mineral content.
		/// </summary>
		[Apex.ApexResource(321)] public double? Hardness => this.hardness;

		/// <summary>
		/// Describes the pH basic level.
		/// </summary>
		[Apex.ApexResource(322)] public double? AlkalinityConcentration => this.alkalinityConcentration;

		/// <summary>
		/// Describes the pH acidic level.
		/// </summary>
		[Apex.ApexResource(323)] public double? AcidityConcentration => this.acidityConcentration;

		/// <summary>
		/// Describes the amount of dissolved unwanted chemicals or other contaminates.
		/// </summary>
		[Apex.ApexResource(324)] public double? ImpuritiesContent => this.impuritiesContent;

		/// <summary>
		/// Describes the influence and ability of the material to conduct acids or bases.
		/// </summary>
		[Apex.ApexResource(325)] public double? PHLevel => this.pHLevel;

		/// <summary>
		/// Describes the amount of dissolved minerals in the water.
		/// </summary>
		[Apex.ApexResource(326)] public double? DissolvedSolidsContent => this.dissolvedSolidsContent;

		/// <summary>
		/// Reads positions 1 to 7, because position 0 is the material reference. Position 1 is read
		/// as a nullable bool and the rest as nullable doubles.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.isPotable = IfcNode.GetOptionalBool(this, 1);
			this.hardness = IfcNode.GetOptionalDouble(this, 2);
			this.alkalinityConcentration = IfcNode.GetOptionalDouble(this, 3);
			this.acidityConcentration = IfcNode.GetOptionalDouble(this, 4);
			this.impuritiesContent = IfcNode.GetOptionalDouble(this, 5);
			this.pHLevel = IfcNode.GetOptionalDouble(this, 6);
			this.dissolvedSolidsContent = IfcNode.GetOptionalDouble(this, 7);
			// Compression runs only after all values have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// The bool goes through Serialize while the doubles go through SerializeExFloat. The order
		/// must match on write and read.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.isPotable);
			ar.SerializeExFloat(ref this.hardness);
			ar.SerializeExFloat(ref this.alkalinityConcentration);
			ar.SerializeExFloat(ref this.acidityConcentration);
			ar.SerializeExFloat(ref this.impuritiesContent);
			ar.SerializeExFloat(ref this.pHLevel);
			ar.SerializeExFloat(ref this.dissolvedSolidsContent);
		}
	}
}

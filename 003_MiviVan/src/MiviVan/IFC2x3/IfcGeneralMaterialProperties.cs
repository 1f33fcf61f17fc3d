using System.ServiceModel;
using System.Runtime.Serialization.Json;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// In typical implementations many material items will not have all of the properties being defined. The IfcGeneralMaterialProperties shall be understood as containing optional values. It is up to the consumer to decide whether these optional values are required for any given calculation and to use appropriate defaults if they are not available.Where appropriate the description has provided some typical default values that might be used, if no data are provided.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcGeneralMaterialProperties)]
	public class IfcGeneralMaterialProperties : IfcMaterialProperties
	{
		/// <summary>
		/// All three values are optional and are null when absent.
		/// </summary>
		public const string TypeName = "IFCGENERALMATERIALPROPERTIES";
		private double? molecularWeight;
		private double? porosity;
		private double? massDensity;

		/// <summary>
		/// Molecular weight of the material with units kg/mol.
		/// </summary>
		[Apex.ApexResource(320)] public double? MolecularWeight => this.molecularWeight;

		/// <summary>
		/// Ratio of void volume to total volume of a porous material. Proportion of the void volume (i.e. the volume associated with air in the void spaces) to the total volume (i.e. the volume including the solid and void spaces) with units m3/m3.
		/// </summary>
		[Apex.ApexResource(321)] public double? Porosity => this.porosity;

		/// <summary>
		/// Mass density of the material using units of kg/m3.
		/// </summary>
		[Apex.ApexResource(322)] public double? MassDensity => this.massDensity;

		/// <summary>
		/// Reads positions 1 to 3, because position 0 is the material reference.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			// A missing value stays null, because GetOptionalDouble is given no default.
			this.molecularWeight = IfcNode.GetOptionalDouble(this, 1);
			this.porosity = IfcNode.GetOptionalDouble(this, 2);
			this.massDensity = IfcNode.GetOptionalDouble(this, 3);
			// Compression runs only after all values have been read.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// The three values are written in the same order as they are read, and that order must
		/// stay the same on both sides.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.SerializeExFloat(ref this.molecularWeight);
			ar.SerializeExFloat(ref this.porosity);
			ar.SerializeExFloat(ref this.massDensity);
		}
	}
}

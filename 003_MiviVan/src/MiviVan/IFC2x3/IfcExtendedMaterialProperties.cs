using System.ServiceModel;
using System.Runtime.Serialization.Json;
using System.Collections.Generic;

namespace MiviVan.IFC2x3
{
	/// <summary>
	/// IfcExtendedMaterialProperties provides the possibility to add additional material properties to the material definition on a per project base.
	/// </summary>
	[Apex.ApexResource(Apex.ClassID.IfcExtendedMaterialProperties)]
	public class IfcExtendedMaterialProperties : IfcMaterialProperties
	{
		public const string TypeName = "IFCEXTENDEDMATERIALPROPERTIES";
		private string description;

		/// <summary>
		/// List of additional material properties.
		/// </summary>
		[Apex.ApexResource(323)] public IfcProperty[] ExtendedProperties => IfcNode.GetChilds<IfcProperty>(this);

		/// <summary>
		/// Description providing further information about these additional material properties.
		/// </summary>
		[Apex.ApexResource(324)] public string Description => this.description;

		/// <summary>
		/// Name used to identify these additional material properties.
		/// </summary>
		[Apex.ApexResource(325)] public override string Name { get => base.Name; set => base.Name = value; }

		/// <summary>
		/// Reads description at position 2 and the required name at position 3. Position 1 holds
		/// the extended properties, which are reached as children.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			this.description = IfcNode.GetOptionalValue(this, 2, "");
			this.Name = IfcNode.GetValue(this, 3, "");
			// Compression runs only after every attribute has been read, and it is done here
			// rather than in the base call, which is always given false.
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Only the description is written. The name and the property children are left to other
		/// code.
		/// </summary>
		public override void Serialize(Apex.Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref this.description);
		}
	}
}

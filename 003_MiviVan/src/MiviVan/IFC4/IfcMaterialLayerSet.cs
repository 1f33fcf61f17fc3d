/*
 * Bundles material layers, which stay child nodes, with an optional set name and description read
 * from attributes 1 and 2. Its material is the one its first layer provides.
 */
using Apex;

namespace MiviVan.IFC4
{
	[ApexResource(ClassID.IfcMaterialLayerSet4)]
	public class IfcMaterialLayerSet : IfcMaterialDefinition
	{
		new public const string TypeName = "IFCMATERIALLAYERSET";

		private string layerSetName, description;

		[ApexResource(310)]
		public IfcMaterialLayer[] MaterialLayers { get { return IfcNode.GetChilds<IfcMaterialLayer>(this); } }

		[ApexResource(311)]
		public string LayerSetName { get { return layerSetName; } }

		[ApexResource(312)]
		public string Description { get { return description; } }

		#region IfcNode Interface

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			layerSetName = IfcNode.GetOptionalValue(this, 1, "");
			description = IfcNode.GetOptionalValue(this, 2, "");

			if (compress) IfcNode.CompressSubNodes(this);
		}
		#endregion

		
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref layerSetName);
			ar.Serialize(ref description);
		}

		public override IfcMaterial ProvideMaterial()
		{
			// Only the first layer is consulted, so the set must contain at least one layer; an
			// empty array makes the index throw.
			return MaterialLayers[0].ProvideMaterial();
		}

		internal override Bucket Bucket { get { return Bucket.Material; } }
	}
}

/*
 * Wraps a material representation node. The base class reads and archives all attributes, and the
 * represented material is looked up among the child nodes on each access.
 */
namespace MiviVan.IFC2x3
{
	using Apex;

	[ApexResource(ClassID.IfcMaterialDefinitionRepresentation)]
	public class IfcMaterialDefinitionRepresentation : IfcProductRepresentation
	{
		public const string TypeName = "IFCMATERIALDEFINITIONREPRESENTATION";

		[ApexResource((ushort)310)]
		public IfcMaterial RepresentedMaterial
		{
			get
			{
				return IfcNode.GetChild<IfcMaterial>(this);
			}
		}

		/// <summary>
		/// The base call gets compress false, so sub-nodes are compressed only once, here, and only
		/// when the caller asks.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			if (compress)
				IfcNode.CompressSubNodes(this);
		}

		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
		}
	}
}

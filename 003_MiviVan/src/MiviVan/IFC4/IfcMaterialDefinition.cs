/*
 * Abstract entity that must supply an IfcMaterial; its attribute assignment only calls the base,
 * without compression.
 */
namespace MiviVan.IFC4
{
	public abstract class IfcMaterialDefinition : IfcEntity, IIfcMaterialProvider
	{
		public abstract IfcMaterial ProvideMaterial();

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

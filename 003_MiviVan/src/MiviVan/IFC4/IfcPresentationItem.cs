/*
 * Abstract IfcEntity base whose attribute assignment only calls the base, without compression.
 */
namespace MiviVan.IFC4
{
	public abstract class IfcPresentationItem : IfcEntity
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

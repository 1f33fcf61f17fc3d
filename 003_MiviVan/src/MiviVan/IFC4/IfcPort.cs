/*
 * Abstract product base with no attributes of its own that does not call CompressSubNodes.
 */
namespace MiviVan.IFC4
{
	using Apex;

	public abstract class @IfcPort : @IfcProduct
	{

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
	}
}

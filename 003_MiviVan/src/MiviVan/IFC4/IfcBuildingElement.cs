/*
 * Abstract element base that adds no attributes and only forwards attribute assignment, with
 * compression turned off.
 */
using Apex;


namespace MiviVan.IFC4
{
	public abstract class IfcBuildingElement : IfcElement
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}
	}
}

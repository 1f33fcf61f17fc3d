/*
 * Abstract structural load layer with no attributes; it passes assignment to the base without
 * compressing.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcStructuralLoadOrResult : IfcStructuralLoad
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}
	}
}

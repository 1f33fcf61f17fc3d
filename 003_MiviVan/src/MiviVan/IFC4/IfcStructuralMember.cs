/*
 * Abstract structural item that only forwards attribute assignment to its base, with compression
 * turned off.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcStructuralMember : IfcStructuralItem, IStructuralAnalysisDomain
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}
	}
}

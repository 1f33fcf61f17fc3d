/*
 * Abstract structural activity that only forwards attribute assignment to its base, always without
 * compression.
 */
using Apex;
namespace MiviVan.IFC4
{
	public abstract class IfcStructuralReaction : IfcStructuralActivity, IStructuralAnalysisDomain
	{
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
		}
	}
}

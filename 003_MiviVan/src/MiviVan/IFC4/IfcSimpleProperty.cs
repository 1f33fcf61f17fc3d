/*
 * Abstract base for simple properties that only passes assignment to IfcProperty without
 * compressing sub-nodes.
 */
using Apex;

namespace MiviVan.IFC4
{
	public abstract class IfcSimpleProperty : IfcProperty
	{
		#region IfcNode Interface
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
		}
		#endregion
	}
}

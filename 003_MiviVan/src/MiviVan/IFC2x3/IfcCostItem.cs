/*
 * Represents the IFCCOSTITEM entity as an IfcControl with no extra attributes. AssignAttributes
 * only chains to the base and then compresses if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCOSTITEM
	[ApexResource(ClassID.IfcCostItem)]
	public class IfcCostItem : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCOSTITEM";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

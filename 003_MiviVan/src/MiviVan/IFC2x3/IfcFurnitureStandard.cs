/*
 * Represents the IFCFURNITURESTANDARD entity as an IfcControl with no extra attributes.
 * AssignAttributes chains to the base and compresses once if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCFURNITURESTANDARD
	[ApexResource(ClassID.IfcFurnitureStandard)]
	public class IfcFurnitureStandard : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCFURNITURESTANDARD";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

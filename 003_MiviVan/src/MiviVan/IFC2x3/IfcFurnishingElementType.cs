/*
 * Represents the IFCFURNISHINGELEMENTTYPE entity as an IfcElementType with no extra attributes.
 * Parsing defers to the base, and sub-nodes are compressed afterwards if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCFURNISHINGELEMENTTYPE
	[ApexResource(ClassID.IfcFurnishingElementType)]
	public class IfcFurnishingElementType : IfcElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCFURNISHINGELEMENTTYPE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

/*
 * Represents the IFCFASTENERTYPE entity as an IfcElementComponentType with no extra attributes.
 * Parsing defers to the base, and sub-nodes are compressed afterwards if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCFASTENERTYPE
	[ApexResource(ClassID.IfcFastenerType)]
	public class IfcFastenerType : IfcElementComponentType, IBuildingComponentsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCFASTENERTYPE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

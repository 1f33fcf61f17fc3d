/*
 * Represents the IFCRAMPFLIGHT entity as an IfcBuildingElement with no extra attributes.
 * AssignAttributes chains to the base and compresses once if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCRAMPFLIGHT
	[ApexResource(ClassID.IfcRampFlight)]
	public class IfcRampFlight : IfcBuildingElement, IBuildingElementsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCRAMPFLIGHT";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

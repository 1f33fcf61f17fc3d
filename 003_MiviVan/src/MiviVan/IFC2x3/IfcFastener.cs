/*
 * Represents the IFCFASTENER entity as an IfcElementComponent with no extra attributes. Parsing
 * defers to the base, and sub-nodes are compressed afterwards if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCFASTENER
	[ApexResource(ClassID.IfcFastener)]
	public class IfcFastener : IfcElementComponent, IBuildingComponentsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCFASTENER";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

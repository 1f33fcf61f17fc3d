/*
 * Represents the IFCPROJECTIONELEMENT entity as an IfcFeatureElementAddition with no extra
 * attributes. Parsing defers to the base, and sub-nodes are compressed afterwards if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPROJECTIONELEMENT
	[ApexResource(ClassID.IfcProjectionElement)]
	public class IfcProjectionElement : IfcFeatureElementAddition
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPROJECTIONELEMENT";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

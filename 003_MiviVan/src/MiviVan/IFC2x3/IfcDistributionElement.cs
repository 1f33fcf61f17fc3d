/*
 * Represents the IFCDISTRIBUTIONELEMENT entity as an IfcElement with no extra attributes.
 * AssignAttributes chains to the base and compresses sub-nodes afterwards if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDISTRIBUTIONELEMENT
	[ApexResource(ClassID.IfcDistributionElement)]
	public class IfcDistributionElement : IfcElement
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDISTRIBUTIONELEMENT";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

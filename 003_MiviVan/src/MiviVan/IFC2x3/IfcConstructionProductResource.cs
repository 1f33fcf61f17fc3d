/*
 * Represents the IFCCONSTRUCTIONPRODUCTRESOURCE entity as an IfcConstructionResource with no
 * attributes of its own. Parsing passes straight to the base, and sub-node compression runs once
 * at the end if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCONSTRUCTIONPRODUCTRESOURCE
	[ApexResource(ClassID.IfcConstructionProductResource)]
	public class IfcConstructionProductResource : IfcConstructionResource, IConstructionManagementDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCONSTRUCTIONPRODUCTRESOURCE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			// The base is called with compress set to false, so any compression happens once,
			// after this class's part of the parse.
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

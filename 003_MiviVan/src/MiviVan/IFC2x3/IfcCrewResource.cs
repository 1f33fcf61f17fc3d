/*
 * Represents the IFCCREWRESOURCE entity as an IfcConstructionResource with no extra attributes.
 * AssignAttributes chains to the base and then compresses once if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCREWRESOURCE
	[ApexResource(ClassID.IfcCrewResource)]
	public class IfcCrewResource : IfcConstructionResource, IConstructionManagementDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCREWRESOURCE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

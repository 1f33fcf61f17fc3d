/*
 * Represents the IFCDISCRETEACCESSORY entity as an IfcElementComponent with no extra attributes.
 * AssignAttributes defers to the base and compresses sub-nodes once if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDISCRETEACCESSORY
	[ApexResource(ClassID.IfcDiscreteAccessory)]
	public class IfcDiscreteAccessory : IfcElementComponent, IBuildingComponentsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDISCRETEACCESSORY";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

/*
 * Represents the IFCELECTRICALELEMENT entity as an IfcElement with no extra attributes. Parsing
 * defers to the base, with compression applied once afterwards.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCELECTRICALELEMENT
	[ApexResource(ClassID.IfcElectricalElement)]
	public class IfcElectricalElement : IfcElement
	{
		// CONSTANTS
		public new const string TypeName = @"IFCELECTRICALELEMENT";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

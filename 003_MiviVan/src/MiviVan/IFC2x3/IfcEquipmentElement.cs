/*
 * Represents the IFCEQUIPMENTELEMENT entity as an IfcElement with no extra attributes.
 * AssignAttributes chains to the base and compresses once if asked.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCEQUIPMENTELEMENT
	[ApexResource(ClassID.IfcEquipmentElement)]
	public class IfcEquipmentElement : IfcElement
	{
		// CONSTANTS
		public new const string TypeName = @"IFCEQUIPMENTELEMENT";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

/*
 * Represents the IFCDISCRETEACCESSORYTYPE entity as an IfcElementComponentType with no extra
 * attributes. Parsing defers to the base, with compression applied once at the end.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDISCRETEACCESSORYTYPE
	[ApexResource(ClassID.IfcDiscreteAccessoryType)]
	public class IfcDiscreteAccessoryType : IfcElementComponentType, IBuildingComponentsDomain
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDISCRETEACCESSORYTYPE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

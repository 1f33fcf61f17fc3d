/*
 * Represents the IFCDISTRIBUTIONELEMENTTYPE entity as an IfcElementType with no extra attributes.
 * AssignAttributes chains to the base and then compresses once if requested.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDISTRIBUTIONELEMENTTYPE
	[ApexResource(ClassID.IfcDistributionElementType)]
	public class IfcDistributionElementType : IfcElementType
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDISTRIBUTIONELEMENTTYPE";

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			if (compress) CompressSubNodes();
		}
		#endregion
	}
}

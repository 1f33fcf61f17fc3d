/*
 * Adds an optional FlowDirection to IfcPort. The value is held as a nullable sbyte, so "not given"
 * survives parsing and archiving as null.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCDISTRIBUTIONPORT
	[ApexResource(ClassID.IfcDistributionPort)]
	public class IfcDistributionPort : IfcPort
	{
		// CONSTANTS
		public new const string TypeName = @"IFCDISTRIBUTIONPORT";

		// ATTRIBUTES
		private sbyte? flowDirection;

		#region Properties
		/// <summary>ATTRIBUTE 8: FlowDirection: IfcFlowDirectionEnum?*/p</summary>
		[ApexResource(330)]
		public IfcFlowDirectionEnum? FlowDirection { get => flowDirection.HasValue ? ((IfcFlowDirectionEnum?)flowDirection.Value) : null; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// GetOptionalEnum returns a nullable sbyte. The property passes a missing value
			// through as null instead of a default enum member.
			flowDirection = GetOptionalEnum<IfcFlowDirectionEnum>(7);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// The nullable field is archived after the base, so the missing case is recorded as well.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref flowDirection); }
		#endregion
	}
}

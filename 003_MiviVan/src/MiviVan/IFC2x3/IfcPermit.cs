/*
 * Adds the required PermitID string to IfcControl. The value is read at parse time and archived
 * after the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPERMIT
	[ApexResource(ClassID.IfcPermit)]
	public class IfcPermit : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPERMIT";

		// ATTRIBUTES
		private string permitID;

		#region Properties
		/// <summary>ATTRIBUTE 6: PermitID: string</summary>
		[ApexResource(320)]
		public string PermitID { get => permitID; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 5 is ATTRIBUTE 6. The value is read through GetValue with an
			// empty-string fallback argument.
			permitID = GetValue(5, "");
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref permitID); }
		#endregion
	}
}

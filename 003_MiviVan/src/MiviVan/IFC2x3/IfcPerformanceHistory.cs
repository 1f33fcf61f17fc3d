/*
 * Adds the LifeCyclePhase string to IfcControl. The value is read at parse time and archived after
 * the base fields.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPERFORMANCEHISTORY
	[ApexResource(ClassID.IfcPerformanceHistory)]
	public class IfcPerformanceHistory : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPERFORMANCEHISTORY";

		// ATTRIBUTES
		private string lifeCyclePhase;

		#region Properties
		/// <summary>ATTRIBUTE 6: LifeCyclePhase: string</summary>
		[ApexResource(320)]
		public string LifeCyclePhase { get => lifeCyclePhase; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Zero-based index 5 is ATTRIBUTE 6. It is read through GetValue as a required value,
			// with an empty-string fallback argument.
			lifeCyclePhase = GetValue(5, "");
			if (compress) CompressSubNodes();
		}
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref lifeCyclePhase); }
		#endregion
	}
}

/*
 * Adds three attributes of IFCPROCEDURE to IfcProcess: a required ID string, a required
 * procedure-type enum, and an optional user-defined type string. They are read from consecutive
 * zero-based indices 5 to 7, and Serialize writes them in that same order after the base data.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPROCEDURE
	[ApexResource(ClassID.IfcProcedure)]
	public class IfcProcedure : IfcProcess
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPROCEDURE";

		// ATTRIBUTES
		private string procedureID;
		private string userDefinedProcedureType;
		private sbyte procedureType;

		#region Properties
		/// <summary>ATTRIBUTE 6: ProcedureID: string</summary>
		[ApexResource(320)]
		public string ProcedureID { get => procedureID; }

		/// <summary>ATTRIBUTE 7: ProcedureType: IfcProcedureTypeEnum</summary>
		[ApexResource(321)]
		public IfcProcedureTypeEnum ProcedureType { get { return (IfcProcedureTypeEnum)procedureType; } }

		/// <summary>ATTRIBUTE 8: UserDefinedProcedureType: string*/p</summary>
		[ApexResource(322)]
		public string UserDefinedProcedureType { get => userDefinedProcedureType; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Index 5 is required and read through GetValue. Index 6 is the enum narrowed to
			// sbyte. Index 7 is optional and read through GetOptionalValue; both strings get an
			// empty-string fallback argument.
			procedureID = GetValue(5, "");
			procedureType = GetEnum<IfcProcedureTypeEnum>(6);
			userDefinedProcedureType = GetOptionalValue(7, "");
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Archive order is procedureID, procedureType, userDefinedProcedureType, matching the read
		/// order rather than the field declarations.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref procedureID); ar.Serialize(ref procedureType); ar.Serialize(ref userDefinedProcedureType); }
		#endregion
	}
}

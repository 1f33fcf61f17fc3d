/*
 * Adds ID, PredefinedType and Status to IfcControl. They are read from zero-based indices 5 to 7
 * and archived in the same order after the base data. Only Status is optional.
 */
using Apex;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCPROJECTORDER
	[ApexResource(ClassID.IfcProjectOrder)]
	public class IfcProjectOrder : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCPROJECTORDER";

		// ATTRIBUTES
		private string iD;
		private string status;
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 6: ID: string</summary>
		[ApexResource(320)]
		public string ID { get => iD; }

		/// <summary>ATTRIBUTE 7: PredefinedType: IfcProjectOrderTypeEnum</summary>
		[ApexResource(321)]
		public IfcProjectOrderTypeEnum PredefinedType { get { return (IfcProjectOrderTypeEnum)predefinedType; } }

		/// <summary>ATTRIBUTE 8: Status: string*</summary>
		[ApexResource(322)]
		public string Status { get => status; }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// ID at index 5 goes through GetValue. Status at index 7 goes through
			// GetOptionalValue. Both get an empty-string fallback argument.
			iD = GetValue(5, "");
			predefinedType = GetEnum<IfcProjectOrderTypeEnum>(6);
			status = GetOptionalValue(7, "");
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Write order is iD, predefinedType, status. The field declarations list status before
		/// predefinedType, so the sequence here is the one that matters.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref iD); ar.Serialize(ref predefinedType); ar.Serialize(ref status); }
		#endregion
	}
}

/*
 * Holds an IFCCOSTSCHEDULE entity in two ways. Status, ID and PredefinedType are kept in fields.
 * The actor and date selects become child nodes, which the properties find again by type and
 * position. AssignAttributes fills both from zero-based attribute indices 5 to 12, one less than
 * the ATTRIBUTE numbers in the summaries. Serialize stores only the three fields after the base
 * data.
 */
using Apex;
using System.Linq;
using Newtonsoft.Json;

namespace MiviVan.IFC2x3
{
	// INSTANCE IFCCOSTSCHEDULE
	[ApexResource(ClassID.IfcCostSchedule)]
	public class IfcCostSchedule : IfcControl
	{
		// CONSTANTS
		public new const string TypeName = @"IFCCOSTSCHEDULE";

		// ATTRIBUTES
		private string status;
		private string iD;
		/// <summary>
		/// Kept as sbyte; PredefinedType casts to and from IfcCostScheduleTypeEnum on every get and
		/// set.
		/// </summary>
		private sbyte predefinedType;

		#region Properties
		/// <summary>ATTRIBUTE 6: SubmittedBy: IfcActorSelect {1 SELECT}/p</summary>
		[ApexResource(320)]
		public IfcActorSelect SubmittedBy { get => GetChild<IfcActorSelect>(0); }

		/// <summary>ATTRIBUTE 7: PreparedBy: IfcActorSelect {1 SELECT}/a</summary>
		[ApexResource(321)]
		public IfcActorSelect PreparedBy { get => GetChild<IfcActorSelect>(1); }

		/// <summary>ATTRIBUTE 8: SubmittedOn: IfcDateTimeSelect {1 SELECT}*</summary>
		[ApexResource(322)]
		public IfcDateTimeSelect SubmittedOn { get => GetOptionalChild<IfcDateTimeSelect>(); }

		/// <summary>ATTRIBUTE 9: Status: string</summary>
		[ApexResource(323)]
		public string Status { get { return status; } set { status = value; } }

		/// <summary>ATTRIBUTE 10: TargetUsers: LIST [1:?] OF IfcActorSelect {1 SELECT}*/p</summary>
		[ApexResource(324)]
		public IfcActorSelect[] TargetUsers { get => GetChilds<IfcActorSelect>().Skip(2).ToArray(); }

		/// <summary>ATTRIBUTE 11: UpdateDate: IfcDateTimeSelect {1 SELECT}*</summary>
		[ApexResource(325)]
		public IfcDateTimeSelect UpdateDate { get => GetChilds<IfcDateTimeSelect>().Skip(1).FirstOrDefault(); }

		/// <summary>ATTRIBUTE 12: ID: string</summary>
		[ApexResource(326)]
		public string ID { get { return iD; } set { iD = value; } }

		/// <summary>ATTRIBUTE 13: PredefinedType: IfcCostScheduleTypeEnum*</summary>
		[ApexResource(327)]
		public IfcCostScheduleTypeEnum PredefinedType { get { return (IfcCostScheduleTypeEnum)predefinedType; } set { predefinedType = (sbyte)value; } }
		#endregion

		#region Overrides
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Select children are added in attribute order. The actor selects at indices 5 and 6
			// become actor children 0 and 1, which SubmittedBy and PreparedBy read. TargetUsers at
			// index 9 comes after them, which is why its getter skips two.
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 5, context, compress);
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 6, context, compress);
			// Date selects are added for index 7 and then index 10. UpdateDate takes the second
			// date child through Skip(1), and SubmittedOn reads through GetOptionalChild.
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 7, context, compress);
			// Status is optional and read with an empty-string fallback. ID at index 11 is read
			// through GetValue instead.
			status = GetOptionalValue(8, "");
			IfcSelect.AssignAttributes<IfcActorSelect>(this, 9, context, compress);
			IfcSelect.AssignAttributes<IfcDateTimeSelect>(this, 10, context, compress);
			iD = GetValue(11, "");
			predefinedType = GetEnum<IfcCostScheduleTypeEnum>(12);
			if (compress) CompressSubNodes();
		}
		/// <summary>
		/// Base data goes first, then status, iD and predefinedType in that order. The select
		/// children are not written by this method.
		/// </summary>
		public override void Serialize(Archive ar) { base.Serialize(ar); ar.Serialize(ref status); ar.Serialize(ref iD); ar.Serialize(ref predefinedType); }
		#endregion
	}
}

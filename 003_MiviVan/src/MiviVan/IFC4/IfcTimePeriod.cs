using Apex;

namespace MiviVan.IFC4
{
	/// <summary>
	///   <para>
	///   <see cref="T:MiviVan.IFC4.IfcTimePeriod" /> provides the calendar time between the start and end times.
	///   </para>
	/// </summary>
	/// <remarks>
	///   <para>
	///   Definition from IAI: This entity allows the definition of a time of day and calendar time in terms of the time zone, etc.
	///   </para>
	///   <para>
	///   Rationale as published in documents that may be obsolete: The time is given as an ISO time format string, for example "08:25:00" which
	///   can be translated to a duration 8 hours, 25 minutes and 0 seconds.
	///   </para>
	/// </remarks>
	/// <revisionHistory>
	///   <list type="table">
	///     <listheader>
	///       <term>Revision</term>
	///       <description>Description</description>
	///     </listheader>
	///     <item>
	///       <term>IFC4</term>
	///       <description>Replaced by IfcTime (which also includes Daylight Saving Time)</description>
	///     </item>
	///     <item>
	///       <term>IFC2X3</term>
	///       <description>Initial release</description>
	///     </item>
	///     <item>
	///       <term>IFC2x2</term>
	///       <description>Initial release</description>
	///     </item>
	///   </list>
	/// </revisionHistory>
	[global::Apex.ApexResource(global::Apex.ClassID.IfcTimePeriod4)]
	public class IfcTimePeriod : IfcEntity
	{
		public new const string TypeName = "IFCTIMEPERIOD";

		private string startTime;

		[ApexResource(310)]
		public string StartTime
		{
			get
			{
				return startTime;
			}
		}

		private string endTime;

		[ApexResource(311)]
		public string EndTime
		{
			get
			{
				return endTime;
			}
		}

		/// <summary>
		/// Both times are read as required values: position 0 is the start and position 1 the end.
		/// They are kept as text without parsing.
		/// </summary>
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, compress: false);
			startTime = GetValue(this, 0);
			endTime = GetValue(this, 1);
			if (compress)
			{
				IfcNode.CompressSubNodes(this);
			}
		}

		/// <summary>
		/// Start must come before end in the archive, on both write and read.
		/// </summary>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref startTime);
			ar.Serialize(ref endTime);
		}
	}
}

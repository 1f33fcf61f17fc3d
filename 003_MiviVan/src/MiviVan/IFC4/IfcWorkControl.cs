/*
 * Abstract control base holding a creation date, purpose, duration, total float, start time and
 * finish time, all kept as strings, plus creators found among child nodes on each access. It
 * archives the six strings after the base fields and does not call CompressSubNodes itself.
 */
namespace MiviVan.IFC4
{
	using Apex;

	public abstract class @IfcWorkControl : @IfcControl
	{
		string m_CreationDate;
		string m_Purpose;
		string m_Duration;
		string m_TotalFloat,
						m_StartTime;
		string m_FinishTime;

		[ApexResource(340)]	// attrIfcWorkControl__CreationDate
		public string CreationDate { get { return m_CreationDate; } }

		[ApexResource(341)]	// attrIfcWorkControl__Creators
		public IfcPerson[] Creators { get { return GetOptionalChilds<IfcPerson>(); } }

		[ApexResource(342)]	// attrIfcWorkControl__Purpose
		public string Purpose { get { return m_Purpose; } }

		[ApexResource(343)]	// attrIfcWorkControl__Duration
		public string Duration { get { return m_Duration; } }

		[ApexResource(344)]	// attrIfcWorkControl__TotalFloat
		public string TotalFloat { get { return m_TotalFloat; } }

		[ApexResource(345)]	// attrIfcWorkControl__StartTime
		public string StartTime { get { return m_StartTime; } }

		[ApexResource(346)]	// attrIfcWorkControl__FinishTime
		public string FinishTime { get { return m_FinishTime; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Creation date at index 6 and start time at index 11 use the required reader; the
			// rest are optional, and all fall back to empty.
			m_CreationDate = GetValue(6, "");
			// Index 7 is skipped because creators are taken from child nodes rather than stored in
			// a field.
			m_Purpose = GetOptionalValue(8, "");
			m_Duration = GetOptionalValue(9, "");
			m_TotalFloat = GetOptionalValue(10, "");
			m_StartTime = GetValue(11, "");
			m_FinishTime = GetOptionalValue(12, "");
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);

			ar.Serialize(ref m_CreationDate);
			ar.Serialize(ref m_Purpose);
			ar.Serialize(ref m_Duration);
			ar.Serialize(ref m_TotalFloat);
			ar.Serialize(ref m_StartTime);
			ar.Serialize(ref m_FinishTime);
		}
	}
}

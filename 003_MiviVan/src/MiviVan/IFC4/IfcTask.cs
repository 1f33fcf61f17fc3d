/*
 * Task process whose status, work method, milestone flag, priority and predefined type are read
 * from indexes 7 to 10 and 12 and can also be changed through setters. Index 11 is not read into a
 * field; the task time is found among child nodes on each access. All five fields are archived
 * after the base fields in the read order.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcTask4)]
	public class @IfcTask : @IfcProcess
	{
		public new const string TypeName = "IFCTASK";

		string m_Status;
		string m_WorkMethod;
		bool m_IsMilestone;
		int m_Priority;
		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcTask__Status
		public string Status { get { return m_Status; } set { m_Status = value; } }

		[ApexResource(341)]	// attrIfcTask__WorkMethod
		public string WorkMethod { get { return m_WorkMethod; } set { m_WorkMethod = value; } }

		[ApexResource(342)]	// attrIfcTask__IsMilestone
		public bool IsMilestone
		{
			get
			{
				return m_IsMilestone;
			}
			set
			{
				m_IsMilestone = value;
			}
		}

		[ApexResource(343)]	// attrIfcTask__Priority
		public int Priority
		{
			get
			{
				return m_Priority;
			}
			set
			{
				m_Priority = value;
			}
		}

		[ApexResource(344)]	// attrIfcTask__TaskTime
		public IfcTaskTime TaskTime
		{
			get {
				return GetOptionalChild<IfcTaskTime>();
			}
		}

		[ApexResource(345)]	// attrIfcTask__PredefinedType
		public IfcTaskTypeEnum? PredefinedType
		{
			get
			{
				return (IfcTaskTypeEnum?)m_PredefinedType;
			}
			set
			{
				// Assigning null clears the optional predefined type.
				m_PredefinedType = (sbyte?)value;
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_Status = GetOptionalValue(7, "");
			m_WorkMethod = GetOptionalValue(8, "");
			// The milestone flag uses the required reader and falls back to false.
			m_IsMilestone = GetValue(9, false);
			// An absent priority becomes 0, so a stored 0 cannot be told apart from a missing
			// value.
			m_Priority = GetOptionalInt(10, 0);
			m_PredefinedType = GetOptionalEnum<IfcTaskTypeEnum>(12);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_Status);
			ar.Serialize(ref m_WorkMethod);
			ar.Serialize(ref m_IsMilestone);
			ar.Serialize(ref m_Priority);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

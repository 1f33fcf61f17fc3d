/*
 * Work calendar whose working times and exception times share one list of IfcWorkTime children,
 * split by a count recorded while attributes are read. Only that count and the optional predefined
 * type from index 8 are archived.
 */
using System;
using System.Linq;

namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcWorkCalendar4)]
	public class @IfcWorkCalendar : @IfcControl
	{
		public new const string TypeName = "IFCWORKCALENDAR";

		sbyte? m_PredefinedType;
		int m_WorkTimes;

		[ApexResource(340)]	// attrIfcWorkCalendar__WorkingTimes
		public IfcWorkTime[] WorkingTimes { get { return GetChilds<IfcWorkTime>().Take(m_WorkTimes).ToArray(); } }

		[ApexResource(341)]	// attrIfcWorkCalendar__ExceptionTimes
		public IfcWorkTime[] ExceptionTimes { get { return GetChilds<IfcWorkTime>().Skip(m_WorkTimes).ToArray(); } }

		[ApexResource(342)]	// attrIfcWorkCalendar__PredefinedType
		public IfcWorkCalendarTypeEnum? PredefinedType { get { return (IfcWorkCalendarTypeEnum?)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);

			// Counted before compression, while node 6 still holds the working-time list; with 4
			// working times and 6 children, ExceptionTimes returns the last 2.
			m_WorkTimes = GetSubNodes(Nodes[6], true).Count();
			m_PredefinedType = GetOptionalEnum<IfcWorkCalendarTypeEnum>(8);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);

			ar.Serialize(ref m_WorkTimes);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

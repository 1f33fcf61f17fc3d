/*
 * Control that records a life-cycle phase and an optional predefined type. The phase comes from
 * GetValue at index 6, unlike the optional reader used for the type at index 7, and falls back to
 * an empty string; both are archived after the base fields in that order.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcPerformanceHistory4)]
	public class @IfcPerformanceHistory : @IfcControl
	{
		public new const string TypeName = "IFCPERFORMANCEHISTORY";

		string m_LifeCyclePhase;
		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcPerformanceHistory__LifeCyclePhase
		public string LifeCyclePhase { get { return m_LifeCyclePhase; } }

		[ApexResource(341)]	// attrIfcPerformanceHistory__PredefinedType
		public IfcPerformanceHistoryTypeEnum? PredefinedType { get { return (IfcPerformanceHistoryTypeEnum?)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_LifeCyclePhase = GetValue(6, "");
			m_PredefinedType = GetOptionalEnum<IfcPerformanceHistoryTypeEnum>(7);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_LifeCyclePhase);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

/*
 * Type-level counterpart of a task: the predefined type at index 9 is a required enum stored as a
 * plain sbyte, and the work method at index 10 is optional and defaults to empty. Both are
 * archived in that order after the base fields.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcTaskType4)]
	public class @IfcTaskType : @IfcTypeProcess
	{
		public new const string TypeName = "IFCTASKTYPE";

		string m_WorkMethod;
		sbyte m_PredefinedType;

		[ApexResource(340)]	// attrIfcTaskType__PredefinedType
		public IfcTaskTypeEnum PredefinedType { get { return (IfcTaskTypeEnum)m_PredefinedType; } }

		[ApexResource(341)]	// attrIfcTaskType__WorkMethod
		public string WorkMethod { get { return m_WorkMethod; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetEnum<IfcTaskTypeEnum>(9);
			m_WorkMethod = GetOptionalValue(10, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
			ar.Serialize(ref m_WorkMethod);
		}
	}
}

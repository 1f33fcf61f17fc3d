/*
 * Type-level counterpart of an event: predefined type and trigger type are read as required enums
 * from indexes 9 and 10, so they are plain sbyte rather than nullable. The user-defined trigger
 * text is an optional string from index 11 that defaults to empty.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcEventType4)]
	public class @IfcEventType : @IfcTypeProcess
	{
		public new const string TypeName = "IFCEVENTTYPE";

		string m_UserDefinedEventTriggerType;
		sbyte m_PredefinedType;
		sbyte m_EventTriggerType;

		[ApexResource(340)]	// attrIfcEventType__PredefinedType
		public IfcEventTypeEnum PredefinedType { get { return (IfcEventTypeEnum)m_PredefinedType; } }

		[ApexResource(341)]	// attrIfcEventType__EventTriggerType
		public IfcEventTriggerTypeEnum EventTriggerType { get { return (IfcEventTriggerTypeEnum)m_EventTriggerType; } }

		[ApexResource(342)]	// attrIfcEventType__UserDefinedEventTriggerType
		public string UserDefinedEventTriggerType { get { return m_UserDefinedEventTriggerType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetEnum<IfcEventTypeEnum>(9);
			m_EventTriggerType = GetEnum<IfcEventTriggerTypeEnum>(10);
			m_UserDefinedEventTriggerType = GetOptionalValue(11, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Field order here fixes the archive layout after the base class's fields; reordering
			// these calls changes that layout.
			ar.Serialize(ref m_PredefinedType);
			ar.Serialize(ref m_EventTriggerType);
			ar.Serialize(ref m_UserDefinedEventTriggerType);
		}
	}
}

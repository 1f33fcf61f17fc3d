/*
 * Holds an event's optional predefined type, trigger type and user-defined trigger text, read from
 * attribute indexes 7 to 9 and archived in that order after the base fields. The occurrence time
 * is not stored in a field; it is looked up among the child nodes on each access.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcEvent4)]
	public class @IfcEvent : @IfcProcess
	{
		public new const string TypeName = "IFCEVENT";

		string m_UserDefinedEventTriggerType;
		/// <summary>
		/// Enums are kept as nullable sbyte so an absent attribute stays null through the cast in
		/// each property.
		/// </summary>
		sbyte? m_PredefinedType;
		sbyte? m_EventTriggerType;

		[ApexResource(340)]	// attrIfcEvent__PredefinedType
		public IfcEventTypeEnum? PredefinedType { get { return (IfcEventTypeEnum?)m_PredefinedType; } }

		[ApexResource(341)]	// attrIfcEvent__EventTriggerType
		public IfcEventTriggerTypeEnum? EventTriggerType { get { return (IfcEventTriggerTypeEnum?)m_EventTriggerType; } }

		[ApexResource(342)]	// attrIfcEvent__UserDefinedEventTriggerType
		public string UserDefinedEventTriggerType { get { return m_UserDefinedEventTriggerType; } }

		[ApexResource(343)]	// attrIfcEvent__EventOccurenceTime
		public IfcEventTime EventOccurenceTime
		{
			get {
				return GetOptionalChild<IfcEventTime>();
			}
		}

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetOptionalEnum<IfcEventTypeEnum>(7);
			m_EventTriggerType = GetOptionalEnum<IfcEventTriggerTypeEnum>(8);
			m_UserDefinedEventTriggerType = GetOptionalValue(9, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
			ar.Serialize(ref m_EventTriggerType);
			ar.Serialize(ref m_UserDefinedEventTriggerType);
		}
	}
}

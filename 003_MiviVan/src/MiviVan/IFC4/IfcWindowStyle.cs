/*
 * Window-style type product holding a construction type and an operation type, read as required
 * enums from indexes 8 and 9, and two flags from indexes 10 and 11 that fall back to false. The
 * enums are kept as sbyte fields and exposed read-only through casts in the properties.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcWindowStyle4)]
	public class @IfcWindowStyle : @IfcTypeProduct
	{
		public new const string TypeName = "IFCWINDOWSTYLE";

		bool m_ParameterTakesPrecedence;
		bool m_Sizeable;
		sbyte m_ConstructionType;
		sbyte m_OperationType;

		[ApexResource(340)]	// attrIfcWindowStyle__ConstructionType
		public IfcWindowStyleConstructionEnum ConstructionType { get { return (IfcWindowStyleConstructionEnum)m_ConstructionType; } }

		[ApexResource(341)]	// attrIfcWindowStyle__OperationType
		public IfcWindowStyleOperationEnum OperationType { get { return (IfcWindowStyleOperationEnum)m_OperationType; } }

		[ApexResource(342)]	// attrIfcWindowStyle__ParameterTakesPrecedence
		public bool ParameterTakesPrecedence { get { return m_ParameterTakesPrecedence; } }

		[ApexResource(343)]	// attrIfcWindowStyle__Sizeable
		public bool Sizeable { get { return m_Sizeable; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_ConstructionType = GetEnum<IfcWindowStyleConstructionEnum>(8);
			m_OperationType = GetEnum<IfcWindowStyleOperationEnum>(9);
			m_ParameterTakesPrecedence = GetValue(10, false);
			m_Sizeable = GetValue(11, false);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Archive order follows the read order, both enums then both flags; reordering changes
			// the layout after the base fields.
			ar.Serialize(ref m_ConstructionType);
			ar.Serialize(ref m_OperationType);
			ar.Serialize(ref m_ParameterTakesPrecedence);
			ar.Serialize(ref m_Sizeable);
		}
	}
}

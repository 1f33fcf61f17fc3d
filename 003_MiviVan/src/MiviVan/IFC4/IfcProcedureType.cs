/*
 * Type-level counterpart of a procedure: the predefined type at index 9 is read as a required
 * enum, so it is a plain sbyte that cannot be null, and it is archived after the base fields.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcProcedureType4)]
	public class @IfcProcedureType : @IfcTypeProcess
	{
		public new const string TypeName = "IFCPROCEDURETYPE";

		sbyte m_PredefinedType;

		[ApexResource(340)]	// attrIfcProcedureType__PredefinedType
		public IfcProcedureTypeEnum PredefinedType { get { return (IfcProcedureTypeEnum)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetEnum<IfcProcedureTypeEnum>(9);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

/*
 * Process subtype that adds one optional predefined type from attribute index 7, kept as a
 * nullable sbyte so null means absent, and compresses sub nodes only after it has been read.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcProcedure4)]
	public class @IfcProcedure : @IfcProcess
	{
		public new const string TypeName = "IFCPROCEDURE";

		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcProcedure__PredefinedType
		public IfcProcedureTypeEnum? PredefinedType { get { return (IfcProcedureTypeEnum?)m_PredefinedType; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetOptionalEnum<IfcProcedureTypeEnum>(7);

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
		}
	}
}

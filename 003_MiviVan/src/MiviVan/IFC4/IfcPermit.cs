/*
 * Permit control with an optional predefined type and optional status and long-description
 * strings, read from attribute indexes 6, 7 and 8; missing strings become empty.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcPermit4)]
	public class @IfcPermit : @IfcControl
	{
		public new const string TypeName = "IFCPERMIT";

		string m_Status;
		string m_LongDescription;
		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcPermit__PredefinedType
		public IfcPermitTypeEnum? PredefinedType { get { return (IfcPermitTypeEnum?)m_PredefinedType; } }

		[ApexResource(341)]	// attrIfcPermit__Status
		public string Status { get { return m_Status; } }

		[ApexResource(342)]	// attrIfcPermit__LongDescription
		public string LongDescription { get { return m_LongDescription; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_PredefinedType = GetOptionalEnum<IfcPermitTypeEnum>(6);
			m_Status = GetOptionalValue(7, "");
			m_LongDescription = GetOptionalValue(8, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			// Archive order matches the read order, type then status then description; changing it
			// changes the layout after the base fields.
			ar.Serialize(ref m_PredefinedType);
			ar.Serialize(ref m_Status);
			ar.Serialize(ref m_LongDescription);
		}
	}
}

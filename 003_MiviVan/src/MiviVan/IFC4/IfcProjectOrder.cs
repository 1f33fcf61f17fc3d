/*
 * Project-order control with the same layout as a permit: an optional predefined type at index 6
 * and optional status and long description at indexes 7 and 8, each string defaulting to empty.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcProjectOrder4)]
	public class @IfcProjectOrder : @IfcControl
	{
		public new const string TypeName = "IFCPROJECTORDER";

		string m_Status;
		string m_LongDescription;
		sbyte? m_PredefinedType;

		[ApexResource(340)]	// attrIfcProjectOrder__PredefinedType
		public IfcProjectOrderTypeEnum? PredefinedType { get { return (IfcProjectOrderTypeEnum?)m_PredefinedType; } }

		[ApexResource(341)]	// attrIfcProjectOrder__Status
		public string Status { get { return m_Status; } }

		[ApexResource(342)]	// attrIfcProjectOrder__LongDescription
		public string LongDescription { get { return m_LongDescription; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			// Read after the base attributes, which were taken with compression off, so
			// CompressSubNodes below runs only once all levels are read.
			m_PredefinedType = GetOptionalEnum<IfcProjectOrderTypeEnum>(6);
			m_Status = GetOptionalValue(7, "");
			m_LongDescription = GetOptionalValue(8, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_PredefinedType);
			ar.Serialize(ref m_Status);
			ar.Serialize(ref m_LongDescription);
		}
	}
}

/*
 * Proxy product carrying a required object-type enum from attribute index 7, stored as a plain
 * sbyte, and an optional tag from index 8 that defaults to empty; both are archived in read order
 * after the base fields.
 */
namespace MiviVan.IFC4
{
	using Apex;

	[ApexResource(ClassID.IfcProxy4)]
	public class @IfcProxy : @IfcProduct
	{
		public new const string TypeName = "IFCPROXY";

		string m_Tag;
		sbyte m_ProxyType;

		[ApexResource(340)]	// attrIfcProxy__ProxyType
		public IfcObjectTypeEnum ProxyType { get { return (IfcObjectTypeEnum)m_ProxyType; } }

		[ApexResource(341)]	// attrIfcProxy__Tag
		public string Tag { get { return m_Tag; } }

		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_ProxyType = GetEnum<IfcObjectTypeEnum>(7);
			m_Tag = GetOptionalValue(8, "");

			if (compress) CompressSubNodes();
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_ProxyType);
			ar.Serialize(ref m_Tag);
		}
	}
}

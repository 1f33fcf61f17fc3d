/*
 * Abstract type-product base that reads an optional element-type string from attribute index 8,
 * defaulting to empty, and archives it after the base fields; it does not call CompressSubNodes
 * itself.
 */
namespace MiviVan.IFC4
{
	using Apex;

	public abstract class @IfcElementType : @IfcTypeProduct
	{
		string m_ElementType;

		[ApexResource(340)]	// attrIfcElementType__ElementType
		public string ElementType { get { return m_ElementType; } }

		public override void AssignAttributes(@IfcNode parent, AssignContext context, bool compress)
		{
			base.AssignAttributes(parent, context, false);
			m_ElementType = GetOptionalValue(8, "");
		}

		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref m_ElementType);
		}
	}
}

/*
 * Holds an IFC4 property set template. An optional template type from slot 4 and the applicable
 * entity string from slot 5 are stored and serialized after the base data. The property templates
 * themselves stay child nodes, read on each access.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcPropertySetTemplate4)]
	public class IfcPropertySetTemplate : IfcPropertyTemplateDefinition {
		public new const string	TypeName = "IFCPROPERTYSETTEMPLATE";
		private System.Nullable<sbyte> templateType;
		private string applicableEntity;
		[Apex.ApexResource(320)]
		public System.Nullable<IfcPropertySetTemplateTypeEnum> TemplateType	{	get { return templateType == null ? (IfcPropertySetTemplateTypeEnum?)null : (IfcPropertySetTemplateTypeEnum)templateType; }		}
		[Apex.ApexResource(321)]
		public string ApplicableEntity	{	get { return applicableEntity; }		}
		[Apex.ApexResource(322)]
		public IfcPropertyTemplate[] HasPropertyTemplates	{	get { return IfcNode.GetChilds<IfcPropertyTemplate>((IfcNode)this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			templateType	= IfcNode.GetOptionalEnum<IfcPropertySetTemplateTypeEnum>(this, 4);
			applicableEntity	= IfcNode.GetOptionalValue((IfcNode)this, 5, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref templateType);
			ar.Serialize(ref applicableEntity);
		}
	}
}

/*
 * Links an IFC4 external reference to the resource objects it applies to, keeping both as child
 * nodes. AssignAttributes resolves the related objects select from slot 3, and Serialize adds
 * nothing beyond the base data.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcExternalReferenceRelationship4)]
	public class IfcExternalReferenceRelationship : IfcResourceLevelRelationship {
		public new const string	TypeName = "IFCEXTERNALREFERENCERELATIONSHIP";
		[Apex.ApexResource(320)]
		public IfcExternalReference RelatingReference	{	get { return IfcNode.GetChild<IfcExternalReference>((IfcNode)this); }		}
		[Apex.ApexResource(321)]
		public IfcResourceObjectSelect[] RelatedResourceObjects	{	get { return IfcNode.GetChilds<IfcResourceObjectSelect>((IfcNode)this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			IfcSelect.AssignAttributes<IfcResourceObjectSelect>(this, 3, context, compress);
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
		}
	}
}

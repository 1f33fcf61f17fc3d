/*
 * Exposes an IFC4 approval relationship entirely through child nodes. The first IfcApproval child
 * is the relating approval and every later one is a related approval. The class has no fields of
 * its own to read or serialize.
 */
using System.Linq;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcApprovalRelationship4)]
	public class IfcApprovalRelationship : IfcResourceLevelRelationship {
		public new const string	TypeName = "IFCAPPROVALRELATIONSHIP";
		[Apex.ApexResource(320)]
		public IfcApproval RelatingApproval	{	get { return IfcNode.GetChild<IfcApproval>((IfcNode)this, 0); }		}
		[Apex.ApexResource(321)]
		public IfcApproval[] RelatedApprovals	{	get { return IfcNode.GetChilds<IfcApproval>((IfcNode)this).Skip(1).ToArray(); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
		}
	}
}

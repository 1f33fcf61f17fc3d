/*
 * Models an IFC4 document information relationship. The first IfcDocumentInformation child is the
 * relating document and the remaining ones are related documents. The relationship type string is
 * the only stored field: it is read from slot 4 and serialized after the base data.
 */
using System.Linq;
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcDocumentInformationRelationship4)]
	public class IfcDocumentInformationRelationship : IfcResourceLevelRelationship {
		public new const string	TypeName = "IFCDOCUMENTINFORMATIONRELATIONSHIP";
		private string relationshipType;
		[Apex.ApexResource(320)]
		public IfcDocumentInformation RelatingDocument	{	get { return IfcNode.GetChild<IfcDocumentInformation>((IfcNode)this, 0); }		}
		[Apex.ApexResource(321)]
		public IfcDocumentInformation[] RelatedDocuments	{	get { return IfcNode.GetChilds<IfcDocumentInformation>((IfcNode)this).Skip(1).ToArray(); }		}
		[Apex.ApexResource(322)]
		public string RelationshipType	{	get { return relationshipType; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			relationshipType	= IfcNode.GetOptionalValue((IfcNode)this, 4, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref relationshipType);
		}
	}
}

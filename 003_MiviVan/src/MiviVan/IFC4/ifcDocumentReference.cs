/*
 * Holds an IFC4 document reference. The description string is read from slot 3 and serialized
 * after the base data, while the referenced document information is looked up among the child
 * nodes on each read.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcDocumentReference4)]
	public class IfcDocumentReference : IfcExternalReference {
		public new const string	TypeName = "IFCDOCUMENTREFERENCE";
		private string description;
		[Apex.ApexResource(320)]
		public string Description	{	get { return description; }		}
		[Apex.ApexResource(321)]
		public IfcDocumentInformation ReferencedDocument	{	get { return IfcNode.GetOptionalChild<IfcDocumentInformation>(this); }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// Only slot 3 is stored, with "" passed as the default for an absent value.
			description	= IfcNode.GetOptionalValue((IfcNode)this, 3, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref description);
		}
	}
}

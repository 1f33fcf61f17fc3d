/*
 * Holds an IFC4 classification reference. AssignAttributes resolves the referenced source select
 * from slot 3 and reads the description and sort strings from slots 4 and 5. Serialize stores the
 * two strings after the base data, and the Bucket override files these nodes under Classification.
 */
using System.Xml.Serialization;
using System.ServiceModel;
using System.Windows;
using Apex;
namespace MiviVan.IFC4 {
	[Apex.ApexResource(Apex.ClassID.IfcClassificationReference4)]
	public class IfcClassificationReference : IfcExternalReference {
		public new const string	TypeName = "IFCCLASSIFICATIONREFERENCE";
		private string description;
		private string sort;
		internal override Bucket Bucket {
			get { return MiviVan.Bucket.Classification; }
		}
		[Apex.ApexResource(320)]
		public IfcClassificationReferenceSelect ReferencedSource	{	get { return IfcNode.GetOptionalChild<IfcClassificationReferenceSelect>(this); }		}
		[Apex.ApexResource(321)]
		public string Description	{	get { return description; } set { description = value; }		}
		[Apex.ApexResource(322)]
		public string Sort	{	get { return sort; } set { sort = value; }		}
		public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress) {
			base.AssignAttributes(parent, context, false);
			// The compress flag goes to the select assignment as well as to the compression step
			// below.
			IfcSelect.AssignAttributes<IfcClassificationReferenceSelect>(this, 3, context, compress);
			// "" is passed as the default for an absent slot.
			description	= IfcNode.GetOptionalValue((IfcNode)this, 4, "");
			sort	= IfcNode.GetOptionalValue((IfcNode)this, 5, "");
			if(compress) {
				IfcNode.CompressSubNodes((IfcNode)this);
			}
		}
		public override void Serialize(Archive ar) {
			base.Serialize(ar);
			ar.Serialize(ref description);
			ar.Serialize(ref sort);
		}
	}
}

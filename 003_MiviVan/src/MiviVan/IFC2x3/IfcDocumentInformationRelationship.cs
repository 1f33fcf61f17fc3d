/*
 * Links one document-information node to others: the first IfcDocumentInformation child is the
 * relating document, every later one is a related document, and the relationship type is an
 * optional value at attribute index 2. The children are queried on each property access rather
 * than stored, so only the type string is archived.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
	[ApexResource(ClassID.IfcDocumentInformationRelationship)]		
	public class IfcDocumentInformationRelationship : IfcEntity
	{
		public const string TypeName = "IFCDOCUMENTINFORMATIONRELATIONSHIP";
		
		private string relationshipType;

		[ApexResource(310)]
		public IfcDocumentInformation RelatingDocument
		{
			get
			{
				// First() throws when there is no IfcDocumentInformation child; with children [A,
				// B, C] this returns A.
				return IfcNode.GetChilds<IfcDocumentInformation>(this).First();
			}
		}

		[ApexResource(311)]
		public IfcDocumentInformation[] RelatedDocuments
		{
			get
			{
				// Skips the relating document, so for children [A, B, C] this gives [B, C], and
				// for a single child an empty array.
				return IfcNode.GetChilds<IfcDocumentInformation>(this).Skip(1).ToArray();
			}
		}

		[ApexResource(312)]
		public string RelationshipType
		{
			get
			{
				return relationshipType;
			}
		}

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
			// Compression waits until the optional value at index 2 has been read.
			this.relationshipType = IfcNode.GetOptionalValue(this, 2, "");
            if (compress)
            {				
				CompressSubNodes(this);
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
			// Only this string is archived; the document links come from the child nodes.
			ar.Serialize(ref this.relationshipType );
        }
    }
}

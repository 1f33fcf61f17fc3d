/*
 * Links a document to objects. The document reference at attribute position 5 becomes a child node
 * that RelatingDocument returns, and Serialize adds no fields of its own.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesDocument4)]
    public class IfcRelAssociatesDocument : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESDOCUMENT";

        [ApexResource(330)]
        public IfcDocumentSelect RelatingDocument { get { return GetChild<IfcDocumentSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Converts the position-5 reference into a child of type IfcDocumentSelect.
            AssignAttributes<IfcDocumentSelect>(5, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

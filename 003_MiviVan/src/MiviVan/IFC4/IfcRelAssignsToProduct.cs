/*
 * Assigns objects to a product. The relating product comes from attribute position 6 and is stored
 * as a child node; no extra fields are archived.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssignsToProduct4)]
    public class IfcRelAssignsToProduct : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOPRODUCT";

        [ApexResource(330)]
        public IfcProductSelect RelatingProduct { get { return GetChild<IfcProductSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // The product reference at position 6 becomes a child, which the RelatingProduct
            // getter later retrieves.
            AssignAttributes<IfcProductSelect>(6, context, compress);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

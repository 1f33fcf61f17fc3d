/*
 * Assigns objects to a resource. The relating resource comes from attribute position 6 and is kept
 * as a child node, so Serialize only writes the base fields.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssignsToResource4)]
    public class IfcRelAssignsToResource : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTORESOURCE";

        [ApexResource(330)]
        public IfcResourceSelect RelatingResource { get { return GetChild<IfcResourceSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Reads position 6 into a child node, which RelatingResource returns through GetChild.
            AssignAttributes<IfcResourceSelect>(6, context, compress);

            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

/*
 * Links a classification to objects. The classification reference at attribute position 5 becomes
 * a child node, which RelatingClassification returns. Nothing beyond the base fields is archived.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesClassification4)]
    public class IfcRelAssociatesClassification : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESCLASSIFICATION";

        [ApexResource(330)]
        public IfcClassificationSelect RelatingClassification { get { return GetChild<IfcClassificationSelect>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 5 follows the base class's attributes. The compress flag is passed on so
            // the new child can be compressed as well.
            AssignAttributes<IfcClassificationSelect>(5, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

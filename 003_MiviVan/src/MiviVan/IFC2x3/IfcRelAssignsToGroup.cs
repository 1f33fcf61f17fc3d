/*
 * Exposes an assignment relation's group as its IfcGroup child, and adds no attributes or archived
 * fields of its own. Assignment only defers compression until the base has read everything.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcRelAssignsToGroup)]
    public class IfcRelAssignsToGroup : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOGROUP";

        [ApexResource(320)]
        public IfcGroup RelatingGroup
        {
            get { return GetChild<IfcGroup>(); }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
            {
                CompressSubNodes();
            }
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

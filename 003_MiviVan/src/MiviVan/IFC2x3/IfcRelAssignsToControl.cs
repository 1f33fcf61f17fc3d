/*
 * Gives an assignment relation its relating control, found among the node's IfcControl children.
 * Otherwise it adds nothing to reading or archiving beyond the base.
 */
using Apex;
using System.Linq;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcRelAssignsToControl)]
    public class IfcRelAssignsToControl : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOCONTROL";

        [ApexResource(320)]
        public IfcControl RelatingControl
        {
            // Takes the last IfcControl child, and Last throws if there is none.
            get { return GetChilds<IfcControl>().Last(); }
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

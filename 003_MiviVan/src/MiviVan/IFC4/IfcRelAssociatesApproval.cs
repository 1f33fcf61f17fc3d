/*
 * Links an approval to objects. RelatingApproval looks up an IfcApproval child, and neither method
 * adds work beyond the base class and optional compression.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelAssociatesApproval4)]
    public class IfcRelAssociatesApproval : IfcRelAssociates
    {
        public new const string TypeName = "IFCRELASSOCIATESAPPROVAL";

        [ApexResource(330)]
        public IfcApproval RelatingApproval { get { return GetChild<IfcApproval>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

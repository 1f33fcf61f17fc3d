/*
 * Exposes the actor and optional acting role of an assignment relation as child nodes, and adds no
 * attribute reads or archived fields beyond the base. Its override only defers sub-node
 * compression until the base has finished.
 */
using Apex;

namespace MiviVan.IFC2x3
{
    [ApexResource(ClassID.IfcRelAssignsToActor)]
    public class IfcRelAssignsToActor : IfcRelAssigns
    {
        public new const string TypeName = "IFCRELASSIGNSTOACTOR";

        [ApexResource(320)]
        public IfcActor RelatingActor
        {
            get { return GetChild<IfcActor>(); }
        }

        [ApexResource(321)]
        public IfcActorRole ActingRole
        {
            get { return GetOptionalChild<IfcActorRole>(); }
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

/*
 * Connects a structural activity to an element. The element reference at attribute position 4
 * becomes a child node. Both getters look up children by type: one finds the assignment select,
 * the other the structural activity.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRelConnectsStructuralActivity4)]
    public class IfcRelConnectsStructuralActivity : IfcRelConnects
    {
        public new const string TypeName = "IFCRELCONNECTSSTRUCTURALACTIVITY";

        [ApexResource(320)]
        public IfcStructuralActivityAssignmentSelect RelatingElement { get { return GetChild<IfcStructuralActivityAssignmentSelect>(); } }

        [ApexResource(321)]
        public IfcStructuralActivity RelatedStructuralActivity { get { return GetChild<IfcStructuralActivity>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 4 follows the base class's attributes and holds the relating element
            // reference.
            AssignAttributes<IfcStructuralActivityAssignmentSelect>(4, context, compress);


            if (compress) CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

/*
 * Abstract base for structural connections. Its only addition is an optional boundary condition,
 * looked up among the child nodes; both overrides just call the base class.
 */
using Apex;

namespace MiviVan.IFC4
{
    public abstract class IfcStructuralConnection : IfcStructuralItem, IStructuralAnalysisDomain
    {
        [ApexResource(340)]
        public IfcBoundaryCondition AppliedCondition { get { return GetOptionalChild<IfcBoundaryCondition>(); } }


        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

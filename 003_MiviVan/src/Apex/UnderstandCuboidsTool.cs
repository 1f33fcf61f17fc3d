/*
 * Constructing the tool runs the stub's cuboid experiment for the given context and stores both
 * vectors it returns. Init always accepts the pick, and each mouse event asks the plan view to
 * repaint before the base tool handles it.
 */
using MiviVan;

namespace Apex
{
    /// <summary>
    /// Mouse over to see usefulness of (in)visibility of cuboids.
    /// </summary>

    internal class UnderstandCuboidsTool : Tool
    {        
        WideVector3 norm, normNonCancelling;
        IfcStub stub;

        public UnderstandCuboidsTool(IDC dc, IfcStub stub)
        {
            this.stub = stub;
            stub.UnderstandCuboidsExperiment(dc, out norm, out normNonCancelling);
        }

        public override bool Init(PickInfo pick)
        {
            return true;
        }

        internal override void OnMouse(PickInfo pick)
        {
            PlanView.RequestRepaint();
            base.OnMouse(pick);
        }
    }
}

/*
 * Drags a set of loaded models as one group. The constructor records each model's model-to-world
 * transform at the start of the drag. Each transform the base drag produces is composed onto those
 * starting transforms, never onto the current placement, so later drag steps replace earlier ones
 * instead of adding to them. Init clears the plan view's stored plane resources for these models
 * and repaints. OnUp commits each model's simulated placement, flags the bounding sphere as
 * changed and unhooks from the previous camera's back-out event.
 */
using MiviVan;
using static Apex.Plan;
using System.Collections.Generic;

namespace Apex
{
    internal class AlignModelCamera : IAlignCamera
    {
        /// <summary>
        /// Keys are the dragged models; each value is that model's placement when the drag began,
        /// and every TransformAll call starts from these values.
        /// </summary>
        Dictionary<IfcQuickLoad, WideMatrix43> quickLoadToStartM2W;
        
        public AlignModelCamera(AlignCameraDOF dof, IEnumerable<IfcQuickLoad> models)
            : base(dof)
        {
            quickLoadToStartM2W = new Dictionary<IfcQuickLoad, WideMatrix43>();
            foreach (var quickLoad in models)
                quickLoadToStartM2W[quickLoad] = quickLoad.SimulatedModelToWorld;
        }
        public override bool Init(PickInfo pick)
        {
            bool bOK = base.Init(pick);
            
            View planView = pick.PortalSafe.PlanView;
            pick.PortalSafe.planeStorage.DeleteResourcesOnly(planView, quickLoadToStartM2W.Keys);
            planView.RequestRepaint();
            return bOK;
        }
        /// <summary>
        /// Places every model where it started, moved by the transform.
        /// </summary>
        protected override void TransformAll(in WideMatrix43 transform)
        {
            foreach (var item in quickLoadToStartM2W)
                item.Key.SimulatedModelToWorld = item.Value.Then(transform);
            PlanView.RequestRepaint();
        }

        protected override bool IrrelevantStub(IfcStub stub)
        {
            // A stub counts as irrelevant unless its products root is one of the dragged models.
            return !(stub.ProductsRoot is IfcQuickLoad quickLoad) || !quickLoadToStartM2W.ContainsKey(quickLoad);
        }
        protected override IEnumerable<IfcStub> RelevantStubs()
        {
            // Yields each stub found among the nodes that AllNodes returns for Meshness.Yes, taken
            // from each dragged model in turn.
            foreach (IfcQuickLoad quickLoad in quickLoadToStartM2W.Keys)
                foreach (var node in quickLoad.AllNodes(Meshness.Yes))
                    if (node is IfcStub stub)
                        yield return stub;
        }
        public override bool OnUp()
        {
            // ApplySimulation commits the placement that TransformAll has been setting during the
            // drag.
            foreach (var item in quickLoadToStartM2W)
                item.Key.ApplySimulation();
            PreventOrthoClipping();
            PlanView.OnSelectionPlacementChanged();
            // Undoes the subscription made in the base Init, so the old camera no longer calls
            // back into this finished drag.
            if (camOld is GeneralCamera genCamOld)
                genCamOld.BackedOut -= GeneralCamera_BackedOut;
            return base.OnUp();
        }
    }
}

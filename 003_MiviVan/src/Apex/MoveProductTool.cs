/*
 * Moves a group of IFC product stubs rigidly under an alignment-camera gesture. The constructor
 * records each stub's starting object-to-world transform, plus a base point on its convex hull
 * when snapping. TransformAll re-places every stub from that start by the gesture's current
 * transform. OnUp commits the positions, prevents ortho clipping, tells the plan view the
 * placement changed and unhooks from the old general camera's BackedOut event.
 */
using MiviVan;
using static Apex.Plan;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Apex
{
    partial class MoveProductTool : IAlignCamera
    {
        private struct StubInfo
        {
            public Vector3 baseObjectSpace;
            public WideMatrix43 startO2W;
        }

        /// <summary>
        /// Its keys are exactly the stubs being moved, which RelevantStubs and IrrelevantStub both
        /// rely on.
        /// </summary>
        Dictionary<IfcStub, StubInfo> productLookup;
        bool snap;
        DDC ddc;
        List<IfcStub> rootProducts;

        /// <summary>
        /// Reads ddc.dc, so it must run after ddc is set in the constructor. The plane it finds is
        /// discarded.
        /// </summary>
        Vector3 GetStubBase(IfcStub stub)
        {
            #region Extract plane under cursor

            Plane plane;

            return stub.RayIntersectImplicitConvexHullHeightSort(ddc.dc, out plane);
            #endregion
        }

        public override void OnRender(RenderContext context)
        {
            var ddc = context.DDC;

            base.OnRender(context);
        }

        public MoveProductTool(AlignCameraDOF dof, IEnumerable<IfcStub> stubs, Plan.View planView, bool snap = false) : base(dof)
        {
            ddc = planView.DDC;
            this.snap = snap;

            productLookup = new Dictionary<IfcStub, StubInfo>();

            foreach (var stub in stubs)
            {
                var info = new StubInfo
                {
                    startO2W = stub.ObjectToWorldTransform.Wide
                };

                if (snap)
                {
                    // The base point is only computed when snapping; otherwise it stays at the
                    // zero vector.
                    info.baseObjectSpace = GetStubBase(stub);
                }

                productLookup[stub] = info;
            }
        }

        /// <summary>
        /// Places every moved product where it started, moved by the transform.
        /// </summary>
        protected override void TransformAll(in WideMatrix43 transform)
        {
            // Always composed from the start transform, never the current one, so successive calls
            // do not accumulate. A translate of 2 followed by a translate of 3 leaves the products
            // 3 from where they started.
            foreach (var item in productLookup)
                item.Key.ObjectToWorldTransform = item.Value.startO2W.Then(transform).Narrow;
            PlanView.RequestRepaint();
        }

        protected override bool IrrelevantStub(IfcStub stub)
        {
            return !productLookup.ContainsKey(stub);
        }

        protected override IEnumerable<IfcStub> RelevantStubs()
        {

            foreach (var stub in productLookup.Keys)
            {
                yield return stub;
            }
        }

        List<IfcStub> RootProducts
        {
            get
            {
                // Worked out on first use from the lookup's keys and cached for later calls.
                rootProducts = rootProducts ?? productLookup.Keys.SummaryProducts().ToList();
                return rootProducts;
            }
        }

        protected override WideMatrix43? OriginalTip()
        {
            // With several root products no single tip applies, so the result is null. With
            // exactly one, the tip is built from that product's starting Z direction.
            if (RootProducts.Count > 1)
            {
                return null;
            }
            else
            {
                var productLookup = this.productLookup[RootProducts[0]];
                var direction = productLookup.startO2W.ZDirection.Normalized;
                return direction.GetExampleTransformMatrixGood();
            }
        }

        public override bool OnUp()
        {
            foreach (var productLookup in productLookup)
            {
                // Each stub's placement is made permanent before the plan view is told the
                // placement changed.
                productLookup.Key.DeriveO2MFromCurrentPosition();
            }

            PreventOrthoClipping();

            PlanView.OnSelectionPlacementChanged(); 

            var generalCamera = camOld as GeneralCamera;
            if (generalCamera != null)
            {
                generalCamera.BackedOut -= GeneralCamera_BackedOut;
            }

            return base.OnUp();
        }
    }
}

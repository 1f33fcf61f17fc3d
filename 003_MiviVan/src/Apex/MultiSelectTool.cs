/*
 * Handles a mouse gesture on the multi-select button, whose name comes from the camera bindings or
 * defaults to "l". A release whose chord summary is that name doubled toggles selection of the
 * clicked product and everything in its selection lump. If the button instead moves past the drag
 * distance, it starts a system drag of the selected products' GlobalIds grouped by model. It then
 * sends the view a synthetic button-up with suppressSelectChange set, so that release does not
 * also toggle the selection. Dragging is true only while the drag runs.
 */
namespace Apex
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using static Apex.DirectX;
    using MiviVan;

    internal class MultiSelectTool : Tool
    {
        private PickInfo pick;
        private bool draggedYet;
        /// <summary>
        /// Shared across instances, so each tool gets an increasing seq that is used only in log
        /// lines.
        /// </summary>
        private static int seqCounter;
        private int seq;
        private string button;
        private bool suppressSelectChange;

        public static bool Dragging;

        public override void OnRender (RenderContext context)
        {
            DisplayList displayList = context.DDC.HUDDisplayList;
        }

        internal override void OnMouse (PickInfo pick)
        {
            this.pick = pick;
        }

        public override void OnMove (PickInfo pickInfo)
        {
            // The drag starts at most once per tool: draggedYet blocks re-entry, and the chord
            // must still be the bound button alone.
            if (Chord.Summary == button && !draggedYet)
            {
                if (Chord.DragDistanceReached())
                {
                    draggedYet = true;
                    PerformDrag();
                }
                else
                {
                    dc.ConsoleWriteLine ("not dragging " + Chord.Distance.ToString());
                }
            }
            else
            {
                dc.ConsoleWriteLine ("still in MST " + seq + ", chord is " + Chord.Summary);
            }
        }

        public override bool OnUp()
        {
            Plan.View planView = this.PlanView;
            if (planView.SelectionChangesAllowed && Chord.Summary == button + button)
            {
                IfcStub stub = this.pick.Node as IfcStub;
                if (stub != null && ! suppressSelectChange)
                {
                    // The new state is the inverse of the clicked stub's, read before moving up to
                    // its selection ancestor.
                    bool isSelecting = !stub.IsSelected;
                    stub = stub.SelectionAncestor;
                    // If the plan or its quick loads are missing, allStubs is null and nothing is
                    // selected or announced.
                    var allStubs = this.pick.Node.Plan?.CombinedQuickLoads?
                        .GuidToProducts (stub.GlobalId, Meshness.DontCare)
                        .SelectMany (node => node.GetSelectionLump());
                    if (allStubs != null)
                    {
                        AppRootForm.SetSelectionOfProducts (allStubs, isSelecting);
                        planView.InvokeOrNot (() => planView.AnnounceSelectionChange(null));
                    }
                }
            }
            return true;
        }

        public override bool Init(PickInfo pick)
        {
            this.pick = pick;
            this.seq = ++seqCounter;
            var msb = this.PlanView.CameraBindings.multiSelect;
            // An unbound multi-select falls back to "l".
            this.button = msb.Bound ? msb.MouseButton : "l";
            return true;
        }

        private void PerformDrag()
        {
            Plan.View planView = this.PlanView;
            string dragText = this.GetDragText(planView);
            // With no selected visible IfcStub there is no drag and no faked release.
            if (String.IsNullOrWhiteSpace (dragText))
            {
                return;
            }
            DragText (dragText, planView);

            General.ConsoleWriteLine("faking button up");
            // Sends the bound button's up message to the view with a far-off point so the tool sees its button released;
            // suppressSelectChange keeps that release from toggling the selection.
            Point screenLower = new Point (0x8000, 0x8000);
            this.suppressSelectChange = true;
            IntPtr lParamy = Plan.View.PointToMouseMessageLParam (screenLower);
            // Picks the button-up message by button name: "r", "m", and "1" or "2" each get their
            // own, and any other name gets the last one.
            int upMessage = button == "r" ? 0x205 : button == "m" ? 0x208 : button == "1" || button == "2" ? 0x20C : 0x202;
            // An X button's up message names the button in the high word of wParam.
            IntPtr wParam = button == "1" ? (IntPtr)0x10000 : button == "2" ? (IntPtr)0x20000 : IntPtr.Zero;
            Win32.SendMessage (planView.Handle, upMessage, wParam, lParamy);
            General.ConsoleWriteLine("end faking button up");
        }

        public static void DragText (string dragText, Plan.View planView)
        {
            // Dragging is true only for the length of DoDragDrop, which blocks until the drop
            // finishes.
            Dragging = true;
            DataObject dataObject = new DataObject (DataFormats.UnicodeText, dragText);
            DragDropEffects result = planView.RootForm.DoDragDrop (
                dataObject, DragDropEffects.Copy | DragDropEffects.Link);
            Dragging = false;
            General.ConsoleWriteLine ("Drag done, result " + result.ToString());
        }

        private string GetDragText (Plan.View planView)
        {
            var selectionAncestors = IfcStub.GetDedupedSelectionAncestors (planView.GetSelectedVisibleNodes()
                .OfType <IfcStub>());
            if (!selectionAncestors.Any())
            {
                return null;
            }
            General.ConsoleWriteLine ("Starting drag");
            
            var p_giidss = new Dictionary <IIfcProductRoot, List<IIfcGlobalID>>();
            Plan plan = planView.Plan;
            IIfcProductRoot[] rendersys = plan.CurrentClusterRenderRoots;
            // Seeding an empty list for each render root keeps the output in render-root order.
            // Every selection ancestor must be located under one of these roots, or the dictionary
            // lookup throws.
            foreach (var sys in rendersys)
            {
                p_giidss [sys] = new List<IIfcGlobalID>();
            }
            foreach (IIfcGlobalID giid in selectionAncestors)
            {
                var sys = plan.CombinedQuickLoads.Locate (giid.GlobalId, Meshness.Yes);
                p_giidss [sys].Add (giid);
            }
            var plainGlobalIDsBySys = new List<string>();
            bool subsequentGroup = false;
            foreach (var sys in rendersys)
            {
                if (p_giidss [sys].Count == 0)
                {
                    continue;
                }
                var plainGlobalIDs = p_giidss [sys].Select (iigid => iigid.GlobalId.ToString());
                // A blank line separates each model's group from the previous one. Roots R1 with
                // g1 and g2, R2 with none, and R3 with g3 give "R1", "g1", "g2", "", "R3", "g3"
                // joined by CRLF.
                if (subsequentGroup)
                {
                    plainGlobalIDsBySys.Add ("");
                }
                plainGlobalIDsBySys.Add (sys.CloudModelStringID);
                plainGlobalIDsBySys.AddRange (plainGlobalIDs);
                subsequentGroup = true;
            }
            return String.Join ("\r\n", plainGlobalIDsBySys);
        }
    }
}

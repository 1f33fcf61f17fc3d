/*
 * Debug tool that draws the sortable cuts held in the static Cuts list, placed in the frame of the
 * static Cuttee stub's object-to-world matrix. Both fields are static, so they must be set before
 * the tool starts. Init refuses to start while Cuts is null. Each mouse event requests a plan
 * repaint so the drawing is refreshed, and OnRender sends every cut's DebugDraw to the tool's 3D
 * display list.
 */
using System.Collections.Generic;

namespace Apex.BIM
{
    using MiviVan;

    public class CutByObjectDebugTool : Tool
    {
        internal static List<ProductSplitDefinitionByObject.SortableCut> Cuts;
        internal static IfcStub Cuttee;

        public CutByObjectDebugTool()
        {

        }

        public override bool Init(PickInfo pick)
        {
            return Cuts != null;
        }

        internal override void OnMouse(PickInfo pick)
        {
            PlanView.RequestRepaint();
            base.OnMouse(pick);
        }

        public override void OnRender(RenderContext context)
        {
            var ddc = context.DDC;
            var displayList = ddc.Tool3DDisplayList;
            if (displayList == null)
                return;

            dc.PushTransform(0);
            dc.LineWidth = 3f;
            dc.SetDashStyle(0.0f, 1, 0f, 0f);
            /* centreline is fine */
            dc.Transform = (Matrix)Cuttee.Obj2World;
            foreach (var cut in Cuts)
            {
                cut.DebugDraw(ddc, displayList);
            }
            dc.PopTransform(0);
        }
    }
}

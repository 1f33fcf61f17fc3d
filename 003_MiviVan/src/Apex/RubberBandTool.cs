/*
 * Drag-rectangle selection tool. Init records the start point, OnMove tracks the cursor, and OnUp
 * selects the products inside the band and repaints. The drag direction decides whether obscured
 * or partly enclosed products are dropped. In multi-select mode, the selection held at Init is
 * kept alongside the new hits.
 */
using MiviVan;
using System.Linq;

namespace Apex
{
	class RubberBandTool : Tool
	{
		Vector2 pickStart;
		Vector2 pickNow;
		/// <summary>
		/// Passed by ref to GetStubsWithinArea, which can fill it and reuse it on later calls by
		/// this tool.
		/// </summary>
		ViewPort3D.CachedRenderedIDs cachedRenderIDs;
		IfcStub[] previousSelections;

		public override bool Init(PickInfo pick)
		{
			pickStart = pick.PickPos;
			pickNow = pick.PickPos;
			PlanView.RequestRepaint();
			// Captured once at Init; in multi-select mode these are added to the final selection,
			// otherwise the band replaces the selection.
			previousSelections = PlanView.IsCookedMultiSelectMode
				? PlanView.GetSelectedVisibleNodes().Cast<IfcStub>().ToArray()
				: new IfcStub[] { };

			return true;
		}

		/// <summary>The band's far corner follows the cursor.</summary>
		public override void OnMove(PickInfo pick)
		{
			pickNow = pick.PickPos;
			PlanView.RequestRepaint();
		}

		public override bool OnUp()
		{
			RubberBandSelect( PlanView.DDC, PlanView.Plan, pickStart, pickNow);
			PlanView.RequestRepaint();
			return true;
		}

		private void RubberBandSelect( DDC ddc, Plan plan, Vector2 pickDragStart, Vector2 pickDragEnd)
		{
			// A drag with zero width or zero height selects nothing, which also keeps the
			// direction tests below free of ties.
			if (pickDragStart.X == pickDragEnd.X || pickDragStart.Y == pickDragEnd.Y) return;

			GetStyleFromDragDirections(pickDragStart, pickDragEnd, out var discardObscuredProducts, out var discardPartiallyContainedProducts);

			var arr = ViewPort3D.CachedRenderedIDs.GetStubsWithinArea(ddc, plan, pickDragStart.Wide, pickDragEnd.Wide,
				discardObscuredProducts, discardPartiallyContainedProducts,
				plan.Portal.GrowthSimulationTime, ref cachedRenderIDs)
				.Concat(previousSelections).ToArray();

			// Selects exactly arr within the plan's ancestral Document and deselects everything
			// else there.
			AppRootForm.SelectTheseDeselectingOthersGeneral(null, new[] { plan.GetAncestral<Document>() }, null, arr);
			var pv = plan.PlanView;
			pv.InvokeOrNot(() => pv.AnnounceSelectionChange(null));
		}

		private static void GetStyleFromDragDirections(Vector2 pickDragStart, Vector2 pickDragEnd, out bool discardObscuredProducts, out bool discardPartiallyContainedProducts)
		{
			// Despite the names, dragToLeft is true when the end X exceeds the start X, and
			// dragDown is true when the end Y exceeds the start Y.
			var dragToLeft = pickDragStart.X < pickDragEnd.X;
			var dragDown = pickDragStart.Y < pickDragEnd.Y;
			var dragToLeftDown = dragDown && dragToLeft;
			var dragToleftUp = !dragDown && !dragToLeft;
			var dragToRight = !dragToLeft;
			var dragToRightDown = dragDown && dragToRight;

			//The product that is encountered should be discarded if it is obscured or if it is only partially captured .
			discardObscuredProducts = dragToLeftDown || dragToleftUp;
			// Traced: with both end coordinates larger, only obscured products are discarded; with
			// both smaller, both kinds are discarded; with X smaller and Y larger, only partial
			// ones are discarded; with X larger and Y smaller, neither kind is.
			discardPartiallyContainedProducts = dragToleftUp || dragToRightDown;
		}

	}
}

/*
 * Draws a rectangle's sub nodes through a display list of its own instead of drawing a filled and
 * outlined rectangle. The constructor creates the list from the plan view's DDC. On every
 * non-picking pass, Render rebuilds the list by recording RenderSubNodes into it under an identity
 * transform, then submits it. NeedsRebuild and DC read through the list, so they need the
 * constructor to have run.
 */
using System.Drawing;
using System.Windows;

namespace Apex
{
	/// <summary>
	/// 2D rectangle that renders its sub nodes into its own display list.
	/// </summary>
	[ApexResource(ClassID.ViewPort2D)]
	class ViewPort2D : Rectangle2D
	{
		#region Fields
		[DontSerializeTest]
		DisplayList displayList2D;
		float scaling;
		Node target;
		#endregion

		#region Properties
		public bool NeedsRebuild { get { return displayList2D.NeedsRebuild; } set { displayList2D.NeedsRebuild = value; } }
		public IDC DC { get { return displayList2D.dc; } }
		#endregion

		#region Private methods

		#region Build
		/// <summary>
		/// Pushing the list on the context routes sub node drawing into it. The identity transform
		/// makes the recording independent of the caller's transform. The lens is set only after
		/// End, and then the flag is cleared.
		/// </summary>
		private void Rebuild(RenderContext context, bool force = false)
		{
			if (!force)
			{
				if (!NeedsRebuild)
				{
					return;
				}				
			}

			DDC ddc = this.displayList2D.ddc;
			displayList2D.Begin();

			context.PushDisplayList(displayList2D);

			DC.PushTransform(42);
			DC.Transform = Matrix.Identity;

			RenderSubNodes(context);
			DC.PopTransform(42);
			context.PopDisplayList();

			displayList2D.End(PlanView, false);

			displayList2D.Set2DLens();
			displayList2D.NeedsRebuild = false;
		}
		#endregion
		#endregion

		#region Mouse picking
		public void HitTest()
		{
			displayList2D.Set2DLens();
			displayList2D.HitTest(null);
		}
		#endregion

		#region Overrides of Element3D
		protected override void RenderInner(RenderContext context)
		{
			base.RenderInner(context);
		}
		/// <summary>
		/// Replaces Rectangle2D.Render without calling it, so no fill, outline or grab handles are
		/// drawn here, and nothing is drawn while picking.
		/// </summary>
		protected override void Render(RenderContext context)
		{
			if (Plan.RenderingForPicking)
				return;

			((RenderContext)context).DDC.dc.GpuPush("ViewPort2D Render");
			Rebuild(context, true);
			DC.RenderDisplayList(displayList2D.ptr, System.Drawing.Color.White.ARGB(), RenderFlags.MRT, displayList2D.State, 0);
			((RenderContext)context).DDC.dc.GpuPop();
		}
		#endregion

		public ViewPort2D(Plan.View planView)
		{
			var ddc = planView.DDC;
			displayList2D = ddc.NewDisplayList("displayList2D", DisplayState.Unsure);
			displayList2D.NeedsRebuild = true;
		}

		#region  Properties

		#region Node properties
		[ApexResource(152)]
		public float Scaling { get { return scaling; } set { Transact(ref scaling, value, this, 102, Inval.Properties | Inval.Render); } }

		[ApexResource(155)]
		public Node Target { get { return target; } set { Transact(ref target, value, this, 1, Inval.Properties | Inval.Render); } }
		#endregion

		#endregion
	}
}

using System;
using System.Drawing;
using System.Linq;
using Apex;

namespace MiviVan
{
	/// <summary>
	/// A grid whose contents are not revealed in-order in an import, so it is
	/// rendered late, after the major nodes.
	/// </summary>
	[ApexResource(Apex.ClassID.LateGrid)]
	public partial class LateGrid : LateThing
	{
		/// <summary>
		/// Takes just the counted entries of each axis array and drops axes with fewer than two
		/// points, since they can't be drawn as lines.
		/// </summary>
		internal LateGridAxis[] ValidAxes()
		{
			return
				u.Take(uCount).Concat(v.Take(vCount)).Concat(w.Take(wCount))
				.Where((axis) => axis.points.Length > 1)
				.ToArray();
		}

		private Range2 MeasureTagsForCurrentFontAndSize(DDC ddc)
		{
			var tags =
				u.Select((axis) => axis.tag)
				.Concat(v.Select((axis) => axis.tag))
				.Concat(w.Select((axis) => axis.tag));

			// Grows to the largest tag size; stays empty when all tags are null or empty.
			var max = Range2.Empty;
			foreach (var tag in tags)
				if (!string.IsNullOrEmpty(tag))
				{
					var size = ddc.DisplayList.MeasureString(tag);
					max.Include(size);
				}

			return max;
		}

		/// <summary>
		/// Draws each axis with its tags. The axes' points lie in the grid's own plane, so the
		/// display list draws them through the grid's placement in the view's world.
		/// </summary>
		internal override void RenderLate(RenderContext context, in WideMatrix43 solarTransform, Size clientSize)
		{
			WideMatrix43 gridToWorld = o2w.Then(solarTransform);
			WideMatrix43 worldToGrid = gridToWorld.Inverted;
			var portal = context.PlanView.Plan.Portal;
			var frustum = new Frustum(portal);
			Plane[] userClips = portal.WorldUserClipPlanes.ToArray();
			var dc = context.DDC.dc;
			dc.PushTransform(0);
			dc.Transform = gridToWorld.Narrow;
			foreach (var axis in ValidAxes())
				axis.RenderLate(context, gridToWorld, worldToGrid, frustum, userClips, 0.1f);
			dc.PopTransform(0);
		}

		internal string name;
		internal WideMatrix43 o2w;
		internal int uCount, vCount, wCount;
		internal LateGridAxis[] u, v, w;


		/// <summary>
		/// The grid's name, or a name made from the axis tags when the name is empty or generic.
		/// </summary>
		internal string CookedName
		{
			get
			{
				// Names ending ".IfcGrid" are treated as generic, so a name is built from the
				// first and last tags instead.
				if (!string.IsNullOrEmpty(name) && !name.EndsWith(".IfcGrid"))
					return name;

				var all = this.u.Select((axis) => axis.tag).ToArray();
				var allV = this.v.Select((axis) => axis.tag).ToArray();
				var allW = this.w.Select((axis) => axis.tag).ToArray();

				// For u tags A..C, v tags 1..3 and no w the name is "A1-C3".
				return all.FirstOrDefault() + 
					allV.FirstOrDefault() + 
					allW.FirstOrDefault() 
					+ "-" + 
					all.LastOrDefault() +
					allV.LastOrDefault() +
					allW.LastOrDefault();
			}
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			ar.Serialize(ref name);
			o2w.Serialize(ar);
			ar.Serialize(ref uCount); ar.Serialize(ref vCount); ar.Serialize(ref wCount);
			// Axes are only built on load; on save no axes are written here.
			if (!ar.Storing)
			{
				u = new LateGridAxis[uCount];
				for (int i = 0; i < uCount; ++i)
				{
					u[i] = new LateGridAxis();
					u[i].Serialize(ar);
				}
				v = new LateGridAxis[vCount];
				for (int i = 0; i < vCount; ++i)
				{
					v[i] = new LateGridAxis();
					v[i].Serialize(ar);
				}
				w = new LateGridAxis[wCount];
				for (int i = 0; i < wCount; ++i)
				{
					w[i] = new LateGridAxis();
					w[i].Serialize(ar);
				}
				// Sorting after loading puts axes in tag order, with numeric tags ordered by
				// value.
				Array.Sort(u);
				Array.Sort(v);
				Array.Sort(w);
			}
		}

		/// <inheritdoc/>
		public override string ToString()
		{
			return name + string.Format(": u{0} v{1} w{2}", uCount, vCount, wCount);
		}
	}
}

using Apex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MiviVan
{
	/// <summary>
	/// An alignment whose contents are not revealed in-order in an import, so it is
	/// rendered late, after the major nodes.
	/// </summary>
	[ApexResource(ClassID.LateAlignment)]
	public partial class LateAlignment : LateThing
	{
		internal WideMatrix43 o2w;
		internal WideVector3[] points;
		internal WideVector3 projectExampleSolarPos;
		/// <summary>
		/// Cached in object space and built on first use; the world transform is applied on each
		/// read, so o2w changes are followed.
		/// </summary>
		private WideSphere? boundingSphereObj = null;

		internal override WideSphere? BoundingSphereWorld
		{
			get
			{
				if (!boundingSphereObj.HasValue)
					boundingSphereObj = WideSphere.Combine(points);

				return o2w.Transform(boundingSphereObj.Value);
			}
		}

		/// <inheritdoc/>
		public override void Serialize(Archive ar)
		{
			base.Serialize(ar);
			o2w.Serialize(ar);
			ar.Serialize(ref points);
			// Archives before version 35 have no solar position, so it is reset to default.
			if (ar.Version >= ApexVersion.V35)
				projectExampleSolarPos.Serialize(ar);
			else
				projectExampleSolarPos = default;
		}

		/// <inheritdoc/>
		private uint colour;

		/// <summary>
		/// Draws the alignment's polyline through its placement, each alignment in a hue of its own.
		/// </summary>
		internal override void RenderLate(RenderContext context, in WideMatrix43 solarTransform, Size clientSize)
		{
			if (colour == 0)
			{
				distinctHues.MoveNext();
				colour = (uint)Colour.HSLToColor(distinctHues.Current, 1, 0.5).ToArgb();
			}
			var dc = context.DDC.dc;
			dc.PushTransform(0);
			dc.Transform = o2w.Then(solarTransform).Narrow;
			context.DDC.Colour(colour);
			context.DDC.DisplayList.PlacePolyLine(points.Select(p => p.Narrow).ToArray(), false);
			dc.PopTransform(0);
		}

		public override object OnMouse(PickInfo pick, MouseChord chord) => ReactToPick(pick, chord);

		/// <summary>
		/// Shared by all alignments, so each gets the next distinct hue in turn.
		/// </summary>
		private static IEnumerator<float> distinctHues = Colour.DistinctHues().GetEnumerator();
	}
}

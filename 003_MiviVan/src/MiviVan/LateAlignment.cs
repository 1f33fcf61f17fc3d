using Apex;
using System;
using System.Collections.Generic;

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
			if (ar.Version >= 35)
				projectExampleSolarPos.Serialize(ar);
			else
				projectExampleSolarPos = default;
		}

		/// <inheritdoc/>
		public override object OnMouse(PickInfo pick, MouseChord chord) => ReactToPick(pick, chord);

		/// <summary>
		/// Shared by all alignments, so each gets the next distinct hue in turn.
		/// </summary>
		private static IEnumerator<float> distinctHues = Colour.DistinctHues().GetEnumerator();
	}
}

/*
 * A plane's slices in arrival order, where consecutive triangles from one mesh share a slice.
 * CancelSlices pulls out the slices whose boxes overlap, merges them into one flat slice and adds
 * that slice back, and EmptyInto flattens all slices.
 */
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
	internal class Slices : List<Slice>
	{
		public int TotalEffectiveIndices => this.Sum(s => s.EffectiveIndexCount);

		public override string ToString()
		{
			return string.Format("{0} Slices totalling {1} einds", Count, TotalEffectiveIndices);
		}

		public void Add(int iMesh, int v0, int v1, int v2, List<WideVector3> verts)
		{
			int c = this.Count;
			Slice ss;

			if (c > 0 && this[c - 1].owner == iMesh)
				ss = this[c - 1];
			else
			{
				ss = new Slice(iMesh);
				this.Add(ss);
			}

			ss.AddTri(v0, v1, v2, verts);
		}

		// Move every slice that overlaps another one out into a separate list,
		// compacting the remaining slices in place.
		// Return the moved, possibly overlapping slices
		internal Slices RemovePotentiallyOverlappingSlices()
		{
			Slices result = new Slices();
			int end = Count;
			// Each removal swaps the last live slice into the gap and steps i or j back so the
			// moved slice is still checked. A slice is compared only with slices still present, so
			// one that touches only an already removed slice stays; order is not kept.
			for (int i = 0; i < end; i++)
			{
				bool splitThis = false;
				var s0 = this[i];
				for (int j = i + 1; j < end; j++)
				{
					var s1 = this[j];
					if (s0.Overlaps(s1))
					{
						splitThis = true;
						result.Add(s1);
						--end;
						this[j] = this[end];
						this.RemoveAt(end);
						j--;
					}
				}
				if (splitThis)
				{
					result.Add(s0);
					--end;
					this[i] = this[end];
					this.RemoveAt(end);
					i--;
				}
			}
			return result;
		}

		public Slice CancelSlices(List<WideVector3> verts, in WideVector3 normal, DDC ddc)
        {
            if (Count < 2)
                return null;

            Slice canceller = null;
            Slices cans = RemovePotentiallyOverlappingSlices();
            // Overlapping slices leave in pairs, so cans is either empty or holds two or more.
            if (cans.Count >= 2)
            {
                canceller = Slice.CombineSlices(cans, verts, normal, ddc);
                Add(canceller);
            }
            return canceller;
        }

        public void EmptyInto(List<WideVector3> vertsOut, List<WideVector3> vertsForIndices)
        {
            foreach (Slice slice in this)
                slice.EmptyInto(vertsOut, vertsForIndices);
        }

        internal void PadBBoxes()
        {
            foreach (Slice ss in this)
                ss.bbox = ss.bbox.Inflated(0.001);
        }
    }
}

/*
 * Describes a run of mesh indices as a start and a count; Start and End read a DisplayList's
 * MeshCount before and after, so the run spans the MeshCount values between the two calls.
 */
namespace Apex
{
    public struct RenderIndices
    {
        public uint From { get; private set; }
        public uint Count { get; private set; }

        public override string ToString()
        {
            return string.Format("RI from {0}, count {1}", From, Count);
        }

        public RenderIndices(uint from)
        {
            From = from;
            Count = 1;
        }

        /// <summary>
        /// The count is next minus from, so from 4 and next 7 cover 4, 5 and 6.
        /// </summary>
        public RenderIndices(uint from, uint next)
        {
            From = from;
            Count = next - from;
        }

        public RenderIndices(DisplayList dList)
        {
            From = dList.MeshCount;
            Count = 0;
        }

        public void Start(DisplayList dList)
        {
            From = dList.MeshCount;
            Count = 0;
        }

        public void End(DisplayList dList)
        {
            Count = dList.MeshCount - From;
        }

        /// <summary>
        /// The end is exclusive: From 3 and Count 2 contain 3 and 4 but not 5.
        /// </summary>
        public bool Contains(int i)
        {
            return i >= From && i < From + Count;
        }

        public void Add(uint from)
        {
            Add(new RenderIndices(from));
        }

        public void Add(RenderIndices add)
        {
            // A From and Count of 0 count as empty, so the first range added replaces this one.
            if (From == 0 && Count == 0)
            {
                this = add;
            }
            else
            {
                Count += add.Count;
            }
        }
    }
}

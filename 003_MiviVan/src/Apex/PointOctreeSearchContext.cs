namespace Apex
{
	public partial class PointOctree
    {
        /// <summary>
        /// One node still to visit, with its split center and its half-size.
        /// </summary>
        public class SearchContext
        {
            public PointOctree node;
            public WideVector3 center;
            public double ArmLength;

            public SearchContext(PointOctree node, WideVector3 split, double childNodeSize)
            {
                this.node = node;
                this.center = split;
                this.ArmLength = childNodeSize;
            }
        }
    }
}

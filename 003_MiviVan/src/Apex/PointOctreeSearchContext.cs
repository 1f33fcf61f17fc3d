/*
 * Carries a node with its cube's centre and arm length while the octree is walked; the
 * constructor's third argument is stored as that arm.
 */
namespace Apex
{
	public partial class PointOctree
    {
        public class SearchContext
        {
            public PointOctree node;
            public WideVector3 center;
            public double ArmLength;

            /// <summary>
            /// Queues the existing children whose bit is set in the mask, each with its own centre
            /// and half the arm length.
            /// </summary>
            public void QueueRelevantChildren(System.Collections.Generic.Queue<SearchContext> queue, int mask)
            {
                if (node.kids == null) return;
                double half = ArmLength * 0.5;
                for (int child = 0; child < 8; child++)
                {
                    // Children are skipped when masked out or never created, so branches without
                    // points cost nothing.
                    if ((mask & (1 << child)) == 0 || node.kids[child] == null) continue;
                    // The centre moves half an arm along each axis, toward + where the child's bit
                    // is set: centre (0,0,0), arm 8 and child 6 give (-4,4,4).
                    var childCentre = new WideVector3(
                        center.X + ((child & Right) != 0 ? half : -half),
                        center.Y + ((child & Bottom) != 0 ? half : -half),
                        center.Z + ((child & Back) != 0 ? half : -half));
                    queue.Enqueue(new SearchContext(node.kids[child], childCentre, half));
                }
            }

            public SearchContext(PointOctree node, WideVector3 split, double childNodeSize)
            {
                this.node = node;
                this.center = split;
                this.ArmLength = childNodeSize;
            }
        }
    }
}

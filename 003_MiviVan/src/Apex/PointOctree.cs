/*
 * Stores points in an octree whose nodes are cubes given by a centre and an arm length, which is
 * half the cube's side. Points live only in leaves: a leaf holds up to LeafCapacity points and
 * then splits, pushing its points into children whose centres sit half an arm away. Child numbers
 * use bit 0 for +X, bit 1 for +Y and bit 2 for +Z, and a coordinate equal to the centre goes to
 * the + side. Searches walk the tree level by level, masking children through an
 * IPointOctreeSearchVolume.
 */
using System.Collections.Generic;

namespace Apex
{
	public partial class PointOctree
    {
        List<PointOctreeFruit> fruits;

        public List<PointOctreeFruit> Fruit => fruits;

        const int Left = 0 << 0;
        const int Top = 0 << 1;
        const int Front = 0 << 2;

        const int Right = 1 << 0;
        const int Bottom = 1 << 1;
        const int Back = 1 << 2;

        const int LeftTopFront = Left + Top + Front;
        const int RightTopFront = Right + Top + Front;
        const int LeftBottomFront = Left + Bottom + Front;
        const int RightBottomFront = Right + Bottom + Front;
        const int LeftTopBack = Left + Top + Back;
        const int RightTopBack = Right + Top + Back;
        const int LeftBottomBack = Left + Bottom + Back;
        const int RightBottomBack = Right + Bottom + Back;

        /// <summary>
        /// Bit masks over the eight child numbers, one per half. For example, RightKids sets bits
        /// 1, 3, 5 and 7, which is 170.
        /// </summary>
        const int LeftKids = (1 << LeftTopFront) | (1 << LeftBottomFront) | (1 << LeftTopBack) | (1 << LeftBottomBack);
        const int RightKids = (1 << RightTopFront) | (1 << RightBottomFront) | (1 << RightTopBack) | (1 << RightBottomBack);
        const int TopKids = (1 << LeftTopFront) | (1 << RightTopFront) | (1 << LeftTopBack) | (1 << RightTopBack);
        const int BottomKids = (1 << LeftBottomFront) | (1 << RightBottomFront) | (1 << LeftBottomBack) | (1 << RightBottomBack);
        const int FrontKids = (1 << LeftTopFront) | (1 << RightTopFront) | (1 << LeftBottomFront) | (1 << RightBottomFront);
        const int BackKids = (1 << LeftTopBack) | (1 << RightTopBack) | (1 << LeftBottomBack) | (1 << RightBottomBack);

        PointOctree[] kids;

        /// <summary>Points a leaf holds before it splits.</summary>
        const int LeafCapacity = 16;
        /// <summary>Leaves this deep never split, so coincident points cannot recurse forever.</summary>
        const int MaxDepth = 24;

        public PointOctree()
        {
        }

        /// <summary>
        /// Adds a point below this node (centre and arm length as given); points live in leaves only.
        /// </summary>
        protected void AddPoint(in PointOctreeFruit fruit, double armLength, WideVector3 center)
        {
            var context = new SearchContext(this, center, armLength);
            // depth counts from the node this call starts on, and a full leaf at MaxDepth keeps
            // growing instead of splitting, so points at one spot cannot split forever.
            for (int depth = 0; ; depth++)
            {
                PointOctree node = context.node;
                if (node.kids == null)
                {
                    if (node.fruits == null) node.fruits = new List<PointOctreeFruit>();
                    if (node.fruits.Count < LeafCapacity || depth >= MaxDepth)
                    {
                        node.fruits.Add(fruit);
                        return;
                    }
                    // Full leaf: push its points down into new children.
                    node.kids = new PointOctree[8];
                    var held = node.fruits;
                    node.fruits = null;
                    foreach (var f in held)
                    {
                        var child = node.ChooseChildFor(f, context.ArmLength, context.center);
                        child.node.AddPoint(f, child.ArmLength, child.center);
                    }
                }
                context = node.ChooseChildFor(fruit, context.ArmLength, context.center);
            }
        }

        /// <summary>
        /// Moves the centre half of the parent arm toward the point on each axis and returns that
        /// half as the child's arm, creating the child if missing. Example: centre (0,0,0), arm 8
        /// and point (1,-1,3) give child 5, centre (4,-4,4) and arm 4.
        /// </summary>
        private SearchContext ChooseChildFor(in PointOctreeFruit fruit, double splitSize, WideVector3 center)
        {
            splitSize /= 2.0;
            int child = 0;

            if (fruit.point.X < center.X) center.X -= splitSize;
            else
            {
                center.X += splitSize;
                child |= Right;
            }
            if (fruit.point.Y < center.Y) center.Y -= splitSize;
            else
            {
                center.Y += splitSize;
                child |= Bottom;
            }
            if (fruit.point.Z < center.Z) center.Z -= splitSize;
            else
            {
                center.Z += splitSize;
                child |= Back;
            }

            if (kids[child] == null)
                kids[child] = new PointOctree();
            return new SearchContext(kids[child], center, splitSize);
        }

        /// <summary>
        /// Yields every leaf reached through the children the volume's mask allows, and yields an
        /// unsplit root as it is. Leaves may be empty or hold points outside the volume, so callers
        /// must still test each point.
        /// </summary>
        protected IEnumerable<PointOctree> GetNodesCoveringVolume(IPointOctreeSearchVolume search, double maxSize, WideVector3 splitOrigin)
        {
            Queue<SearchContext> stackedTask = new Queue<SearchContext>();
            stackedTask.Enqueue(new SearchContext(this, splitOrigin, maxSize));

            do
            {
                SearchContext context = stackedTask.Dequeue();
                PointOctree node = context.node;

                if (node.kids == null)
                    yield return node;
                else
                {
                    int searchMask = search.GetOverlappingChildren(context);
                    context.QueueRelevantChildren(stackedTask, searchMask);
                }
            } while (stackedTask.Count > 0);
        }
    }
}

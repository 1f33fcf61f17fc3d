using System;
using System.Collections.Generic;
using System.Numerics;
using static Apex.Plan;

namespace Apex
{
    /// <summary>
    /// A minimal 3D octree with Vector3 items. 
    /// You query for stuff that overlaps a line.
    /// We traverse along the line, jumping from one voxel to entering the next, looking in relevant child(ren).
    /// </summary>
    partial class Octree
    {
        // We loosely mimic the [min,max) representation of an STL range.
        // But we use a centred [split], since we are a spatial partition, not a linear one.
        // We assume that if the search goes outside of our root extents we just don't have any items in that direction.

        // Specialising this tree for the cases we need.
        // The only two members that really need to be per-node are the pointers to children and our fruit dictionary.

        private Octree[] kids; // Our eight sub-octants
        private List<Object> fruit;

        /// <summary>
        /// Yields nothing when fruit is null, and stays lazy: the list is walked only as the caller
        /// enumerates, so adding or removing fruit on this node mid-enumeration makes List throw.
        /// </summary>
        public IEnumerable<Object> GetFruitHere()
        {
            if (fruit == null)
                yield break;
            foreach (Object f in fruit)
                yield return f;
        }

        /// <summary>
        /// The list is created on first add, so a node that never received fruit keeps fruit null
        /// and costs no list.
        /// </summary>
        public void AddFruitHere(Object item)
        {
            EnsureFruitList(this);
            fruit.Add(item);
        }


        // Steenking static methods
        protected static void EnsureFruitList(Octree octree)
        {
            if (octree.fruit == null)
                octree.fruit =new List<object>();
        }




        /// <summary>
        /// A new node has neither kids nor fruit; both arrays are allocated only on demand.
        /// </summary>
        public Octree()
        {
        }

        /// <summary>
        /// Wraps a WideRange3 so the six split-plane tests are done in one place and shared by
        /// insertion and box queries.
        /// </summary>
        protected class BBox
        {
            
            public WideRange3 box;


            /// <summary>
            /// A box touching the split plane on its min side counts as left, top or front: min
            /// &lt;= split goes low, max &gt; split goes high. A box from 0 to 0 on a split at 0
            /// therefore goes only low, never both.
            /// </summary>
            public void TestOverlaps(in WideVector3 split,out bool overlapsLeft,out bool overlapsRight, out bool  overlapsTop ,out bool  overlapsBottom ,out bool  overlapsFront ,out bool  overlapsBack)
            {
            overlapsLeft	= box.X.Min<=split.X;
            overlapsRight	= box.Max.X>split.X;

            overlapsTop		= box.Y.Min<=split.Y;
            overlapsBottom	= box.Y.Max>split.Y;

            overlapsFront	= box.Z.Min<=split.Z;
            overlapsBack	= box.Z.Max>split.Z;
            }
        }


        /// <summary>
        /// Finds the node in our tree into which we would insert a bbox (by recursive search).
        /// Creates nodes as necessary.
        /// Makes no check on whether this is a good place.
        /// </summary>
        protected Octree FindPlaceForBBox(WideVector3 split,double childNodeSize,BBox itemBBox, int depth)
        {
            // 1. Counting kids we overlap.. 
            // 2. If we're a leaf node this is certainly good
            // .. Otherwise:
            // 3. If it's a bbox we certainly want to put it in us, since: we hold bboxes for anything but points!
            // 4. .. But if it is not an extent bbox, we might not want it here: cull it eagerly downwards

            itemBBox.TestOverlaps(in split,out bool overlapsLeft, out bool overlapsRight, out bool overlapsTop, out bool overlapsBottom, out bool overlapsFront, out bool overlapsBack);



            // Depth is counted from the node FindPlaceForBBox was first called on, so items settle
            // at most six levels below it (depths 0 to 6) even if they are small enough to go
            // deeper.
            bool mustPlaceHere = depth > 5; // Beyond this depth we stop splitting
            if (!mustPlaceHere)
            {


                // Straddling a split plane on any one axis keeps the item here, because no single
                // child can hold it.
                if (overlapsLeft && overlapsRight) // Our node is not large enough to hold something - we must have an ancestor for it. Two vertical slice lines
                    mustPlaceHere = true;

                // Similar for Y/Z cut lines:
                if (overlapsTop && overlapsBottom)
                {
                    mustPlaceHere = true;
                }

                if (overlapsFront && overlapsBack)
                    mustPlaceHere = true;

            }

            if (mustPlaceHere)
            {
                // The item lives on this node; no kids array is allocated for it.
                return this;
            }

            // The half-width passed in is that of the children; halving it gives the offset from
            // this split to a child's split and the grandchildren's half-width. With root
            // half-width 8 and split 0, the low-X child has split -4 and half-width 4.
            childNodeSize *= 0.5; // It's going to be littler when we split

            if(kids==null)
            {
                // we split ourselves into our children
                kids = new Octree[8];
            }


            // Find the kid into which the item should fall:
            int which = 0;
            // Only one of overlapsLeft/overlapsRight can be true here, since straddling returned
            // earlier, so the low side is chosen when it is true and the high side (index bit 1)
            // otherwise.
            if (overlapsLeft)
               split.X -= childNodeSize;		// Signed distance. Sign implies which.
            else
            {
               split.X += childNodeSize;		// Signed distance. Sign implies which.
                // Bit 0 of the child index is X-high, bit 1 is Y-high (bottom), bit 2 is Z-high
                // (back), matching the LeftTopFront..RightBottomBack constants.
                which++;
        }

            // Similar for Y/Z cut lines:
            if (overlapsTop)
                 split.Y -= childNodeSize;
            else
            {
                 split.Y += childNodeSize;
                which += 2;
            }

            if (overlapsFront)
               split.Z -= childNodeSize;
            else
            {
                split.Z += childNodeSize;
                which += 4;
            }


            // Lazy creation  of the kid if it doesn't exist yet- this will / should / could / might stop us generating thousands of nodes for every particle
            if (kids[which] == null)
                kids[which] = new Octree();

            // split is a by-value copy, so the shifted centre reaches only the child call and the
            // caller's split is untouched.
            return kids[which].FindPlaceForBBox(split, childNodeSize, itemBBox, depth + 1);
        }

        /// <summary>
        /// Adds a new item (item+itembbox) into the tree
        /// </summary>
        /// <param name="item">The thing to be added</param>
        /// <param name="split">Our level's split point</param>
        /// <param name="childNodeSize">The size (the same in xyz) of child nodes at this depth</param>
        /// <param name="itemBBox">The bounding box of the item</param>
        protected void AddSomewhere(Object item, in WideVector3 split, double childNodeSize, BBox itemBBox)
        {
            // Determine a place to put it under ourselves

            Octree parent = this.FindPlaceForBBox(split,childNodeSize, itemBBox, 0);

            // Store it (with the fruit)

            if (parent.fruit == null) parent.fruit = new List<object>();




            // The item is stored only on the node FindPlaceForBBox returns, not on its ancestors
            // or descendants.
            parent.fruit.Add(item); // Only place this, supernodes are used only for
            // fast local traversal: if the querying bbox overlaps with the kid node, it will also overlap with the parent;
            // so we are sure we will always visit even an orphaned-by-us node if it has a matching bbox.
        }

        /// <summary>
        /// Finds an item in the tree and removes it
        /// </summary>
        /// <param name="item">The item to find</param>
        /// <param name="split">The current xyz (double precision) focus where we believe the thing has been placed</param>
        /// <param name="childNodeSize">The size (the same in xyz) of child nodes at this depth</param>
        /// <param name="itemBBox">The bounding box of the item</param>
        protected void FindAndRemove(Object item, in WideVector3 split, double childNodeSize, BBox itemBBox)
        {
            // The search is the same as for adding it, so we always end up in the right place
            Octree parent = this.FindPlaceForBBox(split, childNodeSize, itemBBox, 0);


            // Removal must be given the same box used when adding, since the same descent picks
            // the node; a different box lands on another node and the item stays put. Descent can
            // also create empty nodes on the way.
            if (parent.fruit == null) return;

            // List.Remove drops only the first equal entry, so an item added twice must be removed
            // twice.
            parent.fruit.Remove(item);
        }

        /// <summary>
        /// Returns every node that overlaps the line, even if the node does not
        /// </summary>
        /// <param name="linePos">Line start point</param>
        /// <param name="lineDir">Line unit direction</param>
        /// <param name="maxSize">The octree extent</param>
        /// <param name="splitOrigin">The octree split point</param>
        /// <returns></returns>
        protected IEnumerable<Object> GetContentsOfNodesIncludingLine(WideVector3 linePos, WideVector3 lineDir, double maxSize, WideVector3 splitOrigin)
        {

            // Breadth-first walk: each queued context carries its node's split and child
            // half-width, since nodes do not store their own position.
            Queue<SearchContext> queue = new Queue<SearchContext>();



            queue.Enqueue(new SearchContext(this, ref splitOrigin, maxSize));
            // seeks is only counted and never read here.
            int seeks = 0;

            do
            {
                SearchContext context = queue.Dequeue();
                Octree node = context.node;

                seeks++;

                // All fruit of a visited node is returned with no per-item test against the line,
                // so callers get candidates, not hits.
                if (node.fruit != null)
                    foreach (Object o in node.fruit)
                        yield return o;

                // context.split is passed by ref but QueueRelevantChildren restores every shift it
                // makes, so it is unchanged on return.
                node.QueueRelevantChildren(queue, ref context.split, context.childNodeSize, in linePos, in lineDir);
            }
            while (queue.Count > 0);
        }

        /// <summary>
        /// Enqueues kids whose cell the infinite line passes through, using slab intervals: on each
        /// axis the line parameters t at the lower face, split plane and upper face bound where it
        /// crosses each half.
        /// </summary>
        private void QueueRelevantChildren(Queue<SearchContext> queue, ref WideVector3 split, double childNodeSize, in WideVector3 linePos, in WideVector3 lineDir)
        {
            if (kids == null)
                return;


            bool overlapsLeft = true, overlapsRight = true;
            double xLowerEntryRange, xMiddleEntryRange, xUpperEntryRange;
            
            // A line parallel to this axis either misses the node slab entirely, returning at
            // once, or lies within it; the side of the split it is on decides which halves remain.
            // On exactly the split plane both halves stay.
            if (lineDir.X == 0.0)
            {
                if (linePos.X < split.X - childNodeSize) return;
                if (linePos.X > split.X + childNodeSize) return;
                if (linePos.X > split.X)
                    overlapsLeft = false;
                if (linePos.X < split.X)
                    overlapsRight = false;

                // Min/Max/Min makes the lower interval (Min,Max) and upper interval (Max,Min) both
                // span everything once AnyRangeOverlap sorts them, so the parallel axis never
                // restricts the t overlap.
                xLowerEntryRange = double.MinValue;
                xMiddleEntryRange = double.MaxValue;
                xUpperEntryRange = double.MinValue;
            }
            else
            {
                // With direction X = 2, linePos.X = 0, split 10 and half-width 4: t is 3 at x=6, 5
                // at x=10, 7 at x=14. A negative direction reverses the order, which
                // AnyRangeOverlap fixes by sorting.
                double oneOverModX = 1.0 / lineDir.X;
                xLowerEntryRange = (split.X - childNodeSize - linePos.X) * oneOverModX;
                xMiddleEntryRange = (split.X - linePos.X) * oneOverModX;
                xUpperEntryRange = (split.X + childNodeSize - linePos.X) * oneOverModX;
            }

            bool overlapsTop = true, overlapsBottom = true;
            double yLowerEntryRange, yMiddleEntryRange, yUpperEntryRange;
            if (lineDir.Y == 0.0)
            {
                if (linePos.Y < split.Y - childNodeSize) return;
                if (linePos.Y > split.Y + childNodeSize) return;
                if (linePos.Y > split.Y)
                    overlapsTop = false;
                if (linePos.Y < split.Y)
                    overlapsBottom = false;

                yLowerEntryRange = double.MinValue;
                yMiddleEntryRange = double.MaxValue;
                yUpperEntryRange = double.MinValue;
            }
            else
            {
                double oneOverModY = 1.0 / lineDir.Y;
                yLowerEntryRange = (split.Y - childNodeSize - linePos.Y) * oneOverModY;
                yMiddleEntryRange = (split.Y - linePos.Y) * oneOverModY;
                yUpperEntryRange = (split.Y + childNodeSize - linePos.Y) * oneOverModY;
            }

            bool overlapsFront = true, overlapsBack = true;
            double zLowerEntryRange, zMiddleEntryRange, zUpperEntryRange;
            if (lineDir.Z == 0.0)
            {
                if (linePos.Z < split.Z - childNodeSize) return;
                if (linePos.Z > split.Z + childNodeSize) return;
                if (linePos.Z > split.Z)
                    overlapsFront = false;
                if (linePos.Z < split.Z)
                    overlapsBack = false;

                zLowerEntryRange = double.MinValue;
                zMiddleEntryRange = double.MaxValue;
                zUpperEntryRange = double.MinValue;
            }
            else
            {
                double oneOverModZ = 1.0 / lineDir.Z;
                zLowerEntryRange = (split.Z - childNodeSize - linePos.Z) * oneOverModZ;
                zMiddleEntryRange = (split.Z - linePos.Z) * oneOverModZ;
                zUpperEntryRange = (split.Z + childNodeSize - linePos.Z) * oneOverModZ;
            }

            // Recurse into the child nodes whose region overlaps with the line
            childNodeSize *= 0.5; // It's going to be littler when we split
            // Each of the eight children whose bbox and region overlap

            if (overlapsLeft)
            {
                // split is shifted in place to each child's centre and shifted back after, so
                // after every block it again holds this node's split; keep each += paired with its
                // -= or later children get the wrong centres.
                split.X -= childNodeSize;
                if (overlapsTop)
                {
                    split.Y -= childNodeSize;
                    // Left/top/front pair with the lower-to-middle t interval on each axis,
                    // right/bottom/back with middle-to-upper. The child is queued only when all
                    // three intervals share a t.
                    if (overlapsFront && kids[LeftTopFront] != null && AnyRangeOverlap(xLowerEntryRange, xMiddleEntryRange, yLowerEntryRange, yMiddleEntryRange, zLowerEntryRange, zMiddleEntryRange))
                    {
                        split.Z -= childNodeSize;

                        // SearchContext copies split, so the shift undone next does not affect the
                        // queued child.
                        queue.Enqueue(new SearchContext(kids[LeftTopFront], ref split, childNodeSize));

                        split.Z += childNodeSize;
                    }

                    if (overlapsBack && kids[LeftTopBack] != null && AnyRangeOverlap(xLowerEntryRange, xMiddleEntryRange, yLowerEntryRange, yMiddleEntryRange, zMiddleEntryRange, zUpperEntryRange))
                    {
                        split.Z += childNodeSize;

                        queue.Enqueue(new SearchContext(kids[LeftTopBack], ref split, childNodeSize));

                        split.Z -= childNodeSize;
                    }

                    split.Y += childNodeSize;
                }
                if (overlapsBottom)
                {
                    split.Y += childNodeSize;
                    if (overlapsFront && kids[LeftBottomFront] != null && AnyRangeOverlap(xLowerEntryRange, xMiddleEntryRange, yMiddleEntryRange, yUpperEntryRange, zLowerEntryRange, zMiddleEntryRange))
                    {
                        split.Z -= childNodeSize;

                        queue.Enqueue(new SearchContext(kids[LeftBottomFront], ref split, childNodeSize));

                        split.Z += childNodeSize;
                    }

                    if (overlapsBack && kids[LeftBottomBack] != null && AnyRangeOverlap(xLowerEntryRange, xMiddleEntryRange, yMiddleEntryRange, yUpperEntryRange, zMiddleEntryRange, zUpperEntryRange))
                    {
                        split.Z += childNodeSize;

                        queue.Enqueue(new SearchContext(kids[LeftBottomBack], ref split, childNodeSize));

                        split.Z -= childNodeSize;
                    }

                    split.Y -= childNodeSize;
                }

                split.X += childNodeSize;
            }

            if (overlapsRight)
            {
                split.X += childNodeSize;
                if (overlapsTop)
                {
                    split.Y -= childNodeSize;
                    if (overlapsFront && kids[RightTopFront] != null && AnyRangeOverlap(xMiddleEntryRange, xUpperEntryRange, yLowerEntryRange, yMiddleEntryRange, zLowerEntryRange, zMiddleEntryRange))
                    {
                        split.Z -= childNodeSize;

                        queue.Enqueue(new SearchContext(kids[RightTopFront], ref split, childNodeSize));

                        split.Z += childNodeSize;
                    }

                    if (overlapsBack && kids[RightTopBack] != null && AnyRangeOverlap(xMiddleEntryRange, xUpperEntryRange, yLowerEntryRange, yMiddleEntryRange, zMiddleEntryRange, zUpperEntryRange))
                    {
                        split.Z += childNodeSize;

                        queue.Enqueue(new SearchContext(kids[RightTopBack], ref split, childNodeSize));

                        split.Z -= childNodeSize;
                    }

                    split.Y += childNodeSize;
                }
                if (overlapsBottom)
                {
                    split.Y += childNodeSize;
                    if (overlapsFront && kids[RightBottomFront] != null && AnyRangeOverlap(xMiddleEntryRange, xUpperEntryRange, yMiddleEntryRange, yUpperEntryRange, zLowerEntryRange, zMiddleEntryRange))
                    {
                        split.Z -= childNodeSize;

                        queue.Enqueue(new SearchContext(kids[RightBottomFront], ref split, childNodeSize));

                        split.Z += childNodeSize;
                    }

                    if (overlapsBack && kids[RightBottomBack] != null && AnyRangeOverlap(xMiddleEntryRange, xUpperEntryRange, yMiddleEntryRange, yUpperEntryRange, zMiddleEntryRange, zUpperEntryRange))
                    {
                        split.Z += childNodeSize;

                        queue.Enqueue(new SearchContext(kids[RightBottomBack], ref split, childNodeSize));

                        split.Z -= childNodeSize;
                    }

                    split.Y -= childNodeSize;
                }

                split.X -= childNodeSize;
            }
        }

        /// <summary>
        /// Tests whether three 1D intervals intersect. Each pair may come in either order and is
        /// sorted first. Intervals touching at one point count as overlapping, e.g.
        /// [1,3],[3,5],[0,9] gives start 3, end 3.
        /// </summary>
        static bool AnyRangeOverlap(double x1, double x2, double y1, double y2, double z1, double z2)
        {
            if (x1 > x2)
            {
                double swap = x1;
                x1 = x2;
                x2 = swap;
            }
            if (y1 > y2)
            {
                double swap = y1;
                y1 = y2;
                y2 = swap;
            }
            if (z1 > z2)
            {
                double swap = z1;
                z1 = z2;
                z2 = swap;
            }

            double start = x1;
            if (y1 > start)
                start = y1;
            if (z1 > start)
                start = z1;

            double end = x2;
            if (y2 < end)
                end = y2;
            if (z2 < end)
                end = z2;

            return start <= end;
        }

        /// <summary>
        /// A class, so each enqueued context owns its own split copy; the ref passed to
        /// QueueRelevantChildren changes that copy, which is restored before return.
        /// </summary>
        private class SearchContext
        {
            public Octree node;
            public WideVector3 split;
            public double childNodeSize;

            public SearchContext(Octree node, ref WideVector3 split, double childNodeSize)
            {
                this.node = node;
                this.split = split;
                this.childNodeSize = childNodeSize;
            }
        }


        /// <summary>
        /// Screens all nodes that overlap the volume supplied
        /// </summary>
        /// <param name="searchBox"></param>
        /// <param name="maxSize"></param>
        /// <param name="splitOrigin"></param>
        /// <returns></returns>
        protected IEnumerable<Octree> GetNodesCovering(WideRange3 searchBox, double maxSize, WideVector3 splitOrigin)
        {
            // Yields every reached node, including ones with null fruit, for callers that want the
            // nodes themselves.
            var search = new BBox() { box = searchBox };
            Queue<SearchContext> queue = new Queue<SearchContext>();

            queue.Enqueue(new SearchContext(this, ref splitOrigin, maxSize));
            int seeks = 0;

            do
            {
                SearchContext context = queue.Dequeue();
                Octree node = context.node;

                seeks++;
                yield return node;

                // The box is tested against each node's split plane only, not the node's outer
                // faces, so a box beyond the root still reaches the edge children on its side.
                node.QueueRelevantChildren(queue, ref context.split, context.childNodeSize, search);
            }
            while (queue.Count > 0);
        }

        protected IEnumerable<Object> GetContentsOfNodesCovering(WideRange3 searchBox, double maxSize, WideVector3 splitOrigin)
        {
            var search = new BBox() { box = searchBox };
            Queue<SearchContext> queue = new Queue<SearchContext>();

            queue.Enqueue(new SearchContext(this, ref splitOrigin, maxSize));
            int seeks = 0;

            do
            {
                SearchContext context = queue.Dequeue();
                Octree node = context.node;

                seeks++;

                // Return everything overlapping

                if (node.fruit != null)
                    foreach (Object o in node.fruit)
                        yield return o;

                // Each node's fruit is returned whole, so items outside the search box can appear;
                // callers must test their own boxes.
                node.QueueRelevantChildren(queue, ref context.split, context.childNodeSize, search);
            }
            while (queue.Count > 0);
        }

        /// <summary>
        /// A child is enqueued if the box reaches its side of the split on all three axes. Boxes
        /// touching the split from above also count as low, per TestOverlaps.
        /// </summary>
        private void QueueRelevantChildren(Queue<SearchContext> queue, ref WideVector3 split, double childNodeSize, BBox search)
        {
            if (kids == null)
                return;


            bool overlapsLeft, overlapsRight, overlapsTop, overlapsBottom, overlapsFront, overlapsBack;
            search.TestOverlaps(in split, out overlapsLeft, out overlapsRight, out overlapsTop, out overlapsBottom, out overlapsFront, out overlapsBack);

            // Recurse into the child nodes whose region overlaps with the search box
            childNodeSize*=0.5; // It's going to be littler when we split

            if (overlapsLeft)
            {
                split.X -= childNodeSize;
                if (overlapsTop)
                {
                    split.Y -= childNodeSize;
                    if (overlapsFront && kids[LeftTopFront] != null)
                    {
                        split.Z -= childNodeSize;
                        queue.Enqueue(new SearchContext(kids[LeftTopFront], ref split, childNodeSize));
                        split.Z += childNodeSize;
                    }
                    if (overlapsBack && kids[LeftTopBack] != null)
                    {
                        split.Z += childNodeSize;
                        queue.Enqueue(new SearchContext(kids[LeftTopBack], ref split, childNodeSize));
                        split.Z -= childNodeSize;
                    }
                    split.Y += childNodeSize;
                }
                if (overlapsBottom)
                {
                    split.Y += childNodeSize;
                    if (overlapsFront && kids[LeftBottomFront] != null)
                    {
                        split.Z -= childNodeSize;
                        queue.Enqueue(new SearchContext(kids[LeftBottomFront], ref split, childNodeSize));
                        split.Z += childNodeSize;
                    }
                    if (overlapsBack && kids[LeftBottomBack] != null)
                    {
                        split.Z += childNodeSize;
                        queue.Enqueue(new SearchContext(kids[LeftBottomBack], ref split, childNodeSize));
                        split.Z -= childNodeSize;
                    }
                    split.Y -= childNodeSize;
                }
                split.X += childNodeSize;
            }
            if (overlapsRight)
            {
                split.X += childNodeSize;
                if (overlapsTop)
                {
                    split.Y -= childNodeSize;
                    if (overlapsFront && kids[RightTopFront] != null)
                    {
                        split.Z -= childNodeSize;
                        queue.Enqueue(new SearchContext(kids[RightTopFront], ref split, childNodeSize));
                        split.Z += childNodeSize;
                    }
                    if (overlapsBack && kids[RightTopBack] != null)
                    {
                        split.Z += childNodeSize;
                        queue.Enqueue(new SearchContext(kids[RightTopBack], ref split, childNodeSize));
                        split.Z -= childNodeSize;
                    }
                    split.Y += childNodeSize;
                }
                if (overlapsBottom)
                {
                    split.Y += childNodeSize;
                    if (overlapsFront && kids[RightBottomFront] != null)
                    {
                        split.Z -= childNodeSize;
                        queue.Enqueue(new SearchContext(kids[RightBottomFront], ref split, childNodeSize));
                        split.Z += childNodeSize;
                    }
                    if (overlapsBack && kids[RightBottomBack] != null)
                    {
                        split.Z += childNodeSize;
                        queue.Enqueue(new SearchContext(kids[RightBottomBack], ref split, childNodeSize));
                        split.Z -= childNodeSize;
                    }
                    split.Y -= childNodeSize;
                }
                split.X -= childNodeSize;
            }
        }

       

        /// <summary>
        /// Skips only subtrees whose cells lie wholly within minDistance of from; the root's own
        /// fruit and the fruit of any visited node are returned untested.
        /// </summary>
        protected IEnumerable<Object> GetContentsOfNodesFarFrom(WideVector3 from, double minDistance, double maxSize, WideVector3 splitOrigin)
        {
            Queue<SearchContext> queue = new Queue<SearchContext>();
            queue.Enqueue(new SearchContext(this, ref splitOrigin, maxSize));
            int seeks = 0;

            do
                {
                    SearchContext context = queue.Dequeue();
                    Octree node = context.node;

                    seeks++;
                if (node.fruit != null)
                    foreach (Object o in node.fruit)
                        yield return o;

                node.QueueRelevantChildrenFurthest(queue, ref context.split, context.childNodeSize, in from, minDistance);
            }
            while (queue.Count > 0);
        }

        /// <summary>
        /// Queues each child whose furthest corner is at least minDistance from the point, so every
        /// child that may hold something that far away is kept.
        /// </summary>
        /// <summary>
        /// Distance from a point to the furthest corner of the cube with the given centre and
        /// half-width.
        /// </summary>
        protected static double DistanceToFurthestPoint(in WideVector3 from, in WideVector3 centre, double halfWidth)
        {
            double dx = Math.Abs(from.X - centre.X) + halfWidth;
            double dy = Math.Abs(from.Y - centre.Y) + halfWidth;
            double dz = Math.Abs(from.Z - centre.Z) + halfWidth;
            return Math.Sqrt(dx * dx + dy * dy + dz * dz);
        }

        private void QueueRelevantChildrenFurthest(Queue<SearchContext> queue, ref WideVector3 split, double childNodeSize, in WideVector3 from, double minDistance)
        {



            if (kids == null)
                return;

            childNodeSize *= 0.5; // It's going to be littler when we split

            // split walks through all eight child centres in turn by in-place shifts; the net
            // change is zero by the end, and every step's pairing matters.
            split.X -= childNodeSize; split.Y -= childNodeSize;
            if (kids[LeftTopFront] != null)
            {
                split.Z -= childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[LeftTopFront], ref split, childNodeSize));

                split.Z += childNodeSize;
            }
            if (kids[LeftTopBack] != null)
            {
                split.Z += childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[LeftTopBack], ref split, childNodeSize));

                split.Z -= childNodeSize;
            }
            // Two steps on Y move from the top children's centre (split - half) to the bottom
            // ones' (split + half).
            split.Y += childNodeSize; split.Y += childNodeSize;
            if (kids[LeftBottomFront] != null)
            {
                split.Z -= childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[LeftBottomFront], ref split, childNodeSize));

                split.Z += childNodeSize;
            }
            if (kids[LeftBottomBack] != null)
            {
                split.Z += childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[LeftBottomBack], ref split, childNodeSize));

                split.Z -= childNodeSize;
            }
            split.Y -= childNodeSize;
            // From the bottom-left centre: Y back to split, X moves two steps to the right
            // children, then Y is set for the top children.
            split.X += childNodeSize; split.X += childNodeSize; split.Y -= childNodeSize;

            if (kids[RightTopFront] != null)
            {
                split.Z -= childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[RightTopFront], ref split, childNodeSize));

                split.Z += childNodeSize;
            }
            if (kids[RightTopBack] != null)
            {
                split.Z += childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[RightTopBack], ref split, childNodeSize));

                split.Z -= childNodeSize;
            }
            split.Y += childNodeSize; split.Y += childNodeSize;

            if (kids[RightBottomFront] != null)
            {
                split.Z -= childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[RightBottomFront], ref split, childNodeSize));

                split.Z += childNodeSize;
            }
            if (kids[RightBottomBack] != null)
            {
                split.Z += childNodeSize;

                if (DistanceToFurthestPoint(in from, in split, childNodeSize) >= minDistance)
                    queue.Enqueue(new SearchContext(kids[RightBottomBack], ref split, childNodeSize));

                split.Z -= childNodeSize;
            }
            split.Y -= childNodeSize;
            // Here split is back at this node's centre, as the caller expects.
            split.X -= childNodeSize;
        
        }

        /// <summary>
        /// Pre-order enter, post-order exit on each node, kids in index order. fruit may be passed
        /// as null for nodes that never received any.
        /// </summary>
        protected void DepthFirstCallbacks(Action<List<Object>,int> enter, Action<List<Object>, int> exit, int depth)
        {
            // Call our action on this node (method "node is in the tree at depth 0")

            if (enter != null) enter(fruit, depth);

            //Call it for our kids "node is in the tree at depth 1"
            if (kids != null)
                foreach (Octree kid in kids)
                    if (kid != null)
                    {
                        kid.DepthFirstCallbacks(enter, exit, depth + 1);
                    }

            if (exit != null) exit(fruit, depth);
        }




        /// <summary>
        /// Side bits of a child index: Left/Top/Front are 0; Right, Bottom and Back set bits 1, 2
        /// and 4.
        /// </summary>
        private const int Left = 0;
        private const int Top = 0;
        private const int Front = 0;

        private const int Right = 1;

        private const int Bottom = 2;

        private const int Back = 4;
    


        /// <summary>
        /// The sums of the side bits above; FindPlaceForBBox builds the same index from which +=.
        /// </summary>
        private const int LeftTopFront = 0;
        private const int RightTopFront = 1;
        private const int LeftBottomFront = 2;
        private const int RightBottomFront = 3;
        private const int LeftTopBack = 4;
        private const int RightTopBack = 5;
        private const int LeftBottomBack = 6;
        private const int RightBottomBack = 7;



    }

    partial class RootOctree : Octree
    {
        /// <summary>
        /// Half-width of the root's children, passed to the first FindPlaceForBBox call.
        /// </summary>
        double maxSize;
        WideVector3 splitOrigin;
        WideRange3 bbox; // The actual extents of the octree.

     
        /// <summary>
        /// With maxSize 0 every split offset is 0, so all descents stay on the origin until EndPlan
        /// sets the size from the planned box.
        /// </summary>
        public RootOctree()
        {
            // Start out empty
            maxSize = 0;
            splitOrigin = new WideVector3(0,0,0);
            bbox = WideRange3.Empty;
        }

        /// <summary>
        /// Grows the planned extent only; nothing already added is moved, so planning must come
        /// before adding items.
        /// </summary>
        public void PlanExtent(in Vector3 pos)
        {
            bbox.X.Include(pos.X);
            bbox.Y.Include(pos.Y);
            bbox.Z.Include(pos.Z);
        }

        public void PlanExtent(in WideVector3 pos)
        {
            bbox.Include(pos);
        }

        public void PlanExtent(in WideRange3 range)
        {
            bbox.Include(range);
        }

        /// <summary>
        /// Ends planning: the root becomes the cube around the planned box, centred on it.
        /// </summary>
        public void EndPlan()
        {
            if (bbox.IsEmpty) return;
            splitOrigin = bbox.Mid;
            maxSize = Math.Max(bbox.X.Size, Math.Max(bbox.Y.Size, bbox.Z.Size)) * 0.5;
            var half = new WideVector3(maxSize, maxSize, maxSize);
            bbox = new WideRange3(new List<WideVector3> { splitOrigin - half, splitOrigin + half });
        }

        public WideRange3 BoundingCube { get { return bbox; } }

        /// <summary>
        /// Flat point set: the box is zero-thick in Z at the given height.
        /// </summary>
        public RootOctree(System.Collections.Generic.List<WideVector2> points, double z)
        {
            var r = new WideRange2(points);
            bbox = new WideRange3() { X = r.X, Y = r.Y, Z = new WideRange1(z) };
            EndPlan();
        }
        public RootOctree(System.Collections.Generic.List<WideVector3> points)
        {

            bbox = new WideRange3(points);

            EndPlan();
        }

        /// <summary>
        /// Returns the node an item with this box would go to, creating it and its fruit list if
        /// missing, so the caller can call AddFruitHere on it. The same box must later be used to
        /// remove.
        /// </summary>
        public Octree FindOrCreateNodeFor(in WideRange3 itemBox)
        {
            var box = new BBox() { box = itemBox };
            var found = this.FindPlaceForBBox(splitOrigin, maxSize, box, 0);
            EnsureFruitList(found);
 
            return found;
        }




        public void AddItem(Object item, in WideRange3 itemBox)
        {
            var box = new BBox() { box = itemBox };
            AddSomewhere(item, in splitOrigin, maxSize, box);            
        }

        public void RemoveItem(Object item, in WideRange3 itemBox)
        {
            var box = new BBox() { box = itemBox };
            FindAndRemove(item, in splitOrigin, maxSize, box);
        }

        /// <summary>
        /// Returns every node that overlaps the line, even if the node does not contain the line (quite literally a supremum intersection here, although we arrive on-line)
        /// </summary>
        /// <param name="linePos"></param>
        /// <param name="lineDir"></param>
        /// <returns></returns>
        public IEnumerable<Object> GetContentsOfNodesIncludingLine(in WideVector3 linePos, in WideVector3 lineDir)
        {
            return GetContentsOfNodesIncludingLine(linePos, lineDir, maxSize, splitOrigin);
        }

        /// <summary>
        /// Returns every fruit that overlaps this box (could be more than those that actually do, if collided with the node itself)
        /// </summary>
        /// <param name="range"></param>
        /// <returns></returns>
        public IEnumerable<Object> GetContentsOfNodesCovering(in WideRange3 range)
        {
            return GetContentsOfNodesCovering(range, maxSize, splitOrigin);
        }
        public IEnumerable<Octree> GetNodesCovering(WideRange3 range)
        {
            return GetNodesCovering(range, maxSize, splitOrigin);
        }

        public IEnumerable<Object> GetContents()
        {
            // Passing the planned box reaches every node wholly in it; items added outside that
            // box may be missed.
            return GetContentsOfNodesCovering(bbox, maxSize, splitOrigin);
        }

        public IEnumerable<Object> GetContentsOfNodesFarFrom(in WideVector3 from, double minDistance)
        {
            return GetContentsOfNodesFarFrom(from,minDistance, maxSize, splitOrigin);
        }

        public void  DepthFirstCallbacks(Action<List<Object>,int> enter, Action<List<Object>, int> exit = null)
        {
            DepthFirstCallbacks(enter, exit, 0);
        }
    }

    /// <summary>
    /// Width / Height in double; a zero height gives infinity or NaN rather than throwing.
    /// </summary>
    static class SizeExtensionMethods
    {
        public static double AspectRatio(this System.Drawing.Size value)
        {
            return (double)value.Width / value.Height;
        }
    }

}

/*
 * Turns one face, made of bounds that each carry a loop of points, into flat geometry for
 * rendering. AppendPointsTo first asks GetNormal for a face normal and for the loop points that
 * normal came from, preferring the outer bound. If the face has a single bound and that loop still
 * has three or more points after RemoveColinearPointsFromLoop, it becomes one polygon face.
 * Otherwise every bound goes through the render context's tessellator and comes back as a triangle
 * soup. The static counter timesNoPoints is shared by all faces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MiviVan.IFC2x3
{
    using Apex;

    [ApexResource(ClassID.IfcFace)]
    public class IfcFace : IfcTopologicalRepresentationItem
    {
        public const string TypeName = "IFCFACE";

        [ApexResource(301)]
        public IfcFaceBound[] Bounds
        {
            get { return FlatChilds<IfcFaceBound>().ToArray(); }
        }

        /// <summary>
        /// ParentTypes returns this one static array for every face, so a change to its contents
        /// would affect all faces.
        /// </summary>
        private static Type[] parentTypes = new Type[] { typeof(IfcConnectedFaceSet) };
        public override Type[] ParentTypes
        {
            get { return parentTypes; }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // Sub-nodes are compressed only when the caller passes compress, whereas a connected
            // face set always compresses.
            if (compress)
                CompressSubNodes(this);
        }

        // need at least 3 points to determine a normal, returns (0,0,1) if debatable
        private WideVector3 GetNormal(RenderContext context, out IfcFaceBound usedBound, out WideVector3[] points)
        {
            // The first outer bound wins, and its normal is taken as is, even when UnitNormal
            // gives NaN. Without an outer bound, the first bound whose normal has a numeric X is
            // used. An Orientation of false flips the normal. When no bound qualifies, usedBound
            // and points are null and (0,0,1) is returned.
            var bounds = Bounds;
            var outerBound = bounds.OfType<IfcFaceOuterBound>().FirstOrDefault();
            if (outerBound != null)
            {
                points = outerBound.Bound.GetLoopPoints(context);
                var normalOut = IfcFaceBound.UnitNormal(points);
                if (!outerBound.Orientation)
                    normalOut = -normalOut;
                usedBound = outerBound;
                return normalOut;
            }
            // otherwise anything
            foreach (var bound in bounds)
            {
                points = bound.Bound.GetLoopPoints(context);
                var normal = IfcFaceBound.UnitNormal(points);
                if (!double.IsNaN(normal.X))
                {
                    if (!bound.Orientation)
                        normal = -normal;
                    usedBound = bound;
                    return normal;
                }
            }
            usedBound = null;
            points = null;
            return new WideVector3(0, 0, 1);
        }

        /// <summary>
        /// Removes the points that lie on the straight line through their neighbours, repeated
        /// points included; with wraps the first and last points count as neighbours too.
        /// </summary>
        /// <returns>true when at least three points are left.</returns>
        internal static bool RemoveColinearPointsFromLoop(ref WideVector3[] points, bool wraps)
        {
            // A null loop returns false and leaves points null, which is how AppendPointsTo skips
            // the single-polygon path when GetNormal found no bound.
            if (points == null)
                return false;
            var kept = new List<WideVector3>(points);
            // The loop stops once fewer than three points remain, so a loop is never thinned below
            // a triangle. Wrapping indices make index 0 look back at the last point.
            for (int i = 0; i < kept.Count && kept.Count >= 3; i++)
            {
                // Without wraps, the first and last points are never removed because they have
                // only one neighbour.
                if (!wraps && (i == 0 || i == kept.Count - 1))
                    continue;
                var before = kept[i] - kept[(i + kept.Count - 1) % kept.Count];
                var after = kept[(i + 1) % kept.Count] - kept[i];
                // This is the squared sine of the turn angle held against 1e-12. A repeated point
                // makes one vector zero, so both sides are 0 and the point goes. Example:
                // (0,0),(1,0),(2,0),(2,1) at i=1 gives before=(1,0), after=(1,0), cross 0, so
                // (1,0) is removed.
                if (WideVector3.Cross(before, after).LengthSquared <= 1e-12 * before.LengthSquared * after.LengthSquared)
                {
                    // After the removal i becomes i-1 once the loop increments it, or 0 when i was
                    // 0.
                    kept.RemoveAt(i);
                    // The neighbours of the removed point are looked at again.
                    i = Math.Max(-1, i - 2);
                }
            }
            points = kept.ToArray();
            return points.Length >= 3;
        }

        internal void AppendPointsTo(RenderContext context, List<FlatGeometry> faceList, uint faceColour)
        {
            var ddc = context.DDC;
            // can only provide the outer normal if the bounds are not wildly wrong
            var normal = GetNormal(context, out IfcFaceBound usedBound, out WideVector3[] loopPoints);
            // Closing the previous entry's smoothing group keeps this face from being smoothed
            // together with the face before it.
            if (faceList.Any())
                faceList.Last().EndSmoothingGroup();
            var bounds = Bounds;
            // A true result implies loopPoints was non-null, so usedBound is set here. The ref
            // call also leaves the thinned loop in loopPoints for the tessellated path below.
            if (RemoveColinearPointsFromLoop(ref loopPoints, true) && bounds.Length == 1)
            {
                Apex.Geometry.LoopyFace lf;
                // A bound with Orientation true is added with its points reversed; false keeps
                // their order.
                if (usedBound.Orientation)
                    lf = new Geometry.LoopyFace(loopPoints.Reverse().ToList(), null) { Colour = faceColour };
                else
                    lf = new Geometry.LoopyFace(loopPoints.ToList(), null) { Colour = faceColour };
                lf.EndSmoothingGroup();
                faceList.Add(lf);
                return;
            }
            var tri = new FlatTriangleSoup(true, 9);
            uint windingModulo = 0x64;
            var noPoints = 0;
            // The tessellator gets the face normal. Bounds with Orientation true are fed first,
            // then those with false. Only the bound GetNormal used receives the thinned
            // loopPoints; the others get null.
            ddc.dc.StartTess3(windingModulo, 0, false, normal);
            {
                foreach (var bound in bounds.Where(bound => bound.Orientation))
                {
                    // This compares references. When GetNormal found no bound, usedBound is null,
                    // so no bound counts as the outer one.
                    bool outer = bound == usedBound;
                    if (bound.AddFlatGeometry(context, outer ? loopPoints : null) == 0)
                        noPoints++;
                }
                foreach (var bound in bounds.Where(bound => !bound.Orientation))
                {
                    bool outer = bound == usedBound;
                    if (bound.AddFlatGeometry(context, outer ? loopPoints : null) == 0)
                        noPoints++;
                }
            }

            // Counts faces with at least one bound that added no points, stopping at 50.
            if (noPoints > 0 && timesNoPoints < 50)
            {
                timesNoPoints++;
            }

            // EndTess writes the tessellated triangles into tri. That soup is then coloured with
            // faceColour and appended as the face's entry.
            ddc.dc.EndTess(tri);

            tri.EndSmoothingGroup();
            tri.FillWithColour(faceColour);
            faceList.Add(tri);
        }
        static int timesNoPoints;
    }
}

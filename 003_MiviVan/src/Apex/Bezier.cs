/*
 * Splits and flattens Bézier curves of any degree using de Casteljau steps, and draws them into a
 * display list. RecursiveDrawBezier turns the curve into a polyline through FlattenBezier.
 * FlattenBezier keeps its points in a doubly linked list, and RecursiveCalculateBezier inserts
 * midpoints by halving the curve until each piece is within flatness of its chord. NoddyDrawBezier
 * instead samples the curve at fixed steps of t and dots each point.
 */
using MiviVan;
using static Apex.Plan;
using System;
using System.Drawing;

namespace Apex
{
    internal partial class Bezier
    {
        /// <summary>
        /// One de Casteljau step: n points become n-1, each lying t of the way from a point to its
        /// neighbour. Repeating the step until one point is left gives the curve point at t. An
        /// empty array makes length -1, and the allocation throws.
        /// </summary>
        public static WideVector4[] DerivativeBezier(WideVector4[] points, double t)
        {
            int length = points.Length - 1;
            WideVector4[] results = new WideVector4[length];
            for (int i = 0; i < length; i++)
                results[i] = points[i].Lerp(in points[i + 1], t);
            return results;
        }
        private static Vector2[] DerivativeBezier(Vector2[] points, float t)
        {
            int length = points.Length - 1;
            Vector2[] results = new Vector2[length];
            for (int i = 0; i < length; i++)
                results[i] = points[i].Lerp(points[i+1], t);
            return results;
        }
        /// <summary>
        /// At each level of reduction, the first point is the next control point of the piece
        /// before tSplit and the last point is the next control point of the piece after it. Both
        /// halves have as many points as the input and share the point at tSplit. For a cubic, the
        /// levels hold 3, 2 and 1 points.
        /// </summary>
        private static void SplitBezier(Vector2[] controlPoints, float tSplit, out Vector2[] preCurve, out Vector2[] postCurve)
        {
            int count = controlPoints.Length;
            preCurve = new Vector2[count];
            postCurve = new Vector2[count];
            Vector2[] derivatives = controlPoints;
            preCurve[0] = controlPoints[0];
            postCurve[count-1] = controlPoints[count-1];
            for (int i = 1; i < count; i++)
            {
                derivatives = DerivativeBezier(derivatives, tSplit);
                preCurve[i] = derivatives[0];
                postCurve[count - 1 - i] = derivatives[derivatives.Length - 1];
            }
        }
        /// <summary>
        /// After cutting at tFrom, the right half runs over [tFrom, 1] rescaled to [0, 1], so tTo
        /// maps to (tTo - tFrom) / (1 - tFrom). For example, tFrom 0.2 and tTo 0.6 give a second
        /// cut at 0.4 / 0.8 = 0.5.
        /// </summary>
        private static Vector2[] SplitBezier(Vector2[] controlPoints, float tFrom, float tTo)
        {
            if (tFrom == 0)
            {
                SplitBezier(controlPoints, tTo, out Vector2[] preCurve, out _);
                return preCurve;
            }
            SplitBezier(controlPoints, tFrom, out _, out Vector2[] rightHalf);
            if (tTo == 1)
                return rightHalf;
            SplitBezier(rightHalf, (tTo - tFrom) / (1 - tFrom), out Vector2[] middlePart, out _);
            return middlePart;
        }
        /// <summary>
        /// When drawControls is set, each control point is drawn as a green circle of radius 5; the
        /// flattened curve is then placed as one polyline in the given colour.
        /// </summary>
        private static void RecursiveDrawBezier(DDC ddc, DisplayList dList, Vector2[] controlPoints, uint colour, bool drawControls)
        {
            if (drawControls)
            {
                ddc.Colour(Color.LawnGreen);
                foreach (Vector2 controlPoint in controlPoints)
                    dList.PlaceCircle(controlPoint, 5, CircleType.SolidLate, 0, 2 * (float)Math.PI, 0);
            }
            ddc.Colour(colour);
            Vector2[] optPolyLine = FlattenBezier(controlPoints);
            dList.PlacePolyLine(optPolyLine);
        }
        private class LinkedVector2
        {
            public LinkedVector2 prev, next;
            public Vector2 pos;
            public LinkedVector2(Vector2 pos)
            {
                this.pos = pos;
                prev = next = null;
            }
        }
        /// <summary>
        /// Starts the list with the two end points linked and lets the recursion insert points
        /// between them. It counts them in nPoints, so the array can be sized exactly before the
        /// list is walked.
        /// </summary>
        private static Vector2[] FlattenBezier(Vector2[] controlPoints)
        {
            LinkedVector2 start = new LinkedVector2(controlPoints[0]);
            start.next = new LinkedVector2(controlPoints[controlPoints.Length - 1]);

            int nPoints = 2;
            RecursiveCalculateBezier(controlPoints, start, ref nPoints);

            Vector2[] result = new Vector2[nPoints];
            int ix = 0;
            for (LinkedVector2 p = start; p != null; p = p.next)
                result[ix++] = p.pos;

            return result;
        }
        /// <summary>
        /// The curve's point at t (repeated de Casteljau steps), also left in lastPoint.
        /// </summary>
        private static Vector2 Evaluate2DBezier(Vector2[] controlPoints, float t, ref Vector2 lastPoint)
        {
            Vector2[] level = controlPoints;
            while (level.Length > 1)
                level = DerivativeBezier(level, t);
            lastPoint = level[0];
            return lastPoint;
        }

        /// <summary>Largest distance of an inner control point from the chord that still counts as straight.</summary>
        const float flatness = 0.25f;

        /// <summary>
        /// Inserts points of the curve (which runs from start to start.next) between those two,
        /// halving it until each piece's control points lie within flatness of its chord.
        /// </summary>
        private static void RecursiveCalculateBezier(Vector2[] controlPoints, LinkedVector2 start, ref int nPoints, int depth = 0)
        {
            // When the chord has zero length, the distance from the shared end point is used in
            // place of the distance to the line.
            var chord = new Line2(controlPoints[0], controlPoints[controlPoints.Length - 1]);
            bool flat = true;
            for (int i = 1; i < controlPoints.Length - 1 && flat; i++)
                flat = (chord.Length == 0 ? controlPoints[i].DistanceTo(controlPoints[0]) : chord.PointLineDistance(controlPoints[i])) <= flatness;
            // The depth cap of 16 ends the halving even for a piece that never becomes flat, so at
            // most 2^16 - 1 points are inserted.
            if (flat || depth >= 16)
                return;
            SplitBezier(controlPoints, 0.5f, out Vector2[] preCurve, out Vector2[] postCurve);
            // postCurve[0] is the curve point at t = 0.5. It is linked between start and its
            // successor, then the first half fills the gap from start to mid and the second half
            // fills the gap from mid to the old successor.
            var mid = new LinkedVector2(postCurve[0]) { prev = start, next = start.next };
            if (start.next != null) start.next.prev = mid;
            start.next = mid;
            nPoints++;
            RecursiveCalculateBezier(preCurve, start, ref nPoints, depth + 1);
            RecursiveCalculateBezier(postCurve, mid, ref nPoints, depth + 1);
        }

        private static void NoddyDrawBezier(DDC ddc, DisplayList dList, Vector2[] controlPoints, uint colour, bool drawControls)
        {
            if (drawControls)
            {
                ddc.Colour(Color.LawnGreen);
                foreach (Vector2 controlPoint in controlPoints)
                    dList.PlaceCircle(controlPoint, 5, CircleType.SolidLate, 0, 2 * (float)Math.PI, 0);
            }
            ddc.Colour(colour);
            Vector2 lastPoint = new Vector2();
            // Samples t from 0 upwards in steps of 0.02 while it is below 1, dotting each curve
            // point with a radius-1 circle.
            for (float t = 0; t < 1; t += 0.02f)
            {
                Vector2 point = Evaluate2DBezier(controlPoints, t, ref lastPoint);
                dList.PlaceCircle(point, 1, CircleType.SolidLate, 0, 2 * (float)Math.PI, 0);
            }
        }
    }
}

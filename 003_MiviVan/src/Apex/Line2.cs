using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Apex
{
    /// <summary>
    /// Represents a line in 2D space.
    /// </summary>
    public partial struct Line2
    {  
        /// <summary>
        /// Gets the delta X coordinate.
        /// </summary>
        public float DeltaX => this.End.X -this.Start.X;

        /// <summary>
        /// Gets the delta Y coordinate.
        /// </summary>
        public float DeltaY => this.End.Y - this.Start.Y;

        /// <summary>
        /// The start of the line.
        /// </summary>
        public Vector2 Start;

        /// <summary>
        /// The end of the line.
        /// </summary>
        public Vector2 End;

        /// <summary>
        /// Initializes a new instance of the Line2 class.
        /// </summary>
        /// <param name="s">The starting point of the line.</param>
        /// <param name="e">The ending point of the line.</param>
        public Line2(in Vector2 s, in Vector2 e) { Start = s; End = e; }

        /// <summary>
        /// Indicates if this instance and the given instance of the line are parallel.
        /// </summary>
        /// <param name="line2">The line to check for parallelism.</param>
        /// <param name="radiansEpsilon">The accepted epsilon in radians.</param>
        /// <returns>True if the lines are parallel, otherwise false.</returns>
        public bool IsParallelWith(in Line2 line2, double radiansEpsilon)
        {
            // Each direction is folded into 0..π so that opposite directions compare as the same
            // line.
            var angle = System.Math.Atan2(DeltaY, DeltaX);

            if (angle < 0) { angle += System.Math.PI; }

            var line2Angle = System.Math.Atan2(line2.DeltaY, line2.DeltaX);

            if (line2Angle < 0) { line2Angle += System.Math.PI; }

            var diff = System.Math.Abs(line2Angle - angle);
            // Angles near 0 and near π describe nearly the same direction, so the difference is
            // taken the short way round; e.g. 0.01 and 3.13 give about 0.0216.
            if (diff > System.Math.PI / 2) { diff = System.Math.PI - diff; }

            return diff < radiansEpsilon;
        }

        /// <summary>
        /// Gets whether or not this line is horizontal.
        /// </summary>
        /// <param name="epsilon">The accepted epsilon for comparison.</param>
        /// <returns>True if this instance is horizontal, otherwise false.</returns>
        public bool IsHorizontal(double epsilon) { return  System.Math.Abs( DeltaY) < epsilon; }

        /// <summary>
        /// Gets whether or not this line is vertical.
        /// </summary>
        /// <param name="epsilon">The accepted epsilon for comparison.</param>
        /// <returns>True if this instance is vertical, otherwise false.</returns>
        public bool IsVertical(double epsilon) { return System.Math.Abs(DeltaX) < epsilon; }

        public double LengthSquared => (double)DeltaX * DeltaX + (double)DeltaY * DeltaY;

        public double Length => Math.Sqrt(LengthSquared);

        /// <summary>
        /// Distance of p from the infinite line, positive on the left (counter-clockwise) side; the
        /// distance to Start for a zero-length line.
        /// </summary>
        public double SignedPointLineDistance(in Vector2 p)
        {
            double length = Length;
            if (length == 0) return Math.Sqrt((p.X - Start.X) * (double)(p.X - Start.X) + (p.Y - Start.Y) * (double)(p.Y - Start.Y));
            return (DeltaX * (double)(p.Y - Start.Y) - DeltaY * (double)(p.X - Start.X)) / length;
        }

        public double PointLineDistance(in Vector2 p) => Math.Abs(SignedPointLineDistance(p));

        /// <summary>
        /// Gets the angle of the line with the X axis.
        /// </summary>
        public static double AngleX(in Line2 line)
        {
            var length = line.Length;
            if (length == 0) { return 0.0; }

            // Acos gives 0..π, so lines going up and lines going down at the same slope both give
            // a positive angle. A zero-length line returns 0.
            return System.Math.Acos(line.DeltaX / length);
        }

        /// <summary>
        /// Indicates if the given <see cref="Vector2"/> is a point on the given line.
        /// </summary>
        /// <param name="line">The line to test for containment.</param>
        /// <param name="p">The point to test for containment.</param>
        /// <param name="checkSegment">When testing for intersection, should we require the point has X and Y values between the ranges in the line's definition.</param>
        /// <param name="epsilon"> threshold for the distance between the line and the point.</param>
        /// <returns>
        /// True if the point is on the line, otherwise false.
        /// </returns>
        public static bool PointOnLine(in Line2 line, in Vector2 p, bool checkSegment,double epsilon)
        {
            if (checkSegment)
            {
                // The epsilon grows the box, so points within epsilon of an end, and points on an
                // axis-aligned segment, pass this check.
                if (p.X < System.Math.Min(line.Start.X, line.End.X) - epsilon
                    || p.X > System.Math.Max(line.Start.X, line.End.X) + epsilon)
                {
                    return false;
                }
                if (p.Y < System.Math.Min(line.Start.Y, line.End.Y) - epsilon
                    || p.Y > System.Math.Max(line.Start.Y, line.End.Y) + epsilon)
                {
                    return false;
                }
            }

            return line.PointLineDistance(p) < epsilon;
        }

        /// <summary>
        /// Indicates if the given <see cref="Line2"/> is on the other given line.
        /// </summary>
        /// <param name="line1">The first line.</param>
        /// <param name="line2">The second line.</param>
        /// <returns>True if the given line segment is on the other given line, otherwise false.</returns>
        public static bool LineOnLine(in Line2 line1, in Line2 line2,double epsilon)
        {
            // not parallel
            if (line1.IsParallelWith(line2, 0.01) == false)
            {
                return false;
            }

            // at least one end point lies on the other segment
            return PointOnLine(line1, line2.Start, true, epsilon)
                || PointOnLine(line1, line2.End, true, epsilon)
                || PointOnLine(line2, line1.Start, true, epsilon)
                || PointOnLine(line2, line1.End, true, epsilon);
        }

        /// <summary>
        /// Calculates the intersection between two <see cref="Line2"/> instances.
        /// </summary>
        /// <param name="line1">The first line.</param>
        /// <param name="line2">The second line.</param>
        /// <param name="checkSegment">When testing for intersection, should we require the point has X and Y values between the ranges in the line's definition.</param>
        /// <returns>Null if there is no intersection, the <see cref="Vector2"/> when there is an intersection.</returns>
        public static Vector2? Intersection(in Line2 line1, in Line2 line2,bool checkSegment)
        {
            return Intersection(line1, line2, checkSegment, checkSegment);
        }

        /// <summary>
        /// Calculates the intersection between two <see cref="Line2"/> instances.
        /// </summary>
        /// <param name="line1">The first line.</param>
        /// <param name="line2">The second line.</param>
        /// <param name="checkSeg1">Whether the point must lie within the first segment's ranges.</param>
        /// <param name="checkSeg2">Whether the point must lie within the second segment's ranges.</param>
        /// <returns>Null if there is no intersection, the <see cref="Vector2"/> when there is an intersection.</returns>
        public static Vector2? Intersection(in Line2 line1, in Line2 line2, bool checkSeg1, bool checkSeg2)
        {
            var ps1 = line1.Start.X;
            var pe1 = line1.End.X;

            var ps2 = line2.Start.X;
            var pe2 = line2.End.X;

            var ps1y = line1.Start.Y;
            var pe1y = line1.End.Y;

            var ps2y = line2.Start.Y;
            var pe2y = line2.End.Y;

            // This is the cross product of the two directions, and it is 0 for parallel or
            // degenerate lines. Only exact zero is rejected, so nearly parallel lines can give
            // very distant points.
            var denominator = ((ps1 - pe1) * (ps2y - pe2y)) - ((ps1y - pe1y) * (ps2 - pe2));
            if (denominator == 0) { return null; }

            // bx and cx are the 2×2 determinants of each line's endpoints, used in Cramer's rule
            // for the line-line intersection.
            var bx = (ps1 * pe1y) - (ps1y * pe1);
            var cx = ps2 * pe2y - ps2y * pe2;

            var invDen = 1.0f / denominator;
            var x = (bx * (ps2 - pe2) - (ps1 - pe1) * cx) * invDen;
            var y = (bx * (ps2y - pe2y) - (ps1y - pe1y) * cx) * invDen;

            if (checkSeg1)
            {
                // The bounds checks have no tolerance, so rounding can reject a hit exactly at an
                // endpoint of an axis-aligned segment.
                if (x < Math.Min(ps1, pe1) || x > Math.Max(ps1,pe1))
                {
                    return null;
                }
                if (y < Math.Min(ps1y, pe1y) || y > Math.Max(ps1y, pe1y))
                {
                    return null;
                }
            }
            if (checkSeg2)
            {
                if (x < Math.Min(ps2, pe2) || x > Math.Max(ps2, pe2))
                {
                    return null;
                }
                if (y < Math.Min(ps2y, pe2y) || y > Math.Max(ps2y, pe2y))
                {
                    return null;
                }
            }
            return new Vector2(x, y);
        }


        /// <summary>
        /// Gets the corresponding X for the Y value on the given line.
        /// </summary>
        /// <param name="line">The line to base the true X value on.</param>
        /// <param name="y">The Y value to calculate the X for.</param>
        /// <returns>The X value for the given Y.</returns>
        public static float GetX(in Line2 line, float y)
        {
            var coefficient = GetCoefficient(line );
            // A vertical line has the same X for every Y.
            if (coefficient == null) { return line.Start.X; }

            return (y - GetConstant(line, coefficient.Value)) / coefficient.Value;
        }

        /// <summary>
        /// Gets the corresponding Y for the X value on the given line.
        /// </summary>
        /// <param name="line">The line to base the true Y value on.</param>
        /// <param name="x">The X value to calculate the Y for.</param>
        /// <returns>The Y value for the given X.</returns>
        public static float GetY(in Line2 line, float x)
        {
            var coefficient = GetCoefficient(line);
            // A vertical line has no Y for a given X; x is returned unchanged.
            if (coefficient == null) { return x; }
            
            return (coefficient.Value * x) + GetConstant(line, coefficient.Value);
        }
        
        /// <summary>
        /// Returns the slope of the line.
        /// </summary>
        /// <returns>The slope of the line, or null when the line is vertical.</returns>
        private static float? GetCoefficient(in Line2 line)
        {
            // slope is undefined
            if (line.End.X - line.Start.X == 0) { return null; }

            // Slope m of y = m x + c; e.g. from (0,1) to (2,5), m = 2 and c = 1.
            return line.DeltaY / line.DeltaX;
        }

        private static float GetConstant(in Line2 line,float coefficient)
        {
            return line.Start.Y - coefficient * line.Start.X;
        }
    }
}

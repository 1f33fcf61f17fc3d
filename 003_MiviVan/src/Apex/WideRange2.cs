using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
    /// <summary>
    /// Represents a range in a 2D space
    /// </summary>
    public struct WideRange2 : IRange1<WideVector2, WideRange2>
    {
        /// <summary>
        /// Range of values for the X vector component
        /// </summary>
        public WideRange1 X;

        /// <summary>
        /// Range of values for the Y vector component
        /// </summary>
        public WideRange1 Y;

        /// <summary>
        /// Smallest inclusive corner point
        /// </summary>
        public WideVector2 Min => new WideVector2(X.Min, Y.Min);

        /// <summary>
        /// Largest inclusive vector point
        /// </summary>
        public WideVector2 Max => new WideVector2(X.Max, Y.Max);

        /// <summary>
        /// Middle of the range (by min/max average).
        /// </summary>
        public WideVector2 Mid => new WideVector2(X.Mid, Y.Mid);
        
        /// <summary>
        /// True if range covers no volume.
        /// </summary>
        public bool IsEmpty => X.IsEmpty;

        /// <summary>
        /// Vector range size: Max - Min
        /// </summary>
        public WideVector2 Size => IsEmpty ? new WideVector2() : 
            new WideVector2(X.Max - X.Min, Y.Max - Y.Min);

        /// <summary>
        /// World unit range.
        /// </summary>
        public static readonly WideRange2 Unit = new WideRange2{X = WideRange1.Unit, Y = WideRange1.Unit},
            
            /// <summary>
            /// Empty range. An unset empty range used for expanding into e.g. a bounding box. Min and max
            /// are turned around so that they can always be interpretted in an obvious way by inflating in
            /// this way.
            /// </summary>
            Empty = new WideRange2
            {
                X = WideRange1.Empty,
                Y = WideRange1.Empty
            },
            /// <summary>
            /// Largest possible range along the numeric range of double.
            /// </summary>
            Full = new WideRange2
            {
                X = WideRange1.Full,
                Y = WideRange1.Full
            };

        /// <summary>
        /// Create a range from a single point, meaning it's not empty and not big.
        /// </summary>
        public WideRange2(in WideVector2 point)
        {
            // Min and Max both equal the point on each axis, giving a zero-area, non-empty range.
            X = new WideRange1(point.X);
            Y = new WideRange1(point.Y);
        }

        /// <summary>
        /// Grow range by the given amount, e.g. expand both mins backwards and both
        /// maxes forwards.
        /// </summary>
        /// <param name="by">Amount to expand</param>
        public WideRange2 Inflated(double by) => 
            new WideRange2()
            {
                X = X.Inflated(by),
                Y = Y.Inflated(by),
            };

        /// <summary>
        /// Growing from Empty works per axis, as in WideRange1.Include.
        /// </summary>
        public void Include(in WideVector2 value)
        {
            X.Include(in value.X);
            Y.Include(in value.Y);
        }

        /// <summary>
        /// Range covering a specific set of values.
        /// </summary>
        public WideRange2(List<WideVector2> values)
        {
            // Works on a local copy, because a lambda inside a struct constructor cannot capture
            // `this`; the result is assigned once at the end. An empty list leaves the range
            // Empty, and a null list throws.
            WideRange2 lat = Empty;
            values.ForEach(v => { lat.X.Include(in v.X); lat.Y.Include(in v.Y); } );
            this = lat;
        }

        /// <summary>
        /// Expand range to include another range. Single point ranges will be
        /// included successfully and become bigger.
        /// </summary>
        public void Include(in WideRange2 other)
        {
            // Emptiness is judged by X alone, so a range must keep X and Y either both empty or
            // both set. Empty ranges are skipped so that their flipped limits do not corrupt this
            // range.
            if(!other.IsEmpty)
            {
                X.IncludeNonEmpty(in other.X);
                Y.IncludeNonEmpty(in other.Y);
            }
        }

        /// <summary>
        /// The same t is used on both axes, so t = 0.5 gives Mid. No empty check is made.
        /// </summary>
        public WideVector2 Lerp(double t = 0.5) =>
            new WideVector2(X.Min * (1 - t) + X.Max * t, Y.Min * (1 - t) + Y.Max * t);

        /// <summary>
        /// Uses separate parameters per axis, e.g. (0, 1) gives the corner (X.Min, Y.Max).
        /// </summary>
        public WideVector2 Lerp(in WideVector2 st) =>
            new WideVector2(X.Min * (1 - st.X) + X.Max * st.X, Y.Min * (1 - st.Y) + Y.Max * st.Y);

        /// <summary>
        /// Maps a point to its per-axis fraction of the range. Zero-width axes give 0.
        /// </summary>
        public WideVector2 Delerp(in WideVector2 xy) =>
            new WideVector2(X.Delerp(xy.X), Y.Delerp(xy.Y));

        /// <summary>
        /// True if this range contains a given point.
        /// </summary>
        public bool Contains(in WideVector2 point) => X.Contains(in point.X) && Y.Contains(in point.Y);

        /// <summary>
        /// True if this range FULLY contains another range.
        /// </summary>
        public bool Contains(in WideRange2 other) => X.Contains(in other.X) && Y.Contains(in other.Y);

        /// <returns>Mathematical dimension of the range. 0 for single point, 1 for line, 2 for area.</returns>
        public int Dimension
        {
            // Counts the axes with positive extent, so Empty (Min > Max) counts as 0.
            get
            {
                int sum = 0;

                if(X.Min < X.Max)
                    ++sum;

                if(Y.Min < Y.Max)
                    ++sum;

                return sum;
            }
        }

        /// <summary>
        /// Empty gives 0. Degenerate axes also give 0, because their width is 0.
        /// </summary>
        public double Area => IsEmpty ? 0 : ((X.Max - X.Min) * (Y.Max - Y.Min));
        
        /// <summary>
        /// Empty is printed by name rather than as flipped extremes.
        /// </summary>
        public override string ToString() => !IsEmpty ? $"{Min} -> {Max}" : "Empty";

        void IRange1<WideVector2, WideRange2>.Include(in WideVector2 value)
        {
            Include(in value);
        }

        void IRange1<WideVector2, WideRange2>.Include(in WideRange2 other)
        {
            Include(in other);
        }

        bool IRange1<WideVector2, WideRange2>.Contains(in WideVector2 x)
        {
            return Contains(in x);
        }
    }
}

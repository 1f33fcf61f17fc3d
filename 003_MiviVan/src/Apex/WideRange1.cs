using System;
using System.Linq;

namespace Apex
{
    /// <summary>
    /// A range of values that represent a single mathematical (and geometric) 'dimension'.
    /// </summary>
    public struct WideRange1 : IRange1<double, WideRange1>
    {
        /// <summary>
        /// Smaller coordinate of the range.
        /// </summary>
        public double Min;
        /// <summary>
        /// Larger coordinate of the range.
        /// </summary>
        public double Max;

        /// <summary>
        /// Centre of the range. This is the simple average of min and max which is
        /// not necessarily consistent with 'lerp'.
        /// </summary>
        public double Mid => (Min + Max) * 0.5;
        
        /// <summary>
        /// True if this range covers no volume (equals EmtpyRange).
        /// Empty ranges are created as a seed for expanding.
        /// </summary>
        public bool IsEmpty => (Min > Max);

        /// <summary>
        /// Range size along the single range 'dimension'. This is the Max - Min.
        /// </summary>
        public double Size => IsEmpty ? 0 : Max - Min;

        /// <summary>
        /// Limits u to [Min, Max], so 12.5 on 0..10 gives 10. On an empty range (Min &gt; Max) the
        /// first test wins and Min is returned, so the result is outside the range.
        /// </summary>
        public double Clamp(double u)
        {
            if(u < Min)
                return Min;

            if(u > Max)
                return Max;

            return u;
        }

        /// <summary>
        /// Unit world range.
        /// </summary>
        public static readonly WideRange1
            Unit = new WideRange1() { Min = 0, Max = 1 },
            /// <summary>
            /// Range that includes nothing. Has the property that
            /// min and max are flipped around so that extending any range is continuous and the
            /// min and max of any range will always be what's expected.
            /// </summary>
            Empty = new WideRange1()
            {
                Min = double.MaxValue,
                Max = double.MinValue
            },
            /// <summary>
            /// Range that includes all real numbers, up to representional accuracy of these two floats.
            /// </summary>
            Full = new WideRange1()
            {
                Min = double.MinValue,
                Max = double.MaxValue
            };

        /// <summary>
        /// A single-point range is not empty: Min == Max, Size is 0 and Dimension is 0.
        /// </summary>
        /// <summary>
        /// The gap between two ranges that do not overlap (from the lower one's Max to the higher
        /// one's Min); null when they overlap or touch.
        /// </summary>
        public static WideRange1? Separation(in WideRange1 a, in WideRange1 b)
        {
            if (a.Max < b.Min) return new WideRange1(a.Max, b.Min);
            if (b.Max < a.Min) return new WideRange1(b.Max, a.Min);
            return null;
        }

        public WideRange1(double point)
        {
            Min = point;
            Max = point;
        }

        public WideRange1(double min, double max)
        {
            Min = min;
            Max = max;
        }

        /// <summary>
        /// Expand to contain all values within `by` of this range. So each of max and min
        /// changes by the given size to always expand outwards by this size.
        /// </summary>
        /// <param name="by">Amount to grow</param>
        /// <returns>New bigger range.</returns>
        public WideRange1 Inflated(double by)
        {
            // Inflating an empty range stays empty, because shifting the flipped limits of Empty
            // could cross them and make a valid range. A negative `by` larger than half the size
            // can still leave Min > Max.
            if(IsEmpty)
                return Empty;

            return new WideRange1()
            {
                Min = Min - by,
                Max = Max + by,
            };
        }

        /// <summary>
        /// Works on Empty as a seed: the first value sets both Min and Max, because double.MaxValue
        /// &gt; value and double.MinValue &lt; value.
        /// </summary>
        public void Include(in double value)
        {
            if(Min > value)
                Min = value;

            if(Max < value)
                Max = value;
        }

        public void Include(in WideRange1 other)
        {
            // Empty ranges are skipped, because their flipped limits would pull Min up to
            // double.MaxValue's partner and Max down, which is wrong for a range that holds
            // nothing.
            if(other.Min <= other.Max) // non-empty
            {
                // move min and max outwards to include this range.
                if(Min > other.Min)
                    Min = other.Min;

                if(Max < other.Max)
                    Max = other.Max;
            }
        }

        /// <summary>
        /// Caller must know other is non-empty. Given Empty, this range is left unchanged, because
        /// Empty's Min is the largest double and its Max the smallest.
        /// </summary>
        public void IncludeNonEmpty(in WideRange1 other)
        {
            if(Min > other.Min)
                Min = other.Min;

            if(Max < other.Max)
                Max = other.Max;
        }

        /// <summary>
        /// Translate forwards by a given amount along axis.
        /// </summary>
        /// <param name="offset">Amount to translate</param>
        public static WideRange1 operator +(in WideRange1 a, double offset) =>
            (a.IsEmpty ? Empty : new WideRange1(a.Min + offset, a.Max + offset));
        /// <summary>
        /// Translates backwards by offset; empty stays Empty.
        /// </summary>
        public static WideRange1 operator -(in WideRange1 a, double offset) =>
            (a.IsEmpty ? Empty : new WideRange1(a.Min - offset, a.Max - offset));

        /// <summary>
        /// Intersect two ranges, snipping them down so that they both fit on one range of this axis.
        /// This is used to form the intersection of two intervals in this axis.
        /// </summary>
        /// <returns>New range which intercepts both</returns>
        public static WideRange1 operator &(in WideRange1 a, in WideRange1 b)
        {
            // Takes the larger Min and smaller Max; for 0..5 and 3..8 this gives 3..5. Disjoint
            // inputs give Min > Max, which is then normalised to Empty.
            var result = new WideRange1()
            {
                Min = a.Min > b.Min ? a.Min : b.Min,
                Max = a.Max < b.Max ? a.Max : b.Max,
            };

            return (result.IsEmpty ? Empty : result);
            
        }

        /// <summary>
        /// Intersection but both ranges are known to be non-empty.
        /// </summary>
        public WideRange1 UncheckedAnd(in WideRange1 b) =>
            new WideRange1()
            {
                Min = Min > b.Min ? Min : b.Min,
                Max = Max < b.Max ? Max : b.Max
            };

        /// <summary>
        /// Linear interpolate.
        /// </summary>
        public double Lerp(double t = 0.5) =>
                (Min) * (1 - t) + Max * t
            ;
        /// <summary>
        /// Inverse of Lerp: returns t such that Lerp(t) == x, e.g. x = 7 on 5..9 gives 0.5.
        /// Zero-size or empty ranges return 0 instead of dividing by zero.
        /// </summary>
        public double Delerp(double x)
        {
            double d = Size;
            if(d == 0)
                return 0;

            return (x - Min) / d;
        }

        /// <returns>True if this range contains a given value</returns>
        public bool Contains(in double x) => x >= Min && x <= Max;

        /// <returns>True if this fully contains the given range.</returns>
        public bool Contains(in WideRange1 other) => other.Min >= Min && other.Min <= Max && other.Max >= Min && other.Max <= Max;

        /// <returns>
        /// 1 if it's a normal range
        /// 0 if it's a single point or an 'empty' range.
        /// </returns>
        public int Dimension => Min < Max ? 1 : 0;

        /// <summary>
        /// Empty is printed by name rather than showing its flipped extreme values.
        /// </summary>
        public override string ToString() => !IsEmpty ? $"{Min} -> {Max}" : "Empty";

        /// <summary>
        /// Call include with the given value
        /// </summary>
        void IRange1<double, WideRange1>.Include(in double value)
        {
            Include(in value);
        }

        /// <summary>
        /// Call include with another range.
        /// </summary>
        void IRange1<double, WideRange1>.Include(in WideRange1 other)
        {
            Include(in other);
        }

        /// <summary>
        /// Call Contains(x) for this range.
        /// </summary>
        bool IRange1<double, WideRange1>.Contains(in double x)
        {
            return Contains(in x);
        }
    }
}

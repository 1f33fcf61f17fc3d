using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/**
 * Range2values - two ranges
 * Intended to represent an axis aligned bounding box in XY (AABB XY) i.e. ignoring Z
 * No requirement that min <= max
 */

namespace Apex
{
    /// <summary>
    /// Ranges in X and Y
    /// </summary>
    public struct Range2 : IRange1<Vector2, Range2>
    {
        #region instance functions

        /// <summary>
        /// Min box value
        /// </summary>
        public Vector2 Min => new Vector2(X.Min, Y.Min);
        /// <summary>
        /// Max box value
        /// </summary>
        public Vector2 Max => new Vector2(X.Max, Y.Max);

        /// <summary>
        /// Is this empty range?
        /// </summary>
        public bool IsEmpty => X.IsEmpty;
        /// <summary>
        /// Size of box. Empty = 0,0
        /// </summary>
        public Vector2 Size => !IsEmpty ? new Vector2(X.Max - X.Min, Y.Max - Y.Min) : default;


        #endregion

        #region instance functions
        /// <summary>
        /// Create box given one point
        /// </summary>
        /// <param name="point"></param>
        public Range2(in Vector2 point)
        {
            X = new Range1(point.X);
            Y = new Range1(point.Y);
        }
        /// <summary>
        /// Expand range by given amount in all two dimensions
        /// </summary>
        /// <param name="by"></param>
        /// <returns></returns>
        public Range2 Inflated(float by)
        {
            return new Range2()
            {
                X = X.Inflated(by),
                Y = Y.Inflated(by)
            };

        }
        /// <summary>
        /// Include one point in range
        /// </summary>
        /// <param name="value"></param>
        public void Include(in Vector2 value)
        {
            X.Include(value.X);
            Y.Include(value.Y);            
        }
        /// <summary>
        /// Create range enclosing all points
        /// </summary>
        /// <param name="values"></param>
        public Range2(List<Vector2> values)
        {
            // Starting from Empty means an empty list stays Empty. The first point sets both
            // bounds.
            var range = Empty;
            values.ForEach(v =>
            {
                range.X.Include(v.X);
                range.Y.Include(v.Y);
            });
            this = range;
        }
        /// <summary>
        /// Inflate this range to hold all of the other range
        /// </summary>
        /// <param name="other"></param>
        public void Include(in Range2 other)
        {
            var c = other;
            // Empty input is skipped, because IncludeNonEmpty does not filter out the sentinels.
            if(!c.IsEmpty)
            { 
                X.IncludeNonEmpty(other.X);
                Y.IncludeNonEmpty(other.Y);
            }

        }


        /// <summary>
        /// Wide type
        /// </summary>
        public WideRange2 Wide => IsEmpty ? WideRange2.Empty : new WideRange2 { X = new WideRange1 { Min = X.Min, Max = X.Max }, Y = new WideRange1 { Min = Y.Min, Max = Y.Max } };

        /// <summary>
        /// Find interpolated value of limit, midway by default. When double t=1: return max. When t=0: return min.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Vector2 Lerp(double t=0.5)
        {
            return new Vector2((float)(X.Min * (1 - (t)) + X.Max * (t)), (float)(Y.Min * (1 - (t)) + Y.Max * (t)));
        }
        /// <summary>
        /// Find interpolated value of limit, 0..1. When X|double t=1: return max. When X|t=0: return min.
        /// </summary>
        /// <param name="st">Normalised value of 0..1, where 0 is min and 1 is max.</param>
        /// <returns></returns>
        public Vector2 Lerp(in Vector2 st)
        {

                     var tx = st.X;   var ty = st.Y;
                    // Each axis is interpolated separately. Example: st (0,1) gives (X.Min,
                    // Y.Max).
                    return new Vector2((float)(X.Min * (1 - tx)      + X.Max * (tx)), (float)(Y.Min * (1 - ty) + Y.Max * (ty)));
                

        }


        /// <summary>
        /// Does this range contain the given point?
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Contains(in Vector2 point)
        {
            return X.Contains(point.X) && Y.Contains(point.Y);
        }
        /// <summary>
        /// Does this range contain all the other range?
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Contains(in Range2 other)
        {
            // Every axis of other must lie within this range.
            return X.Contains(other.X) && Y.Contains(other.Y);
        }
        /// <summary>
        /// Dimensions where there is some uncertainty (X or Y varies)
        /// </summary>
        /// <value></value>
        public int Dimension
        {
            get
            {
                int dimensions = 0;
                // Counts the axes with nonzero extent: 0 for a point, 1 for a line, 2 for a
                // rectangle.
                if (X.Min < X.Max) dimensions++;
                if (Y.Min < Y.Max) dimensions++;
                return dimensions;
            }
        }
        /// <summary>
        /// Area of rectangle
        /// </summary>
        public float Area => !IsEmpty ? (X.Max - X.Min) * (Y.Max - Y.Min) : 0;
        public override string ToString()
        {
            return IsEmpty ? "Empty" : $"{Min} -> {Max}";
        }

        #endregion
        #region fixed values
        /// <summary>
        /// Unit square
        /// </summary>
        public static readonly Range2 Unit = new Range2 { X = Range1.Unit, Y = Range1.Unit};
        /// <summary>
        /// Empty
        /// </summary>
        public static readonly Range2 Empty = new Range2 { X = Range1.Empty, Y = Range1.Empty };
        /// <summary>
        /// Full
        /// </summary>
        public static readonly Range2 Full = new Range2 { X = Range1.Full, Y = Range1.Full };
        #endregion
        #region variables
        /// <summary>
        /// X componenet
        /// </summary>
        public Range1 X;
        /// <summary>
        /// Y component
        /// </summary>
        public Range1 Y;

        #endregion

        #region IRange Interface Implementation
        void IRange1<Vector2, Range2>.Include(in Vector2 value) => Include(value);

        void IRange1<Vector2, Range2>.Include(in Range2 other) => Include(other);

        bool IRange1<Vector2, Range2>.Contains(in Vector2 x) => Contains(x);
        #endregion
    }
}

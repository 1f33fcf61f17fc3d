using System;


namespace Apex
{
    /// <summary>
    /// Range of floats (min to max)
    /// </summary>
    public struct Range1 : IRange1<float,Range1>, ISerializePacket
    {
        /// <summary>
        /// Min
        /// </summary>
        public float Min;
        /// <summary>
        /// Max
        /// </summary>
        public float Max;
        /// <summary>
        /// Centre Values
        /// </summary>
        public float Mid => (Min+Max)*0.5f;
        /// <summary>
        /// Wide value
        /// </summary>
        public WideRange1 Wide => IsEmpty ? WideRange1.Empty : new WideRange1 { Min = Min, Max = Max };
        #region types of limit
        /// <summary>
        /// Unit range
        /// </summary>
        public static readonly Range1 Unit = new Range1 { Min = 0, Max = 1 };
        /// <summary>
        /// Empty range
        /// </summary>
        public static readonly Range1 Empty = new Range1 { Min = float.MaxValue, Max = float.MinValue };
        /// <summary>
        /// Full range
        /// </summary>
        public static readonly Range1 Full = new Range1 { Min = float.MinValue, Max = float.MaxValue };
        /// <summary>
        /// Is this range empty?
        /// </summary>
        public bool IsEmpty => Min > Max;
        /// <summary>
        /// Size of range, 0 if empty
        /// </summary>
        public float Size => IsEmpty? 0 : Max - Min;

        /// <summary>
        /// A new limit, centred at given point and of zero size
        /// </summary>
        /// <param name="point"></param>
        public Range1(float point)
        {
            Min = point;
            Max = point;
        }
        /// <summary>
        /// Bigger range evenly sourrounding this one
        /// </summary>
        /// <param name="by"></param>
        /// <returns></returns>
        public Range1 Inflated(float by)
        {
            // Empty stays Empty, so the sentinel values are never shifted.
            return IsEmpty ? Empty : new Range1 { Min = Min - by, Max = Max + by };
        }
        /// <summary>
        /// Inflat this range to hold at least the new value
        /// </summary>
        /// <param name="value"></param>
        public void Include(in float value)
        {
            // These are two separate tests, not else-if. On an Empty range both apply, so one
            // value sets both Min and Max.
            if (Min > value) Min = value;
            if (Max < value) Max = value;
        }
        /// <summary>
        /// Inflate this range to hold at least the min and the max of another range ignoring empty ranges.
        /// </summary>
        /// <param name="other"></param>
        public void Include(in Range1 other)
        {
            // An empty other has Min > Max and is ignored.
            if (other.Min <= other.Max)
            {
                if (Min > other.Min) Min = other.Min;
                if (Max < other.Max) Max = other.Max;
            }

        }
        /// <summary>
        /// Expand range to include non empty other range
        /// </summary>
        /// <param name="other"></param>
        public void IncludeNonEmpty(in Range1 other)
        {                
            // No empty check here. The caller must pass a non-empty range, or the Empty sentinels
            // would widen this one.
            if (Min > other.Min) Min = other.Min;
            if (Max < other.Max) Max = other.Max;                                
        }
        /// <summary>
        /// Intersection of this range and another
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <returns></returns>
        public static Range1 operator &(in Range1 a, in Range1 b)
        {
            // The larger Min and the smaller Max. Example: [0,5] and [3,8] give [3,5]. Disjoint
            // ranges give Empty.
            var result = new Range1 { Min = a.Min > b.Min ? a.Min : b.Min, Max = a.Max < b.Max ? a.Max : b.Max };
            if (!result.IsEmpty) return result;
            return Range1.Empty;
        }

        /// <summary>
        /// Given 0..1 value of t, find interpolated value of limit. When double t=1: return max. When t=0: return min.
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public float Lerp(double t = 0.5)
        {
            return (float)(Min * (1 - (t)) + Max * (t));
        }
        /// <summary>
        /// Given a value of x return t such that Lerp(t)==x
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public float Delerp(float x) => (x - Min) / Size;

        /// <summary>
        /// Does this range contain the given value?
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public bool Contains(in float x)
        {
            return (x >= Min && x <= Max);
        }
        /// <summary>
        /// Does this range contain the given other range? Empty ranges are excluded (void space contained in void space).
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Contains(in Range1 other)
        {
            // Both ends of other must lie within this range. An empty other, or an empty this,
            // fails.
            return other.Min >= Min && other.Min <= Max && other.Max >= Min && other.Max <= Max;
        }
        /// <summary>
        /// Dimension = 0 for empty, 1 for non-empty
        /// </summary>
        /// <value></value>
        public int Dimension
        {
            get
            {
                // A single point (Min == Max) is dimension 0, the same as empty.
                if (Min < Max)
                {
                    return 1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Is this range missing?
        /// </summary>
        public bool HasNans=> float.IsNaN(Min) || float.IsNaN(Max);
        /// <summary>
        /// Is this range infinite?
        /// </summary>
        public bool IsInfinite => float.IsInfinity(Min)||float.IsInfinity(Max);
        /// <summary>
        /// Min-max, or "Empty" message
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return IsEmpty ? "Empty" : $"{Min} -> {Max}";
        }
        #endregion

        #region IRange Interface Implementation
        void IRange1<float, Range1>.Include(in float value) => Include(value);

        void IRange1<float, Range1>.Include(in Range1 other) => Include(other);

        bool IRange1<float, Range1>.Contains(in float x) => Contains(x);
        #endregion

        #region ISerialize implementation
        /// <summary>
        /// Write to packet
        /// </summary>
        /// <param name="packet"></param>
        public void Write(WritePacket packet)
        {
            // Min is written before Max. Read must use the same order.
            packet.Write(Min).Write(Max);
        }

        /// <summary>
        /// Read from packet
        /// </summary>
        /// <param name="packet"></param>
        public void Read(ReadPacket packet)
        {
            packet.Read(out Min).Read(out Max);
        }
        #endregion


    }
}

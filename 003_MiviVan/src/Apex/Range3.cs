using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

/**
 * Range3values - three Range1s
 * Intended to represent an axis aligned bounding box (AABB)
 * No requirement that min <= max
 */

namespace Apex
{
    /// <summary>
    /// a 3d range
    /// </summary>
    public struct Range3 : IRange1<Vector3, Range3>
    {
        #region indices
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MIN_X = 0;
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MIN_Y = 0;
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MIN_Z = 0;
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MAX_X = 1;
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MAX_Y = 2;
        /// <summary>
        /// Order Index
        /// </summary>
        public const int MAX_Z = 4;
        #endregion
        #region instance functions
        /// <summary>
        /// Include a point transformed by the given matrix
        /// </summary>
        /// <param name="m"></param>
        /// <param name="p"></param>
        public void Include(Matrix m, in Vector3 p)
        {
            // The point is transformed first, and the transformed position is what gets included.
            Include(Matrix.TransformCoord(p, m));
        }
        /// <summary>
        /// All 8 corners. Indices are either min or max XYZ
        /// </summary>
        /// <returns></returns>
        public Vector3[] BoundingBoxCorners()
        {
            // The corner index works as bits: bit 0 picks X max, bit 1 picks Y max, bit 2 picks Z
            // max. The line and triangle index lists depend on this order.
            return new Vector3[]
            {
                Min,                        //min
                new Vector3(X.Max,Y.Min,Z.Min),
                new Vector3(X.Min,Y.Max,Z.Min),
                new Vector3(X.Max,Y.Max,Z.Min),
                new Vector3(X.Min,Y.Min,Z.Max),
                new Vector3(X.Max,Y.Min,Z.Max),
                new Vector3(X.Min,Y.Max,Z.Max),
                Max                         //max           
            };
        }
        /// <summary>
        /// The 8 corners of an AABB make up 12 lines. This is the 24 indices of the line list to connect the corners.
        /// </summary>
        public static int[] BoundingBoxLineIndices
        {
            get
            {
                // Each pair joins two corners whose indices differ in exactly one bit, that is,
                // along one axis.
                return new int[] { 0,1, 2,3, 4,5, 6,7,           // X edges
                        0,2, 1,3, 4,6, 5,7,           // Y edges
                        0,4, 1,5, 2,6, 3,7        // Z edges                                        
                };
            }
        }
        /// <summary>
        /// Any limits missing?
        /// </summary>
        public bool HasNans => X.HasNans || Y.HasNans || Z.HasNans;
        /// <summary>
        /// Any limits infinite?
        /// </summary>
        public bool IsInfinite => X.IsInfinite || Y.IsInfinite || Z.IsInfinite;
        /// <summary>
        /// The 8 corners of an AABB make up 12 polys. This is the 36 indices of the trilist to support rendering. See BoundingBoxCorners.
        /// </summary>
        /// <returns></returns>
        public int[] BoundingBoxTriangleIndices()
        {
            // Two triangles per face, six faces, with indices into BoundingBoxCorners.
            return new int[] {0,1,3, 0,3,2,
                       2,3,7, 2,7,6,
                       4,5,1, 4,1,0,
                       1,5,7, 1,7,3,
                       4,0,2, 4,2,6,
                       5,4,6, 5,6,7                                         
            };
        }
        /// <summary>
        /// The range in XY ignoring Z.
        /// </summary>
        public Range2 XY => new Range2 { X = X, Y = Y };

        /// <summary>
        /// Return the XYZ as 0, 1 and 2
        /// </summary>
        /// <param name="i"></param>
        /// <returns></returns>
        public Range1 this[int i]
        {
            get
            {
                switch (i)
                {
                    case 0: return X;
                    case 1: return Y;
                    case 2: return Z;
                    // Any index other than 0, 1 or 2 falls back to X.
                    default: return X;
                }
            }
        }
        /// <summary>
        /// Min box value
        /// </summary>
        public Vector3 Min => new Vector3(X.Min, Y.Min, Z.Min) ;
        /// <summary>
        /// Max box value
        /// </summary>
        public Vector3 Max => new Vector3(X.Max, Y.Max,Z.Max);

        /// <summary>
        /// The cube with the same centre whose side is this range's largest extent.
        /// </summary>
        public Range3 ExpandedToCube
        {
            get
            {
                if (IsEmpty) return this;
                var half = Math.Max(Size.X, Math.Max(Size.Y, Size.Z)) * 0.5f;
                var centre = (Min + Max) * 0.5f;
                var cube = new Range3(centre - new Vector3(half, half, half));
                cube.Include(centre + new Vector3(half, half, half));
                return cube;
            }
        }
        /// <summary>
        /// Is this empty range?
        /// </summary>
        public bool IsEmpty => X.IsEmpty;
        /// <summary>
        /// Size of box. Empty = 0,0,0
        /// </summary>
        public Vector3 Size => !IsEmpty? new Vector3(X.Max - X.Min, Y.Max - Y.Min,Z.Max-Z.Min): default;
        #endregion
        #region instance functions
        /// <summary>
        /// Create box given one point
        /// </summary>
        /// <param name="point"></param>
        public Range3(in Vector3 point)
        {
            X = new Range1(point.X);
            Y = new Range1(point.Y);
            Z = new Range1(point.Z);
        }
        /// <summary>
        /// Expand range by given amount in all three dimensions
        /// </summary>
        /// <param name="by"></param>
        /// <returns></returns>
        public Range3 Inflated(float by)
        {
            return new Range3()
            {
                X = X.Inflated(by),
                Y = Y.Inflated(by),
                Z = Z.Inflated(by),
            };

        }
        /// <summary>
        /// Include one point in range
        /// </summary>
        /// <param name="value"></param>
        public void Include(in Vector3 value)
        {
            X.Include(value.X);
            Y.Include(value.Y);
            Z.Include(value.Z);
        }
        /// <summary>
        /// Create range enclosing all points
        /// </summary>
        /// <param name="verts"></param>
        public Range3(Vector3[] verts)
        {
            // Start from Empty, so the first point sets both Min and Max on each axis. An empty
            // array leaves the range Empty.
            var r = Empty;
            for (int i = 0, count = verts.Length; i < count; i++)
            {
                r.Include(verts[i]);
            }
            this = r;
        }
        /// <summary>
        /// Create range enclosing all points
        /// </summary>
        /// <param name="values"></param>
        public Range3(List<Vector3> values)
        {
            var range = Empty;
            values.ForEach(v =>
            {
                range.X.Include(v.X);
                range.Y.Include(v.Y);
                range.Z.Include(v.Z);
            });
            this = range;
        }
        /// <summary>
        /// Inflate this range to hold all of the other range
        /// </summary>
        /// <param name="other"></param>
        public void Include(in Range3 other)
        {
            var c = other;
            // Empty input is skipped. This lets IncludeNonEmpty compare bounds directly, without
            // the Empty sentinels widening this range.
            if(!c.IsEmpty)
            {
                X.IncludeNonEmpty(other.X);
                Y.IncludeNonEmpty(other.Y);
                Z.IncludeNonEmpty(other.Z);
            }
        }
        /// <summary>
        /// Return the interpolated value, the centre by default
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public Vector3 Lerp(double t=0.5)
        {
            // t=0 gives Min and t=1 gives Max. Values outside 0..1 extrapolate.
            return new Vector3((float)(X.Min * (1 - (t)) + X.Max * (t)),(float)(Y.Min * (1 - (t)) + Y.Max * (t)), (float)(Z.Min * (1 - (t)) + Z.Max * (t)));
        }

        /// <summary>
        /// Does this range contain the given point?
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public bool Contains(in Vector3 point)
        {
            return X.Contains(point.X) && Y.Contains(point.Y)&& Z.Contains(point.Z);
        }
        /// <summary>
        /// Does this range contain all the other range?
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public bool Contains(in Range3 other)
        {
            return X.Contains(other.X) && Y.Contains(other.Y) && Z.Contains(other.Z);
        }
        /// <summary>
        /// Dimensions where there is some uncertainty (X or Y or Z varies)
        /// </summary>
        /// <value></value>
        public int Dimension
        {
            get
            {
                int c = 0;
                // Counts the axes with nonzero extent. A single point counts 0, a flat rectangle
                // 2, and a solid box 3.
                if (X.Min < X.Max) c++;
                if (Y.Min < Y.Max) c++;
                if (Z.Min < Z.Max) c++;
                return c;
            }
        }
        /// <summary>
        /// Surface area of box => six rectangles
        /// </summary>
        public float Area => IsEmpty ? 0 : (Size.X * Size.Y + Size.Y * Size.Z + Size.Z * Size.X) * 2;
        /// <summary>
        /// Volume of cube
        /// </summary>
        public float Volume => !IsEmpty ? (X.Max - X.Min) * (Y.Max - Y.Min) * (Z.Max - Z.Min) : 0;
        public override string ToString()
        {
            return IsEmpty ? "Empty" : $"{Min} -> {Max}";
        }



        #endregion
        #region fixed values
        /// <summary>
        /// Unit Cube
        /// </summary>
        public static readonly Range3 Unit = new Range3 { X = Range1.Unit, Y = Range1.Unit, Z = Range1.Unit };
        /// <summary>
        /// Empty
        /// </summary>
        public static readonly Range3 Empty = new Range3 { X = Range1.Empty, Y = Range1.Empty, Z = Range1.Empty };
        /// <summary>
        /// Full
        /// </summary>
        public static readonly Range3 Full = new Range3 { X = Range1.Full, Y = Range1.Full, Z = Range1.Full };
        #endregion
        #region constructors
        /// <summary>
        /// Create range from the bounding box of a mesh
        /// </summary>
        /// <param name="dc"></param>
        /// <param name="meshPtr"></param>
        public Range3(IDC dc, IntPtr meshPtr)
        {
            var corners = new Line3();
            // The mesh bounds are read as two opposite corners and then copied axis by axis.
            dc.GetMeshBoundingBox(meshPtr, ref corners.Start, ref corners.End);
            X = new Range1 { Min = corners.Start.X, Max = corners.End.X };
            Y = new Range1 { Min = corners.Start.Y, Max = corners.End.Y };
            Z = new Range1 { Min = corners.Start.Z, Max = corners.End.Z };
        }

        public Range3(IDC dc, IntPtr meshPtr, in Matrix44 transform)
        {
            var corners = new Line3();
            dc.GetTransformedMeshBoundingBox(meshPtr,transform, ref corners.Start, ref corners.End);
            X = new Range1 { Min = corners.Start.X, Max = corners.End.X };
            Y = new Range1 { Min = corners.Start.Y, Max = corners.End.Y };
            Z = new Range1 { Min = corners.Start.Z, Max = corners.End.Z };
        }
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
        /// <summary>
        /// Z component
        /// </summary>
        public Range1 Z;
        /// <summary>
        /// Wide type
        /// </summary>
        public WideRange3 Wide => IsEmpty ? WideRange3.Empty : new WideRange3 { X = new WideRange1 { Min = X.Min, Max = X.Max }, Y = new WideRange1 { Min = Y.Min, Max = Y.Max }, Z = new WideRange1 { Min = Z.Min, Max = Z.Max } };
        #endregion

        #region IRange Interface Implementation
        void IRange1<Vector3, Range3>.Include(in Vector3 value) => Include(value);

        void IRange1<Vector3, Range3>.Include(in Range3 other) => Include(other);

        bool IRange1<Vector3, Range3>.Contains(in Vector3 x) => Contains(x);
        #endregion
    }
}

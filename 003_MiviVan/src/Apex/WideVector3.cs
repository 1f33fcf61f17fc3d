/*
 * A double-precision 3D point and vector value type. It holds component access, swizzles and
 * algebra operators, and answers geometric queries against lines, planes and triangles. It also
 * builds tangents and frames, handles Euler-angle helpers, and serializes to archives and packets.
 * Nearest-point queries build on one another: a point is projected onto a triangle's plane and
 * kept if its barycentric weights are all non-negative, otherwise the closest of the three clamped
 * edge points is used. Multi-triangle queries feed these candidates into a shortest-segment
 * tracker. Axis rotation precomputes per-coordinate coefficients in a nested rotater, and the hash
 * mixes components with the bit rotations defined at the end.
 */
using MiviVan;
using GShark.Core;
using GShark.Geometry;
using GShark.Interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Apex
{
    /// <summary>
    /// A 3-double vector, with 64 bits per value.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{ToString()}")]
    public partial struct WideVector3 : IVec3<WideVector3>, IComparable<WideVector3>, MIConvexHull.IVertex, ISerialize, IMeasurementTerminal, IEquatable<WideVector3>, ISerializePacket
    {
        /// <summary>
        /// The components are public mutable fields, and serialization reads straight into them by
        /// ref and out.
        /// </summary>
        public double X;
        public double Y;
        public double Z;

        #region shared constants

        public int Dimensionality => 0;

        /// <summary>
        /// The lower-case aliases read and write the same three fields.
        /// </summary>
        public double x { get => X; set => X = value; }
        public double y { get => Y; set => Y = value; }
        public double z { get => Z; set => Z = value; }
        public List<IGroup<WideVector3>> Triangles { get => throw new Exception(); }

        /// <summary>
        /// Z is dropped to zero, so (1, 2, 3) gives (1, 2, 0).
        /// </summary>
        public WideVector3 XY0 => new WideVector3(X, Y, 0);
        ///<summary> x=0, y=0, z=0</summary>
        public static readonly WideVector3 Zero = default(WideVector3);

        /// <summary>
        /// The non-short-circuit | evaluates all three checks, but the answer matches IsAnyNaN and
        /// ContainsNans.
        /// </summary>
        public bool HasNaN => double.IsNaN(X) | double.IsNaN(Y) | double.IsNaN(Z);
        public bool IsInfinite => double.IsInfinity(X) | double.IsInfinity(Y) | double.IsInfinity(Z);
        /// <summary>
        /// Negative zero compares equal to 0, so (-0, 0, 0) counts as all zero.
        /// </summary>
        public bool AllZero => X == 0 & Y == 0 & Z == 0;
        public WideVector3 Abs => new WideVector3(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));

        /// <summary>
        /// Orders lexicographically by X, then Y, then Z; (1, 5, 0) against (2, 0, 0) gives -1 from
        /// X alone. A NaN component fails both comparisons, so that axis is treated as equal and
        /// comparison falls through to the next one.
        /// </summary>
        public int CompareTo(WideVector3 other)
        {
            if (other.X > X) return -1;
            if (other.X < X) return 1;
            if (other.Y > Y) return -1;
            if (other.Y < Y) return 1;
            if (other.Z > Z) return -1;
            if (other.Z < Z) return 1;
            return 0;
        }
        /// <summary>
        /// If X &lt; Y the answer is the smaller of X and Z, otherwise the smaller of Y and Z; (3,
        /// 1, 2) takes the second branch and returns 1.
        /// </summary>
        public double Min3 => X < Y ? X < Z ? X : Z : Y < Z ? Y : Z;
        public double Max3 => X > Y ? X > Z ? X : Z : Y > Z ? Y : Z;


        /// <summary>
        /// A zero component yields an infinity carrying the sign of that zero.
        /// </summary>
        public WideVector3 Reciprocal => new WideVector3(1 / X, 1 / Y, 1 / Z);

        /// <summary>
        /// Negates the vector when needed so the first non-zero component, checked in the order Y,
        /// Z, X, is positive; (5, -1, 0) becomes (-5, 1, 0), and n and -n map to the same result.
        /// The zero vector comes back unchanged.
        /// </summary>
        public WideVector3 SunnySideUp
        {
            get
            {
                if (Y < 0) return -this;
                if (Y > 0) return this;
                if (Z < 0) return -this;
                if (Z > 0) return this;
                if (X < 0) return -this;
                return this;
            }
        }

        /// <summary>
        /// Math.Round with a digit count rounds midpoints to even.
        /// </summary>
        public WideVector3 Round(int decimals) => new WideVector3(Math.Round(X, decimals), Math.Round(Y, decimals), Math.Round(Z, decimals));
        /// <summary>
        /// C# % keeps the dividend's sign, so this truncates toward zero rather than flooring: with
        /// grain 0.5, 1.3 gives 1.0 and -1.3 gives -1.0. A grain of zero makes every component NaN.
        /// </summary>
        public WideVector3 Granulate(double grainSize) => new WideVector3((X - (X % grainSize)), (Y - (Y % grainSize)), (Z - (Z % grainSize)));

        /// <summary>
        /// The uniform height goes into Y, and the ring radius sin(acos(y)) equals sqrt(1 - y²); a
        /// uniform height with a uniform angle spreads points evenly over the unit sphere.
        /// </summary>
        public static WideVector3 RandomUnitNormal(Random rnd)
        {
            double z = (rnd.NextDouble() * 2) - 1;
            double zScale = Math.Sin(Math.Acos(z));
            double radians = rnd.NextDouble() * Math.PI * 2;
            return new WideVector3(zScale * Math.Cos(radians), z, zScale * Math.Sin(radians));
        }
        public double[] Position => new double[] { X, Y, Z };

        /// <summary>
        /// Narrowing casts each component to float, where magnitudes beyond float range turn into
        /// infinity; the check is false when the narrowed vector reports itself infinite.
        /// </summary>
        public bool IsNarrowable => !new Vector3((float)X, (float)Y, (float)Z).IsInfinite;

        public Vector3 Narrow
        {
            [MethodImpl(MethodImplOptions.AggressiveInlining)]
            get => new Vector3((float)X, (float)Y, (float)Z);
        }
        #endregion

        #region X Y Z factory methods

        public WideVector2 XY
        {
            get => new WideVector2(X, Y);
            set { X = value.X; Y = value.Y; }
        }
        /// <summary>
        /// The 2D value's Y is stored into Z, so XZ round-trips through its own getter.
        /// </summary>
        public WideVector2 XZ
        {
            get => new WideVector2(X, Z);
            set { X = value.X; Z = value.Y; }
        }
        /// <summary>
        /// The vector's Y moves into Z: (1, 2, 3) gives (1, 0, 2), lifting an XY point onto the XZ
        /// plane. X0Z instead keeps X and Z where they are.
        /// </summary>
        public WideVector3 X0Y => new WideVector3(X, 0, Y);
        public WideVector3 X0Z => new WideVector3(X, 0, Z);
        public WideVector2 YZ => new WideVector2(Y, Z);
        /// <summary>
        /// YZX and ZXY are the two cyclic shifts of the components.
        /// </summary>
        public WideVector3 YZX => new WideVector3(Y, Z, X);
        public WideVector3 ZXY => new WideVector3(Z, X, Y);
        #endregion

        /// <summary>
        /// Angle in the XY plane from +X, in (-π, π]. PositiveAtan2 adds 2π to negatives, so (0,
        /// -1) gives 3π/2 instead of -π/2.
        /// </summary>
        public double Atan2 => Math.Atan2(Y, X);
        public double PositiveAtan2 { get { var z = Math.Atan2(Y, X); return z < 0 ? z + Math.PI * 2 : z; } }

        /// <summary>
        /// Solves nx·X + ny·Y + nz·Z + d = 0 for Y and keeps X and Z. With normal (0, 1, 0) and d =
        /// -5, Y becomes 5; a plane whose normal Y is 0 gives an infinite or NaN Y.
        /// </summary>
        public WideVector3 SnapYToPlane(in Plane plane) =>
            new WideVector3(X, (X * plane.Normal.X + Z * plane.Normal.Z + plane.d) / -plane.Normal.Y, Z);

        #region shared singleton constants

        /// <summary>
        /// These are built anew on each access. MaxValue and MinValue fit as starting bounds for
        /// Min/Max accumulation. NaN never equals itself under == or Equals.
        /// </summary>
        public static WideVector3 MinValue => new WideVector3(double.MinValue, double.MinValue, double.MinValue);
        public static WideVector3 MaxValue => new WideVector3(double.MaxValue, double.MaxValue, double.MaxValue);
        public static WideVector3 NaN => new WideVector3(double.NaN, double.NaN, double.NaN);
        #endregion

        #region altering static methods

        /// <summary>
        /// Takes the minimum per component, so the result can mix components from both inputs; a
        /// NaN in either input propagates.
        /// </summary>
        public static WideVector3 Min(in WideVector3 a, in WideVector3 b)
        {
            return new WideVector3(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        }
        public static WideVector3 Max(in WideVector3 a, in WideVector3 b)
        {
            return new WideVector3(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));
        }
        #endregion

        #region indexing properties

        /// <summary>
        /// Index 1 is Y and 2 is Z; every other index, including negative values and 3, reads or
        /// writes X without any range check.
        /// </summary>
        public double this[Int32 i]
        {
            get => i == 1 ? Y : i == 2 ? Z : X;
            set { if (i == 1) Y = value; else if (i == 2) Z = value; else X = value; }
        }
        #endregion

        #region constructors

        public WideVector3(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }
        public WideVector3(in WideVector2 xy, double z)
        {
            X = xy.X;
            Y = xy.Y;
            Z = z;
        }
        public WideVector3(in Vector3 narrow)
        {
            X = narrow.X;
            Y = narrow.Y;
            Z = narrow.Z;
        }
        public WideVector3(in GShark.Geometry.Point3 p)
        {
            X = p.X;
            Y = p.Y;
            Z = p.Z;
        }
        /// <summary>
        /// Null or fewer than three entries give the origin, and entries past the third are
        /// ignored. Each entry that is neither IfcReal nor IfcInteger becomes 0.
        /// </summary>
        internal WideVector3(IfcDefinedType[] coords)
        {
            if (coords?.Length >= 3)
            {
                X = coords[0] is IfcReal xr ? xr.Value : coords[0] is IfcInteger xi ? xi.Value : 0;
                Y = coords[1] is IfcReal yr ? yr.Value : coords[1] is IfcInteger yi ? yi.Value : 0;
                Z = coords[2] is IfcReal zr ? zr.Value : coords[2] is IfcInteger zi ? zi.Value : 0;
            }
            else { X = Y = Z = 0; }
        }
        public static explicit operator WideVector3((double, double, double) tuple) => new WideVector3(tuple.Item1, tuple.Item2, tuple.Item3);
        #endregion

        #region indirect interedit methods
        /// <summary>
        /// unitDir must have unit length for the rotation formula to hold. Each call builds a new
        /// rotater; for many angles around the same axis, keep one PointAroundLineRotater and call
        /// Rotate repeatedly.
        /// </summary>
        public WideVector3 RotateAround(in WideVector3 origin, in WideVector3 unitDir, double radians)
        {
            var rotater = new PointAroundLineRotater(in origin, in unitDir, in this);
            return rotater.Rotate(radians);
        }
        /// <summary>
        /// Equals the scalar triple product a·(b×c), six times the signed volume of the tetrahedron
        /// (0,a,b,c). The sign tells which side of the plane through 0, b and c the point a lies
        /// on.
        /// </summary>
        /// <summary>
        /// Six times the signed volume of the tetrahedron a, b, c, apex.
        /// </summary>
        public static double SignedVolumeOfTetrahedronX6(in WideVector3 a, in WideVector3 b, in WideVector3 c, in WideVector3 apex) => SignedVolumeOfTetrahedronX6(a - apex, b - apex, c - apex);

        /// <summary>
        /// Example: a = (0, 0, 1), b = (1, 0, 0), c = (0, 1, 0) gives b×c = (0, 0, 1) and a result
        /// of 1. Coplanar inputs give 0.
        /// </summary>
        public static double SignedVolumeOfTetrahedronX6(in WideVector3 a, in WideVector3 b, in WideVector3 c)
        {
            var bxc = Cross(in b, in c);
            return a.Dot(in bxc);
        }
        /// <summary>
        /// Each point is projected onto this axis by dot product and the min/max is grown from an
        /// empty range, so an empty array returns WideRange1.Empty. The axis need not be unit, but
        /// values then scale with its length. Two sets whose ranges do not overlap on some axis are
        /// disjoint.
        /// </summary>
        public WideRange1 TRangeOnSeparatingAxisFor(WideVector3[] points)
        {
            var range = WideRange1.Empty;
            for (int i = 0; i < points.Length; i++)
            {
                var unilocational = points[i].Dot(in this);
                range.Include(in unilocational);
            }
            return range;
        }
        /// <summary>
        /// The range starts from the first vertex's value, so it is never empty.
        /// </summary>
        public WideRange1 TRangeOnSeparatingAxisFor(in IGroup<WideVector3> triangle)
        {
            var a = triangle.pos(0).Dot(this);
            var b = triangle.pos(1).Dot(this);
            var c = triangle.pos(2).Dot(this);
            var range = new WideRange1(a);
            range.Include(in b);
            range.Include(in c);
            return range;
        }

        /// <summary>
        /// t is not clamped, so the result may lie beyond either end of the segment;
        /// NearestPointOnLineSegment clamps t to 0..1 first.
        /// </summary>
        public WideVector3 ProjectOnto(in WideLine3 line)
        {
            var tOfClosest = line.TOf(in this);
            return line.Lerp(in tOfClosest);
        }
        public double NearestTOnLine(in WideLine3 line) => line.TOf(in this);
        public double NearestTOnLineSegment(in WideLine3 line) => FloatingExtensions.Clamp01(line.TOf(in this));

        public WideVector3 NearestPointOnLineSegment(in WideLine3 line)
        {
            var tOfClosest = FloatingExtensions.Clamp01(line.TOf(in this));
            return line.Lerp(in tOfClosest);
        }

        /// <summary>
        /// A degenerate triangle yields a NaN normal and returns null. Otherwise the point is
        /// dropped onto the plane and kept only when all three barycentric weights are
        /// non-negative, meaning on or inside the triangle.
        /// </summary>
        public WideVector3? ProjectsIntoTriangle(IGroup<WideVector3> triangle)
        {
            var plane = new Plane(triangle, true);
            if (double.IsNaN(plane.Normal.X)) return null;
            var onPlane = ProjectedOnto(in plane);
            var uv = onPlane.BarycentricUV(triangle);
            return double.IsNaN(uv.U) || uv.U < 0 || uv.V < 0 || uv.W < 0 ? default(WideVector3?) : onPlane;
        }
        /// <summary>
        /// The first triangle with a usable normal defines the plane for all of them, so every
        /// triangle must lie in that plane. An empty or all-degenerate list returns null, and the
        /// first triangle that contains the projected point wins.
        /// </summary>
        public WideVector3? ProjectsIntoCoplanarTriangles(List<IGroup<WideVector3>> tris)
        {
            bool didNormeSomething = false;
            Plane plane = default;
            foreach (var tri in tris)
            {
                plane = new Plane(tri, true);
                if (!double.IsNaN(plane.Normal.X))
                {
                    didNormeSomething = true;
                    break;
                }
            }
            if (!didNormeSomething) return null;

            var onPlane = ProjectedOnto(in plane);
            foreach (var tri in tris)
            {
                var uv = onPlane.BarycentricUV(tri);
                if (!double.IsNaN(uv.U) && uv.U >= 0 && uv.V >= 0 && uv.W >= 0) return onPlane;
            }
            return null;
        }
        /// <summary>
        /// Only the three edges are considered, so a point above the interior gets an edge point,
        /// not its perpendicular foot.
        /// </summary>
        public WideVector3 NearestPointOnHollowTriangle(IGroup<WideVector3> triangle)
        {
            var edges = WideTriangle3.GetEdges(triangle);
            return NearestPointOnHollowTriangle(edges);
        }
        /// <summary>
        /// Needs at least three edges. Each edge contributes its clamped closest point and the
        /// smallest squared distance wins. On ties a later edge is chosen: n0 = n1 = 1 with n2 = 2
        /// fails n0 &lt; n1, passes n1 &lt; n2, and returns edge 1.
        /// </summary>
        public WideVector3 NearestPointOnHollowTriangle(WideLine3[] edges)
        {
            var t0 = NearestTOnLineSegment(in edges[0]);
            var t1 = NearestTOnLineSegment(in edges[1]);
            var t2 = NearestTOnLineSegment(in edges[2]);
            var neerLerp0 = edges[0].Lerp(in t0);
            var nearLerp1 = edges[1].Lerp(in t1);
            var nearLerp2 = edges[2].Lerp(in t2);

            var n0 = neerLerp0.DistanceSquared(in this);
            var n1 = nearLerp1.DistanceSquared(in this);
            var n2 = nearLerp2.DistanceSquared(in this);

            if (n0 < n1)
            {
                if (n0 < n2)
                {
                    return neerLerp0;
                }
                else
                {
                    return nearLerp2;
                }
            }
            else if (n1 < n2)
            {
                return nearLerp1;
            }
            else
            {
                return nearLerp2;
            }
        }
        /// <summary>
        /// When the perpendicular foot lies inside the triangle it is the closest point; otherwise
        /// the closest point must be on the boundary, which the edge search supplies.
        /// </summary>
        public WideVector3 NearestPointOnTriangle(IGroup<WideVector3> triangle)
        {
            var pit = ProjectsIntoTriangle(triangle);
            return pit ?? NearestPointOnHollowTriangle(triangle);
        }
        /// <summary>
        /// In coplanar mode an interior hit returns at once, because within one plane no edge point
        /// is closer than the perpendicular foot. Otherwise every interior projection and every
        /// edge nearest point is offered to the tracker, and the shortest segment's end is returned
        /// when the tracker holds one.
        /// </summary>
        public WideVector3? NearestPointOnTriangles(List<IGroup<WideVector3>> tris, bool coplanarTris = false, WideVector3? idealPos = null)
        {
            var tracker = idealPos.HasValue ? new ShortestSegmentTracker(new WideLine3(in this, idealPos.Value)) : new ShortestSegmentTracker();
            if (coplanarTris)
            {
                var vatPit = ProjectsIntoCoplanarTriangles(tris);
                if (vatPit.HasValue) return vatPit.Value;
            }
            else foreach (var tri in tris)
                {

                    var pit = ProjectsIntoTriangle(tri);
                    if (pit.HasValue) tracker.Consider(new WideLine3(in this, pit.Value));
                }
            foreach (var tri in tris)
            {
                var near = NearestPointOnHollowTriangle(tri);
                tracker.Consider(new WideLine3(this, near));
            }
            return tracker.GotOne ? tracker.Shortest.End : default(WideVector3?);
        }
        public WideVector2 BarycentricUV(IGroup<WideVector3> triangle)
            => new BarycentricTriangle3D(triangle).UV(in this);

        #endregion

        #region overridden System methods

        /// <summary>
        /// Components use the current culture and are separated by "; ", so a decimal comma does
        /// not collide with the separator.
        /// </summary>
        public override string ToString() => $"{this.X}; {this.Y}; {this.Z}";
        public string ToString(string format) => X.ToString(format) + "; " + Y.ToString(format) + "; " + Z.ToString(format);
        /// <summary>
        /// Comparison is exact per component, so a vector containing NaN is not equal to itself.
        /// </summary>
        public bool Equals(WideVector3 other) => X == other.X && Y == other.Y && Z == other.Z;
        public override bool Equals(object obj) => obj is WideVector3 wadd && Equals(wadd);
        /// <summary>
        /// Works out to X ^ RotL(Y, 14) ^ RotL(Z, 7); the rotations make swapped components, such
        /// as (1, 2, 3) and (2, 1, 3), usually hash differently, unlike a plain XOR.
        /// </summary>
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode().RotL(7) ^ Z.GetHashCode()).RotL(7);
        #endregion

        #region vector algebra operators

        public static bool operator ==(in WideVector3 a, in WideVector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(in WideVector3 a, in WideVector3 b) => a.X != b.X || a.Y != b.Y || a.Z != b.Z;
        public static WideVector3 operator -(in WideVector3 v) => new WideVector3(-v.X, -v.Y, -v.Z);
        public static WideVector3 operator -(in WideVector3 a, in WideVector3 b) => new WideVector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static WideVector3 operator +(in WideVector3 a, in WideVector3 b) => new WideVector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static WideVector3 operator *(in WideVector3 v, double d) => new WideVector3(v.X * d, v.Y * d, v.Z * d);
        /// <summary>
        /// This is the component-wise product, not the dot product.
        /// </summary>
        public static WideVector3 operator *(in WideVector3 a, in WideVector3 b) => new WideVector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);

        #endregion

        #region additional implementation methods

        public double Dot(in WideVector3 other) => X * other.X + Y * other.Y + Z * other.Z;
        public WideVector3 Cross(in WideVector3 b) => WideVector3.Cross(this, b);
        /// <summary>
        /// Right-handed cross product: (1, 0, 0) × (0, 1, 0) gives (0, 0, 1).
        /// </summary>
        public static WideVector3 Cross(in WideVector3 a, in WideVector3 b) => new WideVector3(a.Y * b.Z - b.Y * a.Z, a.Z * b.X - b.Z * a.X, a.X * b.Y - b.X * a.Y);
        public double Manhattan(in WideVector3 other) => Math.Abs(X - other.X) + Math.Abs(Y - other.Y) + Math.Abs(Z - other.Z);
        public double Distance(in WideVector3 other) => Math.Sqrt(DistanceSquared(in other));
        public double DistanceSquared(in WideVector3 other) { double dx = X - other.X, dy = Y - other.Y, dz = Z - other.Z; return dx * dx + dy * dy + dz * dz; }
        public double LengthSquared => X * X + Y * Y + Z * Z;
        public double Length => Math.Sqrt(LengthSquared);
        /// <summary>
        /// This vector scaled to unit length; a zero vector stays zero.
        /// </summary>
        public WideVector3 Normalized { get { var length = Length; return length == 0 ? this : this * (1 / length); } }

        public static readonly WideVector3 ZAxis = new WideVector3(0, 0, 1);
        public bool IsAnyNaN => HasNaN;

        /// <summary>
        /// Fraction 0 returns this and 1 returns to; values outside 0..1 extrapolate along the
        /// line.
        /// </summary>
        public WideVector3 Lerp(in WideVector3 to, double fraction = 0.5) => new WideVector3(
            X + (to.X - X) * fraction, Y + (to.Y - Y) * fraction, Z + (to.Z - Z) * fraction);

        /// <summary>
        /// This point dropped straight onto the plane (along its normal, which need not be unit).
        /// </summary>
        public WideVector3 ProjectedOnto(in Plane plane)
        {
            // A zero-length normal leaves the point where it is instead of dividing by zero.
            double lenSq = plane.normal.LengthSquared;
            if (lenSq == 0) return this;
            return this - plane.normal * (plane.SignedDistanceToPoint(in this) / lenSq);
        }

        /// <summary>
        /// The two points become a WideLine3 segment, so the result is clamped at the ends rather
        /// than measured to the infinite line.
        /// </summary>
        public double DistanceSquaredToLine(in WideVector3 start, in WideVector3 end) => DistanceSquaredToLineSegment(new WideLine3(start, end));

        /// <summary>
        /// Ray (start + t * direction) against triangle v0 v1 v2 (Moller-Trumbore). With cullBackFaces only
        /// triangles facing the ray (counter-clockwise seen from the start) are hit; with
        /// withinSegment only hits with t in 0..1 count, otherwise any t >= 0.
        /// </summary>
        public static bool IntersectTriangle(in WideVector3 start, in WideVector3 direction, in WideVector3 v0, in WideVector3 v1, in WideVector3 v2,
            out double t, bool cullBackFaces = false, bool withinSegment = false)
        {
            // t is set first so that every miss leaves it at 0. A determinant near zero means the
            // ray runs parallel to the plane. With culling, a negative determinant (a back face)
            // is rejected as well. u and v are barycentric weights and must stay within the
            // triangle, and a negative t lies behind the start.
            t = 0;
            var e1 = v1 - v0;
            var e2 = v2 - v0;
            var p = direction.Cross(e2);
            double det = e1.Dot(p);
            if (cullBackFaces ? det < 1e-20 : Math.Abs(det) < 1e-20) return false;
            double inv = 1 / det;
            var s = start - v0;
            double u = s.Dot(p) * inv;
            if (u < 0 || u > 1) return false;
            var q = s.Cross(e1);
            double v = direction.Dot(q) * inv;
            if (v < 0 || u + v > 1) return false;
            t = e2.Dot(q) * inv;
            if (t < 0) return false;
            return !withinSegment || t <= 1;
        }

        public double DistanceToLineSegment(in WideLine3 segment) => Math.Sqrt(DistanceSquaredToLineSegment(in segment));
        /// <summary>
        /// t below 0 or above 1 means the closest point is an endpoint, so that endpoint's distance
        /// is returned directly.
        /// </summary>
        public double DistanceSquaredToLineSegment(in WideLine3 segment)
        {
            var t = segment.TOf(in this);
            if (t < 0) return segment.Start.DistanceSquared(in this);
            if (t > 1) return segment.End.DistanceSquared(in this);
            return segment.Lerp(in t).DistanceSquared(in this);
        }
        public WideVector3 ExamplePerpendicular => ExampleNonUnitPerpendicular.Normalized;
        /// <summary>
        /// Zeroes the smallest-magnitude component and swaps the other two with one sign flipped,
        /// giving a dot product of zero: (0, Z, -Y)·(X, Y, Z) = YZ - ZY. For (1, 0, 0) the result
        /// is (0, 0, 1). Avoiding the smallest component keeps the result away from zero length
        /// unless the input is zero.
        /// </summary>
        public WideVector3 ExampleNonUnitPerpendicular
        {
            get
            {
                double ax = Math.Abs(X), ay = Math.Abs(Y), az = Math.Abs(Z);
                if (ax <= ay)
                    return ax <= az ? new WideVector3(0, Z, -Y) : new WideVector3(Y, -X, 0.0f);
                return ay <= az ? new WideVector3(-Z, 0, X) : new WideVector3(Y, -X, 0.0f);
            }
        }
        /// <summary>
        /// Chooses the same branch as ExampleNonUnitPerpendicular.
        /// </summary>
        public void GetExampleTangent(out WideVector3 tang, bool normalize = true)
        {
            double ax = Math.Abs(X), ay = Math.Abs(Y), az = Math.Abs(Z);
            if (ax <= ay)
                if (ax <= az) tang = new WideVector3(0, Z, -Y);
                else tang = new WideVector3(Y, -X, 0.0f);
            else if (ay <= az) tang = new WideVector3(-Z, 0, X);
            else tang = new WideVector3(Y, -X, 0.0f);
            if (normalize) tang = tang.Normalized;
        }
        /// <summary>
        /// tang2 is tang × this, written out with tang's zero component dropped, so tang, tang2 and
        /// this are mutually perpendicular. Unnormalized, tang2 has length |tang|·|this|.
        /// </summary>
        public void GetExampleTangents(out WideVector3 tang, out WideVector3 tang2, bool normalize = true)
        {
            double ax = Math.Abs(X), ay = Math.Abs(Y), az = Math.Abs(Z);
            if (ax <= ay)
                if (ax <= az)
                {
                    tang = new WideVector3(0, Z, -Y);
                    tang2 = new WideVector3(tang.Y * Z - Y * tang.Z, tang.Z * X, -X * tang.Y);
                }
                else
                {
                    tang = new WideVector3(Y, -X, 0.0f);
                    tang2 = new WideVector3(tang.Y * Z, -Z * tang.X, tang.X * Y - X * tang.Y);
                }
            else if (ay <= az)
            {
                tang = new WideVector3(-Z, 0, X);
                tang2 = new WideVector3(-Y * tang.Z, tang.Z * X - Z * tang.X, tang.X * Y);
            }
            else
            {
                tang = new WideVector3(Y, -X, 0.0f);
                tang2 = new WideVector3(tang.Y * Z, -Z * tang.X, tang.X * Y - X * tang.Y);
            }

            if (normalize)
            {
                tang = tang.Normalized;
                tang2 = tang2.Normalized;
            }
        }

        /// <summary>
        /// Because tang × tang2 = -|tang|²·this, putting tang in X and tang2 in Y gives X × Y = -Z,
        /// the opposite handedness to GetExampleTransformMatrixGood.
        /// </summary>
        public WideMatrix43 GetExampleTransformMatrixAccidentallyFlippingHandedness(bool checkUnit = true)
        {
            // The check allows squared lengths 0.99 to 1.01, meaning lengths of roughly 0.995 to
            // 1.005.
            if (checkUnit && Math.Abs(LengthSquared - 1) > 0.01) throw new Exception("normal not normalized");
            GetExampleTangents(out var cross, out var cross2);
            return new WideMatrix43
            {
                XDirection = cross,
                YDirection = cross2,
                ZDirection = this
            };
        }

        /// <summary>
        /// With tang2 in X and tang in Y, X × Y = +|tang|²·this, so the frame is right-handed
        /// around this vector.
        /// </summary>
        public WideMatrix43 GetExampleTransformMatrixGood(bool checkUnit = true)
        {
            if (checkUnit && Math.Abs(LengthSquared - 1) > 0.01) throw new Exception("normal not normalized");
            GetExampleTangents(out var cross, out var cross2);
            return new WideMatrix43
            {
                XDirection = cross2,
                YDirection = cross,
                ZDirection = this
            };
        }
        /// <summary>
        /// Pitch, Yaw and Roll alias X, Y and Z when the vector holds Euler angles in radians.
        /// </summary>
        public double Pitch { get => X; set => X = value; }
        public double Yaw { get => Y; set => Y = value; }
        public double Roll { get => Z; set => Z = value; }
        public bool ContainsNans => double.IsNaN(X) || double.IsNaN(Y) || double.IsNaN(Z);
        public WideVector3 RadiansToDirection()
        {
            // Starts from a Z rotation by Roll, then chains Pitch about X and Yaw about Y, and
            // returns the matrix's Z direction.
            var rot = WideMatrix43.RotatedZ(Roll).RotateX(Pitch).RotateY(Yaw);
            return rot.ZDirection;
        }
        public void StandardizeRadians()
        {
            X = X.StandardizeRadians();
            Y = Y.StandardizeRadians();
            Z = Z.StandardizeRadians();
        }
        public void FlipRadians()
        {
            // Adds π to every angle and standardizes each one again.
            Roll = (Roll + Math.PI).StandardizeRadians();
            Pitch = (Pitch + Math.PI).StandardizeRadians();
            Yaw = (Yaw + Math.PI).StandardizeRadians();
        }
        /// <summary>
        /// Standardizes the angle, then tests the half-open range (-π/2, π/2]; 2.0 radians lies
        /// outside and gives false.
        /// </summary>
        bool MinimalRadians(double radians)
        {
            var std = radians.StandardizeRadians();
            return std <= Math.PI / 2 && std > -Math.PI / 2;
        }
        /// <summary>
        /// When pitch is outside that range, all three angles are flipped and true is returned;
        /// otherwise the angles are only standardized and false tells the caller no flip took
        /// place.
        /// </summary>
        public bool MinimizePitch()
        {
            if (!MinimalRadians(Pitch))
            {
                FlipRadians();
                return true;
            }
            StandardizeRadians();
            return false;
        }
        #endregion

        #region serialization methods

        public void Serialize(Archive archive)
        {
            // Version 10 and later archives store three doubles. Older ones go through a float
            // Vector3 whose components are copied into the fields.
            if (archive.Version >= 10)
            {
                archive.Serialize(ref X);
                archive.Serialize(ref Y);
                archive.Serialize(ref Z);
            }
            else
            {
                var v = new Vector3();
                v.Serialize(archive); X = v.X; Y = v.Y; Z = v.Z;
            }
        }
        /// <summary>
        /// Read must consume X, Y, Z in the same order Write produced them.
        /// </summary>
        public void Write(WritePacket packet) => packet.Write(X).Write(Y).Write(Z);
        public void Read(ReadPacket packet) => packet.Read(out X).Read(out Y).Read(out Z);
        #endregion

        #region inner classes

        /// <summary>
        /// Rotates a point about an axis with Rodrigues' formula, p(θ) = f(1 - cos θ) + p cos θ +
        /// (d × (p - o)) sin θ. Here f is the point's foot on the axis, d the unit direction and o
        /// the axis origin. Each multiplier vector holds the three coefficients for one output
        /// coordinate.
        /// </summary>
        public class PointAroundLineRotater
        {
            private WideVector3 xMultipliers;
            private WideVector3 yMultipliers;
            private WideVector3 zMultipliers;

            public PointAroundLineRotater(in WideVector3 origin, in WideVector3 unitDir, in WideVector3 startPoint)
            {
                var dx2 = unitDir.X * unitDir.X;
                var dy2 = unitDir.Y * unitDir.Y;
                var dz2 = unitDir.Z * unitDir.Z;
                // Assuming unit length, each first coefficient reduces to o + d·(d·(p - o)), the
                // foot of the perpendicular from the point onto the axis. Each third coefficient
                // is a component of d × (p - o).
                var d_p = unitDir.Dot(in startPoint);
                this.xMultipliers = new WideVector3(
					    origin.X * (dy2+dz2) - unitDir.X * (origin.Y * unitDir.Y + origin.Z * unitDir.Z - d_p),
					    startPoint.X,
					    -origin.Z * unitDir.Y + origin.Y * unitDir.Z - unitDir.Z * startPoint.Y + unitDir.Y * startPoint.Z);

                this.yMultipliers = new Apex.WideVector3(
                        origin.Y * (dx2+dz2) - unitDir.Y * (origin.Z * unitDir.Z + origin.X * unitDir.X - d_p),
                        startPoint.Y,
                        origin.Z * unitDir.X  - origin.X * unitDir.Z + unitDir.Z * startPoint.X - unitDir.X * startPoint.Z);

                this.zMultipliers = new Apex.WideVector3(
						    origin.Z * (dx2+dy2) - unitDir.Z * (origin.X * unitDir.X + origin.Y * unitDir.Y - d_p),
						    startPoint.Z,
						    -origin.Y * unitDir.X + origin.X * unitDir.Y - unitDir.Y * startPoint.X + unitDir.X * startPoint.Y);
            }

            public WideVector3 Rotate(double radians)
            {
                // At θ = 0 the weights are (0, 1, 0), which returns the start point exactly.
                var sin = Math.Sin(radians);
                var cos = Math.Cos(radians);
                var cosifier = new WideVector3(1 - cos, cos, sin);
                return new WideVector3(
					xMultipliers.Dot(in cosifier),
					yMultipliers.Dot(in cosifier),
					zMultipliers.Dot(in cosifier));
            }
        }

        public class Array : ArrayGroup<WideVector3>
        {
            public Array(WideVector3[] vertsIn) : base(vertsIn) { }
        }

        /// <summary>
        /// A doubly linked ring of indices kept in parallel next/prev arrays, with count tracking
        /// how many are still linked.
        /// </summary>
        private sealed class IndexRing
        {
            public int count;
            public int[] next;
            public int[] prev;

            /// <summary>
            /// Splices i out by joining its neighbours, then marks i with -1 on both sides. i must
            /// still be linked, because a second call would use those -1 markers as indices.
            /// </summary>
            internal void Unlink(int i)
            {
                count--;
                var after = next[i];
                var before = prev[i];
                prev[after] = before;
                next[before] = after;
                next[i] = -1;
                prev[i] = -1;
            }
        }
        #endregion
    }
}

namespace Apex
{
    #region extensions
    public static class IntExtensions
    {
        /// <summary>
        /// The int form shifts through uint so the right shift is logical and the sign bit is not
        /// smeared. C# masks shift counts to five bits, so a count of 0 returns x unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int RotL(this int x, int count) => x << count | (int)((uint)x >> 32 - count);
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint RotL(this uint x, int count) => x << count | x >> 32 - count;
        /// <summary>
        /// Mirrors RotL: the right shift moves low bits out and the left shift wraps them back in
        /// at the top.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static int RotR(this int x, int count) => (int)((uint)x >> count) | x << 32 - count;
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static uint RotR(this uint x, int count) => x >> count | x << 32 - count;
    }
    #endregion
}

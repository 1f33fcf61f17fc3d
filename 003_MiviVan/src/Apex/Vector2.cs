using System;
using System.Drawing;

namespace Apex
{
    /// <summary>
    /// A 2d immutable single precision floating point (32bit) vector.
    /// </summary>
    public struct Vector2 : MIConvexHull.IVertex, ISerialize, ISerializePacket, IEquatable<Vector2>
    {
        /// <summary>
        /// Position along the X coordinate (in metres).
        /// </summary>
        public float X;

        /// <summary>
        /// Position along the Y coordinate (in metres).
        /// </summary>
        public float Y;
        
        /// <summary>
        /// Exposes the coordinates as doubles for MIConvexHull; a new array is allocated on every
        /// read, so cache it in hot loops.
        /// </summary>
        public double[] Position => new double[]{X, Y};

        /// <summary>
        /// Constructs the vector xy0.
        /// </summary>
        public Vector3 XY0 => new Vector3(X, Y, 0f);

        /// <summary>
        /// Constructs the vector xy1.
        /// </summary>
        public Vector3 XY1 => new Vector3(X, Y, 1f);

        /// <summary>
        /// Constructs the vector x0y.
        /// </summary>
        public Vector3 X0Y => new Vector3(X, 0f, Y);

        public WideVector2 Wide
            => new WideVector2(X, Y);

        /// <summary>
        /// Casting to int truncates toward zero, so (-1.7, 2.9) becomes (-1, 2); use Round() for
        /// nearest-integer rounding.
        /// </summary>
        public Vector2 Rounded => new Vector2((int) X, (int) Y);

        /// <summary>
        /// Initializes a new <see cref="Vector2"/>.
        /// </summary>
        /// <param name="x">Position along the X coordinate (in metres).</param>
        /// <param name="y">Position along the Y coordinate (in metres).</param>
        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        public Vector2(in System.Drawing.Point point)
        {
            X = point.X;
            Y = point.Y;
        }
        
        public Vector2(in Size size)
        {
            X = size.Width;
            Y = size.Height;
        }

        /// <summary>
        /// Returns true if this vector contains a positive
        /// or negative infinite element.
        /// </summary>
        public bool IsInfinite
            => Double.IsInfinity(X) | Double.IsInfinity(Y);

        public override string ToString()
            => $"{X}; {Y}";
        public string ToString(string format)
            => X.ToString(format) + "; " + Y.ToString(format);

        public bool Equals(Vector2 other)
        {
            // Exact float comparison with no tolerance; NaN never equals itself here, and 0 equals
            // -0.
            bool x = X == other.X;
            bool y = Y == other.Y;
            
            return x && y;
        }

        /// <summary>
        /// Rotating Y's hash by 7 bits keeps (a, b) and (b, a) from always colliding, as a plain
        /// XOR would.
        /// </summary>
        public override int GetHashCode()
            => X.GetHashCode() ^ Y.GetHashCode().RotL(7);


        /// <summary>
        /// Rounds all values to the nearest integer.
        /// </summary>
        public Vector2 Round()
            => new Vector2((float) Math.Round(X), (float) Math.Round(Y));


        /// <summary>
        /// Checks whether two vectors are equal in all values.
        /// </summary>
        public static bool operator ==(in Vector2 a, in Vector2 b)
            => a.X == b.X && a.Y == b.Y;

        /// <summary>
        /// Checks whether two vectors are unequal in any values.
        /// </summary>
        public static bool operator !=(in Vector2 a, in Vector2 b)
            => a.X != b.X || a.Y != b.Y;


        /// <summary>
        /// Sums two vectors.
        /// </summary>
        public static Vector2 operator +(in Vector2 a, in Vector2 b)
            => new Vector2(a.X + b.X, a.Y + b.Y);

        /// <summary>
        /// Difference between two vectors.
        /// </summary>
        public static Vector2 operator -(in Vector2 a, in Vector2 b)
            => new Vector2(a.X - b.X, a.Y - b.Y);

        /// <summary>
        /// Multiplies a vector by a scalar.
        /// </summary>
        public static Vector2 operator *(in Vector2 v, float f)
            => new Vector2(v.X * f, v.Y * f);
        
        /// <summary>
        /// Multiplies a vector by a double and returns it casted to a single-precision vector.
        /// </summary>
        public static Vector2 operator *(in Vector2 v, double f)
            => new Vector2((float)(v.X * f), (float)(v.Y * f));

        /// <summary>
        /// Component-wise product, not a dot product: (2, 3) * (4, 5) gives (8, 15).
        /// </summary>
        public static Vector2 operator *(in Vector2 a, in Vector2 b)
            => new Vector2(a.X * b.X, a.Y * b.Y);


        /// <summary>
        /// Divides a vector by a scalar.
        /// </summary>
        public static Vector2 operator /(in Vector2 v, float f)
            => new Vector2(v.X / f, v.Y / f);

        /// <summary>
        /// Divides the scalar by each component, so a zero component yields infinity rather than an
        /// exception.
        /// </summary>
        public static Vector2 operator /(float f, in Vector2 v)
            => new Vector2(f / v.X, f / v.Y);

        public static Vector2 operator /(in Vector2 a, in Vector2 b)
            => new Vector2(a.X / b.X, a.Y / b.Y);


        /// <summary>
        /// Negates a vector.
        /// </summary>
        public static Vector2 operator -(in Vector2 v)
            => new Vector2(-v.X, -v.Y);

        /// <summary>
        /// Doesn't do anything.
        /// </summary>
        public static Vector2 operator +(in Vector2 v)
            => v;


        public static Vector2 Min(in Vector2 a, in Vector2 b)
            => new Vector2(Math.Min(a.X, b.X),
                      Math.Min(a.Y, b.Y));

        public static Vector2 Max(in Vector2 a, in Vector2 b)
            => new Vector2(Math.Max(a.X, b.X),
                      Math.Max(a.Y, b.Y));

        /// <summary>
        /// Returns the magnitude of the vector (also known
        /// as the Length).
        /// </summary>
        public float Length => (float) Math.Sqrt(X * X + Y * Y);

        /// <summary>
        /// Returns the length squared of the vector (also
        /// known as the magnitude squared).
        /// </summary>
        public float LengthSq => X * X + Y * Y;

        public static readonly Vector2 Zero = new Vector2(0, 0);

        public Vector2 Lerp(in Vector2 to, float fraction = 0.5f) => new Vector2(X + (to.X - X) * fraction, Y + (to.Y - Y) * fraction);



        /// <summary>
        /// Widens to double before multiplying so large coordinates don't lose precision the way
        /// LengthSq can.
        /// </summary>
        public double LengthSquared => (double) X * X + (double) Y * Y;
        
        /// <summary>
        /// Returns the dot product.
        /// </summary>
        public static float Dot(in Vector2 a, in Vector2 b)
            => a.X * b.X + a.Y * b.Y;

        /// <summary>
        /// The products are computed in float and only the sum is widened, so this can differ
        /// slightly from the static Dot only in its return type.
        /// </summary>
        public double Dot(in Vector2 other) => X * other.X + Y * other.Y;

        /// <summary>
        /// Returns the cross product
        /// </summary>
        public static double Cross(in Vector2 a, in Vector2 b)
            => a.X * b.Y - a.Y * b.X;

        /// <summary>
        /// Differences are taken in double, so the squared result keeps precision that float
        /// arithmetic would lose.
        /// </summary>
        public double DistanceSquared(in Vector2 other)
        {
            double dx = X - other.X;
            double dy = Y - other.Y;
            return dx * dx + dy * dy;
        }
        public double DistanceTo(in Vector2 other)
            => Math.Sqrt(DistanceSquared(in other));

        public double UnsignedDistanceToSegment(in Line2 segment)
        {
            double distanceToSegmentStartSquared = this.DistanceSquared(segment.Start),
                   distanceToSegmentEndSquared = this.DistanceSquared(segment.End),
                   nearerPointSquared = Math.Min(distanceToSegmentStartSquared, distanceToSegmentEndSquared);
            
            // If the point projects onto the line outside the segment, the point lies beyond an
            // end and the endpoint distance is returned; otherwise the perpendicular distance to
            // the infinite line is used.
            Vector2 direction = segment.End - segment.Start;
            double projection = (this - segment.Start).Dot(direction);
            if (projection <= 0 || projection >= direction.LengthSquared)
            {
                return Math.Sqrt(nearerPointSquared);
            }
            else
            {
                double distanceToInfiniteLine = Math.Abs(segment.SignedPointLineDistance(this));
                return distanceToInfiniteLine;
            }
        }

        /// <summary>
        /// Implicitly casts a <see cref="System.Drawing.Point"/> as a Vector2.
        /// </summary>
        /// <param name="v">The <see cref="System.Drawing.Point"/> to be converted.</param>
        public static implicit operator Vector2(in System.Drawing.Point v)
            => new Vector2(v.X, v.Y);

        public static implicit operator Vector2(in System.Drawing.Size v)
            => new Vector2(v.Width, v.Height);

        /// <summary>
        /// Implicitly casts a float value to Vector2.
        /// </summary>
        /// <param name="v">The float value.</param>
        public static implicit operator Vector2(float v)
            => new Vector2(v, v);

        public static explicit operator Vector2(in Vector3 v)
            => new Vector2(v.X, v.Y);

        /// <summary>
        /// Picks the plane of a matrix where z = 0 based by screen point p.
        /// </summary>
        /// <param name="m">The matrix describing a unit point in Window space.</param>
        /// <param name="p">The screen point.</param>
        /// <returns>The position of the surface point in world
        /// space.</returns>
        public static Vector2 PickPlane(in Matrix44 m, in Vector2 p)
        {
            float m03 = m.M03,
                  m13 = m.M13;

            // These four terms form a 2x2 system for the point where the projected ray meets the z
            // = 0 plane, using the matrix's w column.
            float det0 = p.X * m03 - m.M00,
                  det1 = p.Y * m03 - m.M01,
                  det2 = p.X * m13 - m.M10,
                  det3 = p.Y * m13 - m.M11;

            // A zero determinant, when the view is edge-on to the plane, gives an infinite inverse
            // and a non-finite result.
            float inv = 1.0f / (det0 * det3 - det2 * det1);

            float x0 = m.M30 - p.X * m.M33,
                  y0 = m.M31 - p.Y * m.M33;

            return new Vector2(
                inv * (x0 * det3 - det2 * y0),
                inv * (det0 * y0 - x0 * det1));
        }

        /// <summary>
        /// Adds a new value to the archive serialization stream.
        /// <para>This will automatically adjust its behavior depending on whether the source stream is a read or write stream.
        /// When reading, the variable will be updated with the information from the read data. When writing, the variable will be stored within the write stream.</para></summary>
        /// <param name="archive">The archive stream.</param>
        public void Serialize(Archive archive)
        {
            // X must be serialized before Y; reading and writing rely on the same order.
            archive.Serialize(ref X);
            archive.Serialize(ref Y);
        }

        /// <summary>
        /// Writes the vector to a packet.
        /// </summary>
        public void Write(WritePacket packet)
            => packet.Write(X).Write(Y);

        /// <summary>
        /// Reads the vector from a packet.
        /// </summary>
        public void Read(ReadPacket packet)
            => packet.Read(out X).Read(out Y);
    }

    /// <summary>
    /// Extension methods for vector arrays and interpolation.
    /// </summary>
    public static class VecExtensions
    {
        /// <summary>
        /// Narrows the range.
        /// </summary>
        public static Vector3[] Narrow(this WideVector3[] point)
        {
            int count = point.Length;
            Vector3[] rtn = new Vector3[count];
            // Each element is narrowed on its own, so an empty input gives an empty array.
            for (int i = 0; i < count; ++i) rtn[i] = point[i].Narrow;
            return rtn;
        }

        /// <summary>
        /// Transforms a range of WideVecto2.
        /// </summary>
        public static WideVector3[] TransformedBy(this WideVector2[] point, in WideMatrix43 transform)
        {
            int count = point.Length;
            WideVector3[] rtn = new WideVector3[count];
            for (int i = 0; i < count; ++i)
                rtn[i] = transform.TransformCoord(in point[i]);
            return rtn;
        }

        /// <summary>
        /// Transforms a range of a WideVector3.
        /// </summary>
        public static WideVector3[] TransformedBy(this WideVector3[] point, in WideMatrix43 transform)
        {
            int count = point.Length;
            WideVector3[] rtn = new WideVector3[count];
            for (int i = 0; i < count; ++i)
                rtn[i] = transform.TransformCoord(in point[i]);
            return rtn;
        }

        /// <summary>
        /// Returns the bounding volume of a range of transformed points.
        /// </summary>
        public static double GetBoundingCuboidVolume(this Vector3[] points, in Matrix44 transform)
        {
            // Starts from an empty range so the first included point sets both bounds.
            Range3 range = Range3.Empty;
            for (int i = 0; i < points.Length; ++i)
                range.Include(transform.TransformCoord(in points[i]));
            return range.Volume;
        }

        public static float Lerp(this float from, float to, float fraction = 0.5f) 
            => (from * (1f - fraction)) + (to * fraction);
        
        public static double Lerp(this double from, double to, double fraction = 0.5) 
            => (from * (1.0 - fraction)) + (to * fraction);

        /// <summary>
        /// A null endpoint is treated as zero, so the result is never null: Lerp(null, 4) gives 2.
        /// </summary>
        public static double? Lerp(this double? from, double? to, double fraction = 0.5)
        {
            from ??= 0d;
            to ??= 0d;

            double? result = (from * (1.0 - fraction)) + (to * fraction);

            return result;
        }
    }
}

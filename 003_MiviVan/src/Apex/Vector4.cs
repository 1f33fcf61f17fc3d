using System;
using System.Linq;

namespace Apex
{
    /// <summary>
    /// A 4d immutable single precision floating point (32bit) vector.
    /// </summary>
    public struct Vector4 : IComparable<Vector4>, ISerialize, ISerializePacket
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
        /// Position along the Z coordinate (in metres).
        /// </summary>
        public float Z;
        /// <summary>
        /// Position along the W coordinate (in metres).
        /// </summary>
        public float W;

        public Vector2 XY => new Vector2(X, Y);
        public Vector3 XYZ => new Vector3(X, Y, Z);
        public WideVector4 Wide => new WideVector4(X, Y, Z, W);

        /// <summary>
        /// Orders Vectors by their position in depth, then height,
        /// then width.
        /// </summary>
        public int CompareTo(Vector4 other)
        {
            // Lexicographic order on X, then Y, Z, W; NaN compares neither less nor greater, so it
            // falls through to the next component.
            if (X < other.X) return -1;
            if (X > other.X) return 1;

            if (Y < other.Y) return -1;
            if (Y > other.Y) return 1;

            if (Z < other.Z) return -1;
            if (Z > other.Z) return 1;

            if (W < other.W) return -1;
            if (W > other.W) return 1;

            return 0;
        }

        /// <summary>
        /// Returns true if this vector contains any non-numbers.
        /// </summary>
        public bool ContainsNans
            => Double.IsNaN(X)
            || Double.IsNaN(Y)
            || Double.IsNaN(Z)
            || Double.IsNaN(W);

        /// <summary>
        /// Initializes a new <see cref="Vector4"/>.
        /// </summary>
        /// <param name="x">Position along the X coordinate (in metres).</param>
        /// <param name="y">Position along the Y coordinate (in metres).</param>
        /// <param name="z">Position along the Z coordinate (in metres).</param>
        /// <param name="w">Position along the W coordinate (in metres).</param>
        public Vector4(float x, float y, float z = 0, float w = 0)
        {
            X = x;
            Y = y;
            Z = z;
            W = w;
        }

        /// <summary>
        /// Inits a new wide vector.
        /// </summary>
        public Vector4(in Vector3 v, float w = 0f)
        {
            X = v.X;
            Y = v.Y;
            Z = v.Z;
            W = w;
        }
        
        /// <summary>
        /// Inits a new wide vector.
        /// </summary>
        public Vector4(in Vector2 v, float z = 0f, float w = 0f)
        {
            X = v.X;
            Y = v.Y;
            Z = z;
            W = w;
        }

        /// <summary>
        /// Sums two vectors.
        /// </summary>
        public static Vector4 operator +(in Vector4 a, in Vector4 b)
            => new Vector4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W);

        /// <summary>
        /// Difference between two vectors.
        /// </summary>
        public static Vector4 operator -(in Vector4 a, in Vector4 b)
            => new Vector4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W);

        /// <summary>
        /// Multiplies a vector by a scalar.
        /// </summary>
        public static Vector4 operator *(in Vector4 v, double f)
            => new Vector4((float)(v.X * f), (float)(v.Y * f), (float)(v.Z * f), (float)(v.W * f));

        /// <summary>
        /// Returns the length squared of the vector (also
        /// known as the magnitude squared).
        /// </summary>
        public double LengthSquared => (X * X) + (Y * Y) + (Z * Z) + (W * W);

        /// <summary>
        /// Returns the magnitude of the vector (also known
        /// as the Length).
        /// </summary>
        public double Length => Math.Sqrt(LengthSquared);

        /// <summary>
        /// Returns the dot product.
        /// </summary>
        public double Dot(in Vector4 b) => (X * b.X) + (Y * b.Y) + (Z * b.Z) + (W * b.W);

        /// <summary>
        /// Spherical interpolation between unit quaternions, worked in double precision.
        /// </summary>
        public Vector4 Slerp(in Vector4 to, double t) => Wide.Slerp(to.Wide, t).Narrow;

        public override string ToString()
            => String.Format("{0}; {1}; {2}; {3}", X, Y, Z, W);
        /// <summary>
        /// Unlike ToString, the last separator has no space after the semicolon.
        /// </summary>
        public string ToString(string format)
            => X.ToString(format) + "; "
             + Y.ToString(format) + "; "
             + Z.ToString(format) + ";"
             + W.ToString(format);

        /// <summary>
        /// Reorders the components to (Z, X, Y, W) before converting, which maps the stored axes
        /// onto the roll, pitch and yaw convention of the helper.
        /// </summary>
        public void ToEulerAngles(out double roll, out double pitch, out double yaw)
            => new Vector4(Z, X, Y, W).toEulerianAngleFromWikipedia(out roll, out pitch, out yaw);

        public void toEulerianAngleFromWikipedia(out double roll, out double pitch, out double yaw)
        {
            double ysqr = Y * Y;

            // roll (x-axis rotation)
            double t0 = +2.0 * (W * X + Y * Z);
            // The Atan2 denominator for roll about the x axis, assuming a unit quaternion.
            double t1 = +1.0 - 2.0 * (X * X + ysqr);
            roll = Math.Atan2(t0, t1);

            // pitch (y-axis rotation)
            double t2 = +2.0 * (W * Y - Z * X);
            // Clamps to [-1, 1] because rounding can push the value slightly out of range, where
            // Asin would return NaN.
            t2 = t2 > 1.0 ? 1.0 : t2;
            t2 = t2 < -1.0 ? -1.0 : t2;
            pitch = Math.Asin(t2);

            // yaw (z-axis rotation)
            double t3 = +2.0 * (W * Z + X * Y);
            // Numerator and denominator for yaw about the z axis.
            double t4 = +1.0 - 2.0 * (ysqr + Z * Z);
            yaw = Math.Atan2(t3, t4);
        }

        /// <summary>
        /// Returns a quaternion containg it's yaw pitch and roll.
        /// </summary>
        public static Vector4 toQuaternionFromWikipedia(double roll, double pitch, double yaw)
        {
            // Abbreviations for the various angular functions
            double cy = Math.Cos(yaw * 0.5);
            double sy = Math.Sin(yaw * 0.5);
            double cr = Math.Cos(roll * 0.5);
            double sr = Math.Sin(roll * 0.5);
            double cp = Math.Cos(pitch * 0.5);
            double sp = Math.Sin(pitch * 0.5);

            // Products are shared between the four quaternion components to avoid recomputing
            // them.
            double crcp = cr * cp;
            double crsp = cr * sp;
            double srcp = sr * cp;
            double srsp = sr * sp;

            // Half-angle products for a rotation applied as yaw, then pitch, then roll; the result
            // is a unit quaternion.
            double q0 = cy * srcp - sy * crsp;
            double q1 = cy * crsp + sy * srcp;
            double q2 = sy * crcp - cy * srsp;
            double q3 = cy * crcp + sy * srsp;

            return new Vector4
            (
                (float)q0, // X
                (float)q1, // Y
                (float)q2, // Z
                (float)q3  // W
            );
        }

        /// <summary>
        /// Returns a quaternion from roll, pitch and yaw.
        /// </summary>
        public static Vector4 ReverseToEulerFromWiki(double roll, double pitch, double yaw)
        {
            return toQuaternionFromWikipedia(roll, pitch, yaw);
        }

        private float QuatAngle1
            => (float)Math.Atan2(2f * (Y * Z + W * X), W * W - X * X -     Y * Y + Z * Z);
        /// <summary>
        /// Clamped to [-1, 1] so Asin never receives an out-of-range value caused by rounding.
        /// </summary>
        private float QuatAngle2 => 
            (float) Math.Asin(Math.Max(-1f, Math.Min(1f, -2f * (X * Z - W * Y))));
        private float QuatAngle3
            => (float)Math.Atan2(2f * (X * Y + W * Z), W * W + X * X -     Y * Y - Z * Z);

        /// <summary>
        /// Only this ordering standardizes the angles; the other orderings return the raw Atan2 and
        /// Asin values.
        /// </summary>
        public Vector3 GetQuaternionAnglesXYZ()
            => new Vector3(QuatAngle1.StandardizeRadians(),
                      QuatAngle2.StandardizeRadians(),
                      QuatAngle3.StandardizeRadians());

        public Vector3 GetQuaternionAnglesZXY()
        {
            // Each ordering permutes, and where needed negates, the components so the same three
            // angle formulas give angles for a different rotation order.
            Vector4 q = new Vector4(Z, X, Y, W);
            return new Vector3(q.QuatAngle2, q.QuatAngle3, q.QuatAngle1);
        }

        public Vector3 GetQuaternionAnglesYZX()
        {
            Vector4 q = new Vector4(Y, Z, X, W);
            return new Vector3(q.QuatAngle3, q.QuatAngle1, q.QuatAngle2);
        }

        public Vector3 GetQuaternionAnglesZYX()
        {
            Vector4 q = new Vector4(Z, Y, -X, W);
            return new Vector3(-q.QuatAngle3, q.QuatAngle2, q.QuatAngle1);
        }

        public Vector3 GetQuaternionAnglesYXZ()
        {
            Vector4 q = new Vector4(Y, -X, Z, W);
            return new Vector3(-q.QuatAngle2, q.QuatAngle1, q.QuatAngle3);
        }

        public Vector3 GetQuaternionAnglesXZY()
        {
            Vector4 q = new Vector4(-X, Z, Y, W);
            return new Vector3(-q.QuatAngle1, q.QuatAngle3, q.QuatAngle2);
        }
        /// <summary>
        /// Adds a new value to the archive serialization stream.
        /// <para>This will automatically adjust its behavior depending on whether the source stream is a read or write stream.
        /// When reading, the variable will be updated with the information from the read data. When writing, the variable will be stored within the write stream.</para></summary>
        /// <param name="archive">The archive stream.</param>
        public void Serialize(Archive archive)
        {
            archive.Serialize(ref X);
            archive.Serialize(ref Y);
            archive.Serialize(ref Z);
            archive.Serialize(ref W);
        }

        /// <summary>
        /// Writes the vector to a packet.
        /// </summary>
        public void Write(WritePacket packet)
            => packet.Write(X).Write(Y).Write(Z).Write(W);

        /// <summary>
        /// Reads the vector from a packet.
        /// </summary>
        public void Read(ReadPacket packet)
            => packet.Read(out X).Read(out Y).Read(out Z).Read(out W);
    }
}

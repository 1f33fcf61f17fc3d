using System;

namespace Apex
{
    /// <summary>
    /// A 3d single precision floating point (32bit) vector: the narrow form of <see cref="WideVector3"/>
    /// that meshes and display lists hold.
    /// </summary>
    public struct Vector3 : IComparable<Vector3>, IEquatable<Vector3>, ISerialize, ISerializePacket, MIConvexHull.IVertex, IVec3<Vector3>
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

        public static readonly Vector3 Zero = default(Vector3);

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3(in Vector2 xy, float z = 0)
        {
            X = xy.X;
            Y = xy.Y;
            Z = z;
        }

        public WideVector3 Wide => new WideVector3(X, Y, Z);
        public double[] Position => new double[] { X, Y, Z };

        /// <summary>
        /// Each component rounded to the nearest multiple of granule.
        /// </summary>
        public Vector3 Rounded(double granule) => new Vector3(
            (float)(Math.Round(X / granule) * granule), (float)(Math.Round(Y / granule) * granule), (float)(Math.Round(Z / granule) * granule));
        public Vector2 XY => new Vector2(X, Y);

        public bool IsInfinite => float.IsInfinity(X) | float.IsInfinity(Y) | float.IsInfinity(Z);
        public bool HasNaN => float.IsNaN(X) | float.IsNaN(Y) | float.IsNaN(Z);

        public float this[int i]
        {
            get { switch (i) { case 0: return X; case 1: return Y; case 2: return Z; default: throw new IndexOutOfRangeException(); } }
            set { switch (i) { case 0: X = value; break; case 1: Y = value; break; case 2: Z = value; break; default: throw new IndexOutOfRangeException(); } }
        }

        public float Max3 => Math.Max(X, Math.Max(Y, Z));
        public float Min3 => Math.Min(X, Math.Min(Y, Z));
        public Vector3 Reciprocal => new Vector3(1 / X, 1 / Y, 1 / Z);

        public float LengthSquared => X * X + Y * Y + Z * Z;
        public float Length => (float)Math.Sqrt(LengthSquared);

        /// <summary>
        /// This vector scaled to unit length; a zero vector stays zero.
        /// </summary>
        public Vector3 Normalized
        {
            get
            {
                var length = Length;
                return length == 0 ? this : this * (1 / length);
            }
        }

        public float Dot(in Vector3 b) => X * b.X + Y * b.Y + Z * b.Z;
        public Vector3 Cross(in Vector3 b) => Cross(this, b);
        public static Vector3 Cross(in Vector3 a, in Vector3 b) => new Vector3(a.Y * b.Z - b.Y * a.Z, a.Z * b.X - b.Z * a.X, a.X * b.Y - b.X * a.Y);
        public float Distance(in Vector3 other) => (this - other).Length;
        public float DistanceSquared(in Vector3 other) => (this - other).LengthSquared;
        public Vector3 Lerp(in Vector3 to, float t) => this + (to - this) * t;
        public Vector3 Lerp(in Vector3 to, double t) => Lerp(to, (float)t);
        /// <summary>
        /// Pitch, yaw and roll (X, Y, Z radians) turned into the equivalent set with the smaller
        /// pitch, as WideVector3.MinimizePitch does; true when they were flipped.
        /// </summary>
        /// <summary>
        /// This vector, or its reverse, whichever points to the positive side (checked on Y, then
        /// Z, then X), as Plane.SunnySideUp does for normals.
        /// </summary>
        public Vector3 SunnySideUp
        {
            get
            {
                float value = Y;
                if (value == 0) value = Z;
                if (value == 0) value = X;
                return value >= 0 ? this : -this;
            }
        }

        public bool MinimizePitch()
        {
            var wide = Wide;
            bool flipped = wide.MinimizePitch();
            this = wide.Narrow;
            return flipped;
        }

        /// <summary>
        /// The components, taken as radians, written in degrees.
        /// </summary>
        public string ToDegreesString() => $"{X.RadiansToDegrees():0.##}°, {Y.RadiansToDegrees():0.##}°, {Z.RadiansToDegrees():0.##}°";

        /// <summary>
        /// Angles (radians) held in a vector: the rotation about X is the pitch, about Y the yaw and about Z the roll.
        /// </summary>
        public float Pitch { get => X; set => X = value; }
        public float Yaw { get => Y; set => Y = value; }
        public float Roll { get => Z; set => Z = value; }

        public static Vector3 Min(in Vector3 a, in Vector3 b) => new Vector3(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z));
        public static Vector3 Max(in Vector3 a, in Vector3 b) => new Vector3(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z));

        public static implicit operator Vector3(in Vector2 v) => new Vector3(v);

        public static Vector3 operator -(in Vector3 v) => new Vector3(-v.X, -v.Y, -v.Z);
        public static Vector3 operator +(in Vector3 a, in Vector3 b) => new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3 operator -(in Vector3 a, in Vector3 b) => new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3 operator *(in Vector3 a, in Vector3 b) => new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z);
        public static Vector3 operator *(in Vector3 v, float f) => new Vector3(v.X * f, v.Y * f, v.Z * f);
        public static Vector3 operator *(float f, in Vector3 v) => v * f;
        public static Vector3 operator /(in Vector3 v, float f) => new Vector3(v.X / f, v.Y / f, v.Z / f);
        public static bool operator ==(in Vector3 a, in Vector3 b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(in Vector3 a, in Vector3 b) => !(a == b);

        public bool Equals(Vector3 other) => this == other;
        public override bool Equals(object obj) => obj is Vector3 v && this == v;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode().RotL(7) ^ Z.GetHashCode()).RotL(7);

        /// <summary>
        /// Orders vectors by X, then Y, then Z.
        /// </summary>
        public int CompareTo(Vector3 other)
        {
            if (X != other.X) return X.CompareTo(other.X);
            if (Y != other.Y) return Y.CompareTo(other.Y);
            return Z.CompareTo(other.Z);
        }

        public override string ToString() => $"{X}; {Y}; {Z}";
        public string ToString(string format) => X.ToString(format) + "; " + Y.ToString(format) + "; " + Z.ToString(format);

        public void Serialize(Archive archive)
        {
            archive.Serialize(ref X);
            archive.Serialize(ref Y);
            archive.Serialize(ref Z);
        }

        public void Write(WritePacket packet)
            => packet.Write(X).Write(Y).Write(Z);

        public void Read(ReadPacket packet)
            => packet.Read(out X).Read(out Y).Read(out Z);
    }
}

/*
 * A double-precision 2D vector that doubles as barycentric weights (U, V and a derived W) and as
 * polar coordinates. It offers componentwise arithmetic, distances to lines and segments, a
 * winding-number polygon test, and conversions to float, integer and 3D vectors. The archive and
 * packet methods write and read its fields in X, Y order.
 */
using MiviVan;
using MIConvexHull;
using System;
using System.Linq;

namespace Apex
{
    [Serializable]
    public partial struct WideVector2 : IVertex, ISerialize, ISerializePacket, IEquatable<WideVector2>
    {
        public double X, Y;
        public WideVector2 YX => new WideVector2(Y, X);
        public WideVector3 XY0 => new WideVector3(X, Y, 0);
        public WideVector3 XY1 => new WideVector3(X, Y, 1);
        public WideVector3 X0Y => new WideVector3(X, 0, Y);

        public double U { get { return X; } set { X = value; } }
        public double V { get { return Y; } set { Y = value; } }
        public double W => 1 - X - Y;
        public double Atan2 => Math.Atan2(Y, X);
        /// <summary>
        /// Shifts negative angles by 2π so the result lies in [0, 2π); for example, (0, -1) gives
        /// 3π/2.
        /// </summary>
        public double PositiveAtan2 { get { var theta = Math.Atan2(Y, X); return theta < 0 ? theta + Math.PI * 2 : theta; } }

        public static readonly WideVector2 MinValue = new WideVector2(double.MinValue, double.MinValue);
        public static readonly WideVector2 MaxValue = new WideVector2(double.MaxValue, double.MaxValue);

        /// <summary>
        /// Exact comparison: a NaN component never matches, while 0 and -0 do.
        /// </summary>
        public bool Equals(WideVector2 other) => X == other.X && Y == other.Y;
        public override int GetHashCode()
        {
            unchecked
            {
                var hashX = X.GetHashCode();
                var hashY = Y.GetHashCode();
                // Y's hash goes through RotL(7) before the XOR; a plain XOR would hash (a, b) and
                // (b, a) alike and every (a, a) to zero.
                return hashX ^ hashY.RotL(7);
            }
        }
        /// <summary>
        /// The int casts truncate toward zero, so (-1.7, 2.9) becomes (-1, 2).
        /// </summary>
        public System.Drawing.Point Point => new System.Drawing.Point((int)X, (int)Y);
        public double[] Position => new[] { X, Y };
        /// <summary>
        /// A quarter turn clockwise: (1, 0) becomes (0, -1).
        /// </summary>
        public WideVector2 Perp => new WideVector2(Y, -X);
        public WideVector2 Floor => new WideVector2(Math.Floor(X), Math.Floor(Y));
        public WideVector2 Ceiling => new WideVector2(Math.Ceiling(X), Math.Ceiling(Y));
        /// <summary> this vector scaled to unit length; a zero vector stays zero </summary>
        public WideVector2 Normalized { get { var length = Math.Sqrt(X * X + Y * Y); return length == 0 ? this : this * (1 / length); } }

        public double x { get => X; set => X = value; }
        public double y { get => Y; set => Y = value; }
        public WideVector2(double x, double y)
        {
            X = x;
            Y = y;
        }

        public WideVector2(Vector2 xy)
        {
            X = xy.X;
            Y = xy.Y;
        }

        public static explicit operator WideVector2((double x, double y) tuple) => new WideVector2(tuple.x, tuple.y);

        /// <summary>
        /// Reads IFC coordinate values. A null array or fewer than two entries give (0, 0), and an
        /// entry that is neither IfcReal nor IfcInteger reads as 0.
        /// </summary>
        internal WideVector2(IfcDefinedType[] coords)
        {
            if (coords?.Length >= 2)
            {
                switch (coords[0])
                {
                    case IfcReal one: this.X = one.Value; break;
                    case IfcInteger one: this.X = one.Value; break;
                    default: this.X = 0; break;
                }
                switch (coords[1])
                {
                    case IfcReal two: this.Y = two.Value; break;
                    case IfcInteger two: this.Y = two.Value; break;
                    default: this.Y = 0; break;
                }
            }
            else
            {
                this.X = 0;
                this.Y = 0;
            }
        }

        /// <summary>
        /// X is the radius and Y the angle in radians; CartesianToPolar goes the other way, with
        /// the angle from Math.Atan2.
        /// </summary>
        public WideVector2 PolarToCartesian => new WideVector2(X * Math.Cos(Y), X * Math.Sin(Y));
        public WideVector2 CartesianToPolar => new WideVector2(Length, Atan2);

        public static WideVector2 operator +(in WideVector2 a, in WideVector2 b) => new WideVector2(a.X + b.X, a.Y + b.Y);
        public static WideVector2 operator -(in WideVector2 a, in WideVector2 b) => new WideVector2(a.X - b.X, a.Y - b.Y);
        public static WideVector2 operator *(in WideVector2 v, double f) => new WideVector2(v.X * f, v.Y * f);
        public static WideVector2 operator *(in WideVector2 a, in WideVector2 b) => new WideVector2(a.X * b.X, a.Y * b.Y);
        public static WideVector2 operator /(in WideVector2 v, double f) => new WideVector2(v.X / f, v.Y / f);
        /// <summary>
        /// Componentwise f / v: 2 / (4, 0.5) gives (0.5, 4), and a zero component gives infinity or
        /// NaN.
        /// </summary>
        public static WideVector2 operator /(double f, in WideVector2 v) => new WideVector2(f / v.X, f / v.Y);
        public static WideVector2 operator /(in WideVector2 a, in WideVector2 b) => new WideVector2(a.X / b.X, a.Y / b.Y);
        public static WideVector2 operator -(in WideVector2 v) => new WideVector2(-v.X, -v.Y);
        public static WideVector2 operator +(in WideVector2 v) => v;

        public double Length => Math.Sqrt(X * X + Y * Y);
        public double LengthSq => X * X + Y * Y;

        public double DistanceSquared(in WideVector2 other)
        {
            var dX = X - other.X;
            var dY = Y - other.Y;
            return dX * dX + dY * dY;
        }
        public double Distance(in WideVector2 other) => Math.Sqrt(DistanceSquared(other));
        /// <summary>
        /// If the point projects onto the line outside the segment, the nearest end is used.
        /// Otherwise the distance to the infinite line is used.
        /// </summary>
        public double UnsignedDistanceToSegment(in WideLine2 segment)
        {
            // Comparing the unnormalised projection with LengthSquared is the same as testing t =
            // projection / LengthSquared against 0..1, without the division. A zero-length segment
            // gives a projection of 0 and falls back to the endpoint distance.
            var dStart = DistanceSquared(segment.Start);
            var dEnd = DistanceSquared(segment.End);
            var min = Math.Min(dStart, dEnd);
            var projection = (this - segment.Start).Dot(segment.End - segment.Start);
            if (projection <= 0 || projection >= segment.LengthSquared)
            {
                return Math.Sqrt(min);
            }
            else
            {
                return Math.Abs(segment.SignedPointLineDistance(this));
            }
        }

        public static WideVector2 Min(in WideVector2 a, in WideVector2 b) => new WideVector2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y));
        public static WideVector2 Max(in WideVector2 a, in WideVector2 b) => new WideVector2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

        public WideVector2 Round(int decimals)
        {
            return new WideVector2(Math.Round(X, decimals), Math.Round(Y, decimals));
        }

        public static WideVector2 RandomUnitNormal(System.Random rnd)
        {
            var theta = rnd.NextDouble() * Math.PI * 2;
            return new WideVector2(Math.Cos(theta), Math.Sin(theta));
        }
        public WideVector2 ProjectOntoLine2D(in WideLine2 line)
        {
            var t = line.NearestT(this, .5);
            // A NaN parameter returns the origin instead of NaN coordinates.
            if (double.IsNaN(t)) { return new WideVector2(0, 0); }
            return line.Lerp(t);
        }

        public double DistanceSquaredToLineSegment(in WideLine2 segment)
        {
            // Parameters before 0 or after 1 measure to the nearer end; anything between measures
            // to the interpolated point.
            var t = segment.TOf(this);
            if (t < 0) { return segment.Start.DistanceSquared(this); }
            if (t > 1) { return segment.End.DistanceSquared(this); }
            return segment.Lerp(t).DistanceSquared(this);
        }

        public WideVector2 Lerp(in WideVector2 to, double fraction = 0.5) => new WideVector2(X + (to.X - X) * fraction, Y + (to.Y - Y) * fraction);

        /// <summary>
        /// Parameter of the point nearest this on the infinite line (the line's X and Y).
        /// </summary>
        public double NearestTOnLine2D(in WideLine3 line) => line.XY.NearestT(this, .5);
        public double NearestTOnLine2D(in WideLine2 line) => line.NearestT(this, .5);

        /// <summary>
        /// Twice the signed area of (a, b, this): positive when this lies left of the line from a to b.
        /// </summary>
        public double LeftnessOf(in WideVector2 a, in WideVector2 b) => (b.X - a.X) * (Y - a.Y) - (X - a.X) * (b.Y - a.Y);

        public double NearestTOnLineSegment2D(in WideLine3 line)
        {
            return NearestTOnLine2D(line).Clamp01();
        }
        public double NearestTOnLineSegment2D(in WideLine2 line)
        {
            return NearestTOnLine2D(line).Clamp01();
        }

        /// <summary>
        /// Fraction of the way from inner to outer at which the first barycentric weight reaches
        /// zero, that is, where the step leaves the triangle. Each weight is linear along the step,
        /// so weight i hits zero at inner_i / (inner_i - outer_i). If no weight that is
        /// non-negative at inner turns negative at outer, the result is 1. Example: inner U = 0.5
        /// and outer U = -0.5 give 0.5.
        /// </summary>
        public static double BarycentricLerpToTriangleEdge(in WideVector2 inner, in WideVector2 outer)
        {
            double multToEdge = 1;
            if (outer.U < 0 && inner.U >= 0)
            {
                multToEdge = Math.Min(multToEdge, inner.U / (inner.U - outer.U));
            }
            if (outer.V < 0 && inner.V >= 0)
            {
                multToEdge = Math.Min(multToEdge, inner.V / (inner.V - outer.V));
            }
            if (outer.W < 0 && inner.W >= 0)
            {
                multToEdge = Math.Min(multToEdge, inner.W / (inner.W - outer.W));
            }
            return multToEdge;
        }

        /// <summary>
        /// The z component of the 3D cross product: positive when b turns counter-clockwise from a,
        /// zero when they are parallel.
        /// </summary>
        public static double Cross(in WideVector2 a, in WideVector2 b)
        {
            return a.X * b.Y - a.Y * b.X;
        }

        public static double SignedAreaOfTriangleX2(in WideVector2 a, in WideVector2 b, in WideVector2 c) => SignedAreaOfTriangleX2(b - a, c - a);

        /// <summary>
        /// With b and c as edges from a shared corner, this is twice the signed triangle area,
        /// positive for counter-clockwise winding.
        /// </summary>
        public static double SignedAreaOfTriangleX2(in WideVector2 b, in WideVector2 c)
        {
            return Cross(b, c);
        }
        public override string ToString()
        {
            return $"{X}, {Y}";
        }
        public string ToString(string format)
        {
            return $"{X.ToString(format)}, {Y.ToString(format)}";
        }
        /// <summary>
        /// Casts each component to float, so precision beyond about seven significant digits is
        /// lost.
        /// </summary>
        public Vector2 Narrow => new Vector2((float)X, (float)Y);

        public static double Dot(in WideVector2 a, in WideVector2 b) => a.X * b.X + a.Y * b.Y;
        public double Dot(in WideVector2 other) => X * other.X + Y * other.Y;

        /// <summary>
        /// Winding-number test. An edge crossing this point's Y upward with the point on its left
        /// adds 1, and a downward crossing with the point on its right subtracts 1; a non-zero
        /// total means inside. The array must not be empty, and a repeated closing point is
        /// dropped.
        /// </summary>
        public bool PointInPoly(WideVector2[] polyPoints)
        {
            var npts = polyPoints.Length;

            if (polyPoints[0].Equals(polyPoints[npts - 1])) { --npts; } // first and last were same, user error, ignore final, treat as closed

            int wn = 0;
            // loop through all edges of the polygon
            var iPrev = npts - 1;
            for (int iNext = 0; iNext < npts; iNext++)
            {
                // Both branches include an edge's lower end and exclude its upper end, so a vertex
                // where the boundary passes through Y is counted once, not twice.
                if (polyPoints[iPrev].Y <= Y)
                {          // start y <= this->Y
                    if (polyPoints[iNext].Y > Y)  // an upward crossing
                        if (LeftnessOf(polyPoints[iPrev], polyPoints[iNext]) > 0)
                            ++wn;          // have a valid up intersect
                }
                else
                {                        // start y > this->Y (no test needed)
                    if (polyPoints[iNext].Y <= Y)  // a downward crossing
                        if (LeftnessOf(polyPoints[iPrev], polyPoints[iNext]) < 0)
                            --wn;               // have a valid down intersect
                }
                iPrev = iNext;
            }
            return wn != 0;
        }
        /// <summary>
        /// Clamps each component to 0..1 on its own.
        /// </summary>
        public WideVector2 Clamp01 => new WideVector2(FloatingExtensions.Clamp01(X), FloatingExtensions.Clamp01(Y));

        /// <summary>
        /// X then Y; Write and Read keep the same order, so the values round-trip.
        /// </summary>
        public void Serialize(Archive archive)
        {
            archive.Serialize(ref X);
            archive.Serialize(ref Y);
        }
        public void Write(WritePacket packet)
        {
            packet.Write(this.X).Write(this.Y);
        }
        public void Read(ReadPacket packet)
        {
            packet.Read(out X).Read(out Y);
        }
    }
}

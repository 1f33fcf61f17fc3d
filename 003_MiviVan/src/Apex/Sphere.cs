using System;
using System.Collections.Generic;
using System.Linq;

namespace Apex
{
    /// <summary>
    /// A sphere
    /// </summary>
    public struct Sphere
    {
        /// <summary>
        /// Centre point
        /// </summary>
        public Vector3 Centre;

        /// <summary>
        /// Radius
        /// </summary>
        public float Radius;

        /// <summary>
        /// Diameter
        /// </summary>
        public float Diameter => Radius + Radius;

        /// <summary>
        /// Surface area
        /// </summary>
        public float Area => (float)Math.PI * Diameter * Diameter;

        /// <summary>
        /// Volume
        /// </summary>
        public float Volume => Area * Radius / 3f;
        /// <summary>
        /// WideSphere type
        /// </summary>
        public WideSphere Wide => new WideSphere { Centre = Centre.Wide, Radius = Radius };

        public Vector3 MinYPole => new Vector3(Centre.X, Centre.Y - Radius, Centre.Z);
        public Vector3 MaxYPole => new Vector3(Centre.X, Centre.Y + Radius, Centre.Z);

        public override string ToString()
        {
            return $"(radius {Radius}, centre {Centre})";
        }

        /// <summary>
        /// Create bound of all given spheres
        /// </summary>
        /// <returns></returns>
        public static Sphere Combine(IEnumerable<Sphere> spheres)
        {
            // The default sphere has radius 0, which Combine treats as "no sphere", so the first
            // element is returned as it is. An empty sequence gives radius 0.
            var i = new Sphere();
            foreach (var s in spheres)
                i = i.Combine(s);
            return i;
        }

        /// <summary>
        /// Create bound of this sphere and other sphere
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public Sphere Combine(in Sphere other)
        {
            //shortcuts
            if (Radius == 0)
                return other;
            // A zero radius is treated as no sphere, so the other one bounds both.
            if (other.Radius == 0)
                return this;
            var d = DistanceBetweenCentres(other);

            //b inside a
            if (d + other.Radius <= Radius)
                return this;

            //a inside b
            if (d + Radius <= other.Radius)
                return other;

            //coincident?
            if (d < 0.001)
                return new Sphere { Centre = Centre, Radius = Math.Max(Radius, other.Radius) };

            // The new diameter runs from the far side of one sphere to the far side of the other.
            // Example: radius 1 at x=0 and radius 1 at x=4 give rd=6, radius 3, pa=1.25, pb=-0.25,
            // a=0.5, so the centre is at x=2.
            var rd = Radius + d + other.Radius;
            var pa = (Radius / d) + 1.0;
            var pb = (-other.Radius / d);
            var a = (pa + pb) * 0.5;
            return new Sphere { Centre = other.Centre.Lerp(Centre, a), Radius = (float)(rd * 0.5) };
        }
        /// <summary>
        /// Signed distance to sphere. Negative distance means point is inside.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public double SignedDistanceToSurface(in Vector3 point)
        {
            // Negative inside, zero on the surface, positive outside.
            return Math.Sqrt(point.DistanceSquared(Centre)) - Radius;
        }

        public double DistanceBetweenCentres(in Sphere other)
        {
            return Math.Sqrt(Centre.DistanceSquared(other.Centre));
        }

        /// <summary>
        /// Positive distance to sphere. Points inside return zero distance.
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        public double UnsignedDistanceToInterior(in Vector3 point)
        {
            var d = SignedDistanceToSurface(point);
            // Points inside are clamped to 0.
            return Math.Max(d, 0);
        }

        /// <summary>
        /// Calculate intersections between a point+t and a sphere
        /// </summary>
        /// <returns></returns>
        public int IntersectLine(in Line3 line, out double t1, out double t2)
        {
            return line.IntersectSphere(this, out t1, out t2);
        }
    }
}

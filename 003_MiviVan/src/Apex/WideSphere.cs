using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Apex
{
    /// <summary>
    /// Wide sphere in 3D, in world coordinates.
    /// </summary>
    public partial struct WideSphere : ISerialize, ISerializePacket
    {
        /// <summary>
        /// Sphere centre as a wide vector.
        /// </summary>
        public WideVector3 Centre;

        /// <summary>
        /// Sphere radius.
        /// </summary>
        public double Radius;


        /// <summary>
        /// Stated as Radius + Radius; equal to 2r.
        /// </summary>
        public double Diameter => Radius + Radius;

        /// <summary>
        /// Area of the sphere surface assuming perfect roundness
        /// </summary>
        public double Area => Math.PI * Diameter * Diameter;

        /// <summary>
        /// Volume of sphere mathematically, in cubic units
        /// </summary>
        public double Volume => Area * Radius / 3;

        /// <summary>
        /// Narrow version of this sphere.
        /// </summary>
        public Sphere Narrow => new Sphere()
        {
            Centre = Centre.Narrow,
            Radius = (float)Radius
        };

        /// <summary>
        /// Point on the sphere with lowest and highest y coordinate.
        /// </summary>
        public WideVector3 MinYPole => new WideVector3(Centre.X, Centre.Y - Radius, Centre.Z);
        /// <summary>
        /// Top of the sphere along Y, one radius above the centre.
        /// </summary>
        public WideVector3 MaxYPole => new WideVector3(Centre.X, Centre.Y + Radius, Centre.Z);
      
        public override string ToString() =>
            string.Format("(radius {0}, centre {1})", Radius, Centre);

        /// <summary>
        /// Transform this sphere with the given matrix which is assumed not to apply any scaling.
        /// </summary>
        /// <param name="transformNoScaling">4x3 form matrix</param>
        /// <returns>New sphere transformed</returns>
        public WideSphere Transformed(in WideMatrix43 transformNoScaling)
        {
            return new WideSphere()
            {
                Centre = transformNoScaling.TransformCoord(in Centre),
                Radius = this.Radius, // invariant to rotation/translation
            };
        }

        /// <summary>
        /// The centre is narrowed to float for the Matrix44 transform and widened back, so it loses
        /// double precision. The radius is kept, which assumes no scaling.
        /// </summary>
        public WideSphere Transformed(in Matrix44 transformNoScaling)
        {
            return new WideSphere()
            {
                Centre = transformNoScaling.TransformCoord(Centre.Narrow).Wide,
                Radius = this.Radius, // invariant to rotation/translation
            };
        }

        /// <summary>
        /// Z extent of the sphere, centre.Z ± radius. A negative radius would give an empty range.
        /// </summary>
        public WideRange1 ZRange => new WideRange1()
        {
            Min = Centre.Z - Radius,
            Max = Centre.Z + Radius
        };

        /// <summary>
        /// Compute the sphere that bounds all the given spheres.
        /// </summary>
        public static WideSphere Combine(IEnumerable<WideSphere> spheres)
        {
            // The loop below folds every sphere into this seed. spheres is enumerated more than
            // once, so lazy sequences are re-run.
            var first = InitialBoundsEstimate(spheres);

            foreach(var sphere in spheres)
                first = first.Combine(in sphere);

            return first;
        }

        /// <summary>
        /// A tiny sphere at the middle of the spheres' joint box, so that combining grows round a
        /// central point rather than round the first sphere; zero radius (unset) when there are none.
        /// </summary>
        static WideSphere InitialBoundsEstimate(IEnumerable<WideSphere> spheres)
        {
            var box = WideRange3.Empty;
            foreach (var sphere in spheres)
            {
                var r = new WideVector3(sphere.Radius, sphere.Radius, sphere.Radius);
                box.Include(sphere.Centre - r);
                box.Include(sphere.Centre + r);
            }
            if (box.IsEmpty) return default;
            return new WideSphere { Centre = box.Mid, Radius = 0.00000001 };
        }

        /// <summary>
        /// Each point becomes a tiny non-zero sphere, because Combine treats radius 0 as "no
        /// sphere" and would drop it.
        /// </summary>
        public static WideSphere Combine(IEnumerable<WideVector3> points) =>
            Combine(points.Select(p => new WideSphere { Centre = p, Radius = 0.00000001 }));

        /// <summary>
        /// Compute the sphere that bounds both this sphere and a given sphere.
        /// </summary>
        /// <param name="other">Sphere to merge with.</param>
        public WideSphere Combine(in WideSphere other)
        {
            // A zero radius is treated as unset, so the other sphere is returned unchanged.
            if(Radius == 0)
                return other;

            if(other.Radius == 0)
                return this;
            
            var dist = DistanceBetweenCentres(in other);

            // This sphere already contains other, e.g. r = 5, other.r = 1, dist = 3, and 3 + 1 <=
            // 5.
            if(dist + other.Radius <= Radius)
                return this;
            
            if(dist + Radius <= other.Radius)
                return other;

            // Nearly concentric centres would make the division by dist below blow up, so the
            // larger radius about this centre is used instead.
            if(dist < 1e-3) // Avoids NaN in divides
                return new WideSphere() { Centre = Centre, Radius = Math.Max(Radius, other.Radius) };

            // The diameter of the merged sphere spans both far sides: r1 + dist + r2. With r1 = 2,
            // r2 = 1, dist = 5 the radius is 4.
            var combRad = Radius + dist + other.Radius;
            // Lerp parameter from other.Centre toward Centre that puts the new centre midway along
            // that span. With the numbers above it is ((2/5 + 1) - 1/5) / 2 = 0.6.
            var tSecond = ((Radius / dist + 1) + (-other.Radius / dist)) * 0.5;

            return new WideSphere() { Centre = other.Centre.Lerp(Centre, tSecond), Radius = combRad * 0.5 };
        }

        /// <summary>
        /// Distance between the centre of this sphere and a given sphere.
        /// </summary>
        public double DistanceBetweenCentres(in WideSphere other) =>
            (double)Math.Sqrt(Centre.DistanceSquared(in other.Centre));
        
        /// <summary>
        /// Distance from the sphere surface to the given point.
        /// Negative if the point is a distance INSIDE the sphere.
        /// </summary>
        /// <param name="point">Point to test.</param>
        /// <returns>Signed distance.</returns>
        public double SignedDistanceToSurface(in WideVector3 point) =>
            Math.Sqrt((point.DistanceSquared(in Centre))) - Radius;

        /// <summary>
        /// Distance from the sphere surface to the given point, or 0.
        /// </summary>
        /// <param name="point">Point to test.</param>
        /// <returns>Distance (>= 0)</returns>
        public double UnsignedDistanceToInterior(in WideVector3 point) =>
            Math.Max(SignedDistanceToSurface(in point), 0);

        /// <summary>
        /// Return true if the sphere touches a given plane.
        /// </summary>
        /// <param name="normalizedPlane">Plane to test, with a normalized normal.</param>
        /// <returns>True if it touches.</returns>
        public bool IntersectsPlane(in Plane normalizedPlane) =>
            Math.Abs(normalizedPlane.SignedDistanceToPoint(in Centre)) <= Radius;

        /// <summary>
        /// Return true if the sphere contains the given point, including boundary (inclusive test)
        /// </summary>
        public bool Contains(in WideVector3 pos) => pos.DistanceSquared(in Centre) <= Radius * Radius;

        /// <summary>
        /// Range of values inside this sphere for X,Y and Z axes.
        /// </summary>
        public WideRange3 BoundingBox =>
            new WideRange3()
            {
                X = new WideRange1() { Min = Centre.X - Radius, Max = Centre.X + Radius },
                Y = new WideRange1() { Min = Centre.Y - Radius, Max = Centre.Y + Radius },
                Z = new WideRange1() { Min = Centre.Z - Radius, Max = Centre.Z + Radius },
            };

        /// <summary>
        /// Return true if a given triangle must be outside of this sphere
        /// and not just touching any part of it. This is a simple axis-aligned
        /// reject so false positive rate is quite high.
        /// </summary>
        public bool TriangleObviouslyOutsideSphere(in WideVector3 v0, in WideVector3 v1, in WideVector3 v2)
        {
            var rx = new WideRange1(v0.X);
            rx.Include(in v1.X);
            rx.Include(in v2.X);

            rx.Min -= Radius;
            rx.Max += Radius;
            // Rejects if the centre lies outside the triangle's X extent padded by the radius; Y
            // and Z are tested the same way below.
            if(!rx.Contains(in Centre.X))
                return true;

            var ry = new WideRange1(v0.Y);
            ry.Include(in v1.Y);
            ry.Include(in v2.Y);

            ry.Min -= Radius;
            ry.Max += Radius;
            if(!ry.Contains(in Centre.Y))
                return true;

            var rz = new WideRange1(v0.Z);
            rz.Include(in v1.Z);
            rz.Include(in v2.Z);

            rz.Min -= Radius;
            rz.Max += Radius;
            return !rz.Contains(in Centre.Z);
        }
        
        /// <summary>
        /// Return true if the triangle falls completely inside this sphere, which
        /// is true if a line from the centre of the sphere to each of the three
        /// corners is no longer than the sphere radius.
        /// </summary>
        public bool ContainsWholeTriangle(in WideVector3 v0, in WideVector3 v1, in WideVector3 v2)
        {
            var radSq = Radius * Radius;

            return v0.DistanceSquared(in Centre) <= radSq &&
                v1.DistanceSquared(in Centre) <= radSq &&
                v2.DistanceSquared(in Centre) <= radSq;
        }

        /// <summary>
        /// Return true if a given triangle overlaps this sphere.
        /// </summary>
        public bool IntersectsTriangle(in WideVector3 v0, in WideVector3 v1, in WideVector3 v2)
        {
            // A cheap box test first, to avoid the edge and plane work below.
            if(TriangleObviouslyOutsideSphere(in v0, in v1, in v2))
                return false;

            var test = new TriangleTest();
            double radSq = Radius * Radius;
            // Collides with sphere near triangle edge feature?
            if(Centre.DistanceSquaredToLine(in v0, in v1) <= radSq ||
               Centre.DistanceSquaredToLine(in v1, in v2) <= radSq ||
               Centre.DistanceSquaredToLine(in v2, in v0) <= radSq)
                return true;

            // Degenerate triangle? We assume it doesn't hit the sphere.
            if(WideTriangle3.UnsignedAreaSqX4(in v0, in v1, in v2) < triangleAreaSqX4Epsilon)
                return false;

            // Plane through the three corners; the degenerate check above keeps its normal well
            // defined.
            test.plane = new Plane(in v0, in v1, in v2, true);
            
            // Does triangle touch the sphere plane?
            if(Math.Abs(test.plane.SignedDistanceToPoint(in Centre)) > Radius)
                return false;

            test.sphereCenter = Centre;

            // Each edge test can separate the centre from the triangle's interior. A positive
            // result means the sphere lies outside that edge. The edge distances above have
            // already handled contact near the edges.
            if(EdgeSeparation(in v0, in v1, ref test) > 0)
                return false;

            if(EdgeSeparation(in v1, in v2, ref test) > 0)
                return false;

            if(EdgeSeparation(in v2, in v0, ref test) > 0)
                return false;

            return true;
        }
        
        //set to 4 * Epsilon^2 with Epsilon = 1e-8
        const double triangleAreaSqX4Epsilon = 4.0000000000000004e-16;

        struct TriangleTest
        {
            public Plane plane;
            public WideVector3 sphereCenter;
        }

        /// <summary>
        /// How far the sphere centre lies outside the edge from a to b, within the triangle's
        /// plane (the triangle winds counter-clockwise about the plane normal); negative inside.
        /// </summary>
        static double EdgeSeparation(in WideVector3 a, in WideVector3 b, ref TriangleTest test)
        {
            var outward = (b - a).Cross(test.plane.Normal).Normalized;
            return (test.sphereCenter - a).Dot(outward);
        }

        /// <summary>
        /// Works on a copy, because IntersectSphere is called on the line and the `in` argument
        /// must stay unchanged. The return value is passed straight through.
        /// </summary>
        public int IntersectLine(in WideLine3 line, out double t1, out double t2)
        {
            WideLine3 cp = line;

            return cp.IntersectSphere(in this, out t1, out t2);
        }

        /// <summary>
        /// Polar Box–Muller method: picks points in the unit disc and turns them into two
        /// independent standard normal values. Rejecting w &gt;= 1 keeps Log(w) finite, although w
        /// == 0 is not excluded.
        /// </summary>
        WideVector2 GaussianRandomNumbers(Random rnd)
        {
            double x1, x2, w;
            do {
                x1 = 2.0 * rnd.NextDouble() - 1.0;
                x2 = 2.0 * rnd.NextDouble() - 1.0;
                w = x1 * x1 + x2 * x2;
            } while(w >= 1.0);

            w = Math.Sqrt((-2.0 * Math.Log(w)) / w);

            return new WideVector2(x1 * w, x2 * w);
        }

        /// <summary>
        /// A point in a uniformly random direction from the centre, at the given fraction of the
        /// radius (on the surface by default).
        /// </summary>
        public WideVector3 RandomPointOnSurface(Random rnd, double radiusFraction = 1)
        {
            var g1 = GaussianRandomNumbers(rnd);
            var g2 = GaussianRandomNumbers(rnd);
            var direction = new WideVector3(g1.X, g1.Y, g2.X).Normalized;
            return Centre + direction * (Radius * radiusFraction);
        }

        /// <summary>
        /// The cube root of a uniform value gives radii whose density grows with r², so points are
        /// uniform by volume and not bunched at the centre.
        /// </summary>
        public WideVector3 RandomPointInVolume(Random rnd) => RandomPointOnSurface(rnd, FloatingExtensions.Pow(rnd.NextDouble(), 1.0 / 3.0));

        /// <summary>
        /// Test the accuracy of the random point in volume method as uniform random distribution.
        /// </summary>
        public static void TestUniformity()
        {
            // A radius just under 10 keeps floor(|coordinate|) within 0..9 and inside the 11-cell
            // index range.
            var sphere = new WideSphere() { Radius = 9.99999999999 };
            Random rnd = new Random();
            int[,,] counts = new int[11, 11, 11];

            for(int i = 0; i < 10000000; ++i)
            {
                var pt = sphere.RandomPointInVolume(rnd);

                ++counts[(int)Math.Floor(System.Math.Abs(pt.X)), 
                    (int)Math.Floor(System.Math.Abs(pt.Y)), 
                    (int)Math.Floor(System.Math.Abs(pt.Z))];
            }

            var txt = new StringBuilder();
            // Only the z = 0 and z = 7 slices are printed. Cells at equal distance from the centre
            // should have similar counts.
            for(int z = 0; z <= 10; z += 7)
            {
                for(int x = 0; x < 11; ++x)
                {
                    for(int y = 0; y < 11; ++y)
                        txt.Append(counts[x, y, z].ToString("00000 "));

                    txt.AppendLine();
                }
                txt.AppendLine();
            }
            System.Windows.Forms.MessageBox.Show(txt.ToString());
        }

        /// <summary>
        /// Centre is written before Radius; reading must use the same order.
        /// </summary>
        public void Serialize(Archive ar)
        {
            Centre.Serialize(ar);

            ar.Serialize(ref Radius);
        }
        
        public void Write(WritePacket packet)
        {
            packet
                .Write(in Centre)
                .Write(Radius);
        }

        /// <summary>
        /// Reads in the same order as Write: centre, then radius.
        /// </summary>
        public void Read(ReadPacket packet)
        {
            packet
                .Read(out Centre)
                .Read(out Radius);
        }
    }
}

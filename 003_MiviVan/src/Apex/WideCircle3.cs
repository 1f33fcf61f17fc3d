/*
 * Models a circle in 3D as a centre, a plane normal and a radius, in double precision. Its plane
 * and bounding sphere feed the intersection helpers: two disks meet along their planes' common
 * line, clipped to both spheres, and a sphere cut by a plane yields a circle. It also builds a
 * polygon approximation, a transformed copy and a Z extent. Rendering wraps the drawing context's
 * transform around placing a flat circle at the local origin.
 */
using System;


namespace Apex
{

    public struct WideCircle3
    {
        public WideVector3 Normal, Centre;
        public double Radius;

        public Plane Plane => new Plane(in Normal, in Centre, false);

        public WideSphere Sphere => new WideSphere() {Centre = Centre, Radius = Radius};

        /// <summary>
        /// A regular polygon with the given number of corners on the circle, counter-clockwise
        /// seen from the side the normal points to.
        /// </summary>
        public Geometry.LoopyFace GetExamplePolygon(int corners)
        {
            Normal.GetExampleTangents(out WideVector3 u, out WideVector3 v);
            // Flips v so that u × v points along Normal, which makes the corners run
            // counter-clockwise seen from the normal's side.
            if (u.Cross(v).Dot(Normal) < 0) v = -v;
            var face = new Geometry.LoopyFace(corners);
            for (int i = 0; i < corners; i++)
            {
                // For example, 4 corners give angles 0, π/2, π and 3π/2. With zero or fewer
                // corners the loop does not run and the face stays empty.
                double angle = i * 2 * Math.PI / corners;
                face.undupedVertices.Add(new Geometry.Vertex(Centre + u * (Radius * Math.Cos(angle)) + v * (Radius * Math.Sin(angle))));
            }
            return face;
        }

        public override string ToString()
            => $"(xyz {Centre}, r {Radius}, n {Normal})";

        public void Render(DDC ddc,
                           DisplayList dList,
                           CircleType type)
        {
            // The early return comes before PushTransform, so no matching pop is needed.
            if (Radius < 0.0 || Double.IsNaN(Radius)) return;
            
            ddc.dc.PushTransform();
            // Puts the current transform after the matrix from the normal, translated to Centre,
            // so the circle placed at the local origin lands in this circle's plane.
            ddc.dc.Transform = ddc.dc.Transform * (Matrix)(Normal.GetExampleTransformMatrixGood(true).
                                                                  Translate(in Centre)).Narrow;
            dList.PlaceCircle(new Vector2(), (float)Radius, type);
            ddc.dc.PopTransform();
        }

        public static WideLine3? IntersectDisks(in WideCircle3 a, in WideCircle3 b)
        {
            var plane0 = a.Plane;
            var plane1 = b.Plane;
            var line = Plane.PlaneIntersectPlane(in plane0, in plane1);

            // Parallel planes give no line, so the disks share no chord.
            if (!line.HasValue) return null;

            var line_ = line.Value;
            var sphere = a.Sphere;
            double a0, a1, b0, b1;
            int ac = line_.IntersectSphere(in sphere, out a0, out a1);
            if (ac == 0) return null;
            
            line_ = line.Value;
            sphere = b.Sphere;
            int bc = line_.IntersectSphere(in sphere, out b0, out b1);
            if (bc == 0) return null;

            // Orders each pair so it is an interval on the line; the result is their overlap. For
            // example, a in [0, 3] and b in [2, 5] give the segment from 2 to 3.
            if (a0 > a1)
            {
                double t = a0;
                a0 = a1;
                a1 = t;
            }

            if (b0 > b1)
            {
                double t = b0;
                b0 = b1;
                b1 = t;
            }

            double start = Math.Max(a0, b0);
            double end   = Math.Min(a1, b1);

            if (start > end) return null;

            line_ = line.Value;
            var p0 = line_.Lerp(start);
            line_ = line.Value;
            var p1 = line_.Lerp(end);
            return new WideLine3(in p0, in p1);
        }

        public static WideCircle3? GetIntersection(in WideSphere sphere, in Plane plane)
        {
            double distSqrd = sphere.Radius * sphere.Radius,
                   planeDist = plane.SignedDistanceToPoint(in sphere.Centre),
                   planeDistSqrd = planeDist * planeDist;

            // If the plane is farther from the centre than the radius, there is no circle. Exactly
            // at the radius, the circle has zero radius.
            if (planeDistSqrd > distSqrd) return null;

            // Pythagoras, for example a sphere radius of 5 and a plane distance of 3 give a circle
            // radius of 4.
            var circle = new WideCircle3() 
            { 
                Normal = plane.Normal,
                Centre = sphere.Centre.ProjectedOnto(in plane),
                Radius = Math.Sqrt(distSqrd - planeDistSqrd)
            };

            return circle;
        }

        public WideCircle3 Transformed(in WideMatrix43 transform)
        {
            // Only Centre and Normal go through the transform; Radius is copied as is.
            return new WideCircle3()
            {
                Normal = transform.Inverted.TransformNorm(in Normal),
                Centre = transform.TransformCoord(in Centre),
                Radius = Radius
            };
        }

        public WideRange1 ZRange
        {
            get
            {
                // For a unit normal, this is its length in the XY plane, so r is half the circle's
                // Z extent. A normal of (0,0,1) gives 0, and a horizontal normal gives ±Radius.
                double ss = Math.Sin(Math.Acos(Normal.Z));
                double r = Radius * ss;
                return new WideRange1() { Min = Centre.Z - r, Max = Centre.Z + r };
            }
        }
    }
}

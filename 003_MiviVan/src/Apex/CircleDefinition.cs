/*
 * Keeps one circle as three points on it, a centre and a radius, plus an Inputs value saying which
 * of these the caller supplied. Recalc fills in the rest from the supplied ones. The
 * centre-and-radius constructor fills in the points straight away. GetSweep and Curvature read the
 * arc running from point 0 to point 1 through point 2, so they assume Recalc or that constructor
 * has already made the centre and points agree. Serialize reads or writes the inputs, the three
 * points, the centre and the radius, always in that order.
 */
using System.Windows.Forms;


namespace Apex
{
    public partial class CircleDefinition
    {
        /// <summary>
        /// Always three entries; the indices 0, 1 and 2 are used throughout, and a shorter array
        /// set through Points would fail there.
        /// </summary>
        Vector2[] points = new Vector2[3];
        Vector2 centre;
        float radius;
        CircleInputs inputs;
        
        public Vector2[] Points
        {
            get => points;
            set => points = value;
        }
        public Vector2 Centre
        {
            get => centre;
            set => centre = value;
        }
        public CircleDefinition()
        {
        }

        /// <summary>
        /// Marks the centre and radius as the inputs, then derives three points lying on that
        /// circle.
        /// </summary>
        public CircleDefinition(Vector2 centre, float radius)
        {
            Inputs = CircleInputs.CentrePointAndRadius;
            Centre = centre;
            Radius = radius;
            CreateThreeCompatiblePoints();
        }

        public float Radius
        {
            get => radius;
            set => radius = value;
        }
        public CircleInputs Inputs
        {
            get => inputs;
            set => inputs = value;
        }

        public CircleDefinition Copy()
        {
            // The points array is cloned, so moving a point in the copy does not move it in this
            // definition.
            return new CircleDefinition
            {
                Points = (Vector2[])Points.Clone(),
                Centre = this.Centre,
                Radius = this.Radius,
                Inputs = this.Inputs
            };
        }

        /// <summary>
        /// Three points spread evenly round the circle (at 0, 120 and 240 degrees).
        /// </summary>
        void CreateThreeCompatiblePoints()
        {
            for (int i = 0; i < 3; i++)
            {
                // i = 0, 1, 2 gives 0, 2π/3 and 4π/3 radians; with centre (0,0) and radius 2,
                // point 1 is about (-1, 1.732).
                double angle = i * 2 * System.Math.PI / 3;
                points[i] = new Vector2((float)(centre.X + radius * System.Math.Cos(angle)), (float)(centre.Y + radius * System.Math.Sin(angle)));
            }
        }

        /// <summary>
        /// Works out whichever of centre, radius and points the inputs do not give.
        /// </summary>
        public void Recalc()
        {
            switch (Inputs)
            {
                case CircleInputs.CentrePointAndRadius:
                    CreateThreeCompatiblePoints();
                    break;
                case CircleInputs.OneEdgePointAndCentre:
                    // Point 0 lies on the edge, so its distance from the given centre is the
                    // radius.
                    radius = Distance(points[0], centre);
                    break;
                case CircleInputs.TwoEdgePointsAndRadius:
                {
                    // The centre lies on the perpendicular bisector, to the left of point 0 -> point 1.
                    double dx = points[1].X - points[0].X, dy = points[1].Y - points[0].Y;
                    double half = System.Math.Sqrt(dx * dx + dy * dy) / 2;
                    // Two equal points give no chord to bisect, so the centre and radius are left
                    // as they were.
                    if (half == 0) break;
                    // A radius shorter than half the chord is raised to half the chord, so the
                    // square root below is never negative and the centre falls on the chord's
                    // midpoint.
                    if (radius < half) radius = (float)half;
                    // Distance from the chord midpoint to the centre. Example: points (0,0) and
                    // (2,0) with radius √2 give half = 1 and rise = 1, so the centre is (1,1).
                    double rise = System.Math.Sqrt(radius * (double)radius - half * half);
                    centre = new Vector2((float)((points[0].X + points[1].X) / 2 - dy / (2 * half) * rise),
                        (float)((points[0].Y + points[1].Y) / 2 + dx / (2 * half) * rise));
                    break;
                }
                default:
                {
                    // Circle through the three points; collinear points leave it unchanged.
                    double ax = points[0].X, ay = points[0].Y, bx = points[1].X, by = points[1].Y, cx = points[2].X, cy = points[2].Y;
                    // d is zero exactly when the three points are collinear. Example: (1,0),
                    // (0,1), (-1,0) give d = 4, and since a2, b2 and c2 are all 1 the centre comes
                    // out as (0,0) with radius 1.
                    double d = 2 * (ax * (by - cy) + bx * (cy - ay) + cx * (ay - by));
                    if (d == 0) break;
                    double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, c2 = cx * cx + cy * cy;
                    centre = new Vector2((float)((a2 * (by - cy) + b2 * (cy - ay) + c2 * (ay - by)) / d),
                        (float)((a2 * (cx - bx) + b2 * (ax - cx) + c2 * (bx - ax)) / d));
                    radius = Distance(points[0], centre);
                    break;
                }
            }
        }

        /// <summary>
        /// Squares are summed in double and only the root is narrowed to float.
        /// </summary>
        static float Distance(in Vector2 a, in Vector2 b) => (float)System.Math.Sqrt((a.X - b.X) * (double)(a.X - b.X) + (a.Y - b.Y) * (double)(a.Y - b.Y));

        /// <summary>
        /// How far the arc from point 0 to point 1 bends: half its chord over the radius (0 for a
        /// straight line, 1 for a half circle).
        /// </summary>
        public float Curvature => radius == 0 || float.IsInfinity(radius) ? 0 : Distance(points[0], points[1]) / (2 * radius);

        /// <summary>
        /// The arc from point 0 to point 1 that passes point 2, as counter-clockwise angles
        /// (radians) from start to end, end above start.
        /// </summary>
        public void GetSweep(out double start, out double end)
        {
            // Angle of a point seen from the centre, in (-π, π].
            double angle(in Vector2 p) => System.Math.Atan2(p.Y - centre.Y, p.X - centre.X);
            double a0 = angle(points[0]), a1 = angle(points[1]), a2 = angle(points[2]);
            // One added turn is enough, because the difference of two Atan2 results lies strictly
            // between -2π and 2π; the result is in [0, 2π).
            double ccw(double from, double to) { double d = to - from; while (d < 0) d += 2 * System.Math.PI; return d; }
            // Point 2 is on the counter-clockwise way from 0 to 1, so the arc starts at point 0;
            // otherwise it runs counter-clockwise from point 1 back to point 0. Example: a0 = 0,
            // a1 = π/2, a2 = π gives start π/2 and end 2π.
            if (ccw(a0, a2) <= ccw(a0, a1))
            {
                start = a0;
                end = a0 + ccw(a0, a1);
            }
            else
            {
                start = a1;
                end = a1 + ccw(a1, a0);
            }
        }

        public void Serialize(Archive ar)
        {
            // Inputs goes through an int, so the same call either writes the current value or
            // reads one back into the property.
            int inputsInt = (int)Inputs;
            ar.Serialize(ref inputsInt);
            Inputs = (CircleInputs)inputsInt;
            // The three points, the centre and the radius follow in a fixed order, which a reader
            // must match field for field.
            Points[0].Serialize(ar);
            Points[1].Serialize(ar);
            Points[2].Serialize(ar);
            centre.Serialize(ar);
            ar.Serialize(ref radius);
        }
    }
}

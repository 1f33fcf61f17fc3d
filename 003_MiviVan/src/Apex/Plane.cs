namespace Apex
{
    using System;
    using System.Linq;

    [Serializable]
    public partial struct Plane : ISerialize, ISerializePacket, IEquatable<Plane>
    {

        public WideVector3 normal;

        public double d;

        /// <summary>
        /// Indices 0 to 2 select the normal components. Any other index, including negative ones,
        /// maps to d.
        /// </summary>
        public double this[int i] {
            get {
                switch (i)
                {
                    case 0:
                        return normal.X;
                    case 1:
                        return normal.Y;
                    case 2:
                        return normal.Z;
                    default:
                        return d;

                }
            }
            set
            {
                switch (i)
                {
                    case 0:
                        normal.X = value;
                        break;
                    case 1:
                        normal.Y = value;
                        break;
                    case 2:
                        normal.Z = value;
                        break;
                    default:
                        d = value;
                        break;
                }
            }
        }



        public bool Degenerate
        {
            get
            {
                return normal.X == 0 && normal.Y == 0 && normal.Z == 0;
            }
        }


        /// <summary>
        /// Each component is cast to float, so some precision is lost.
        /// </summary>
        public Vector4 Narrow => new Vector4((float)normal.X, (float)normal.Y, (float)normal.Z, (float)d);


        public double DistanceSquared(in Plane other)
        {
            double dx = normal.X - other.normal.X, dy = normal.Y - other.normal.Y, dz = normal.Z - other.normal.Z, dd = d - other.d;
            return dx * dx + dy * dy + dz * dz + dd * dd;
        }


        public override int GetHashCode()
        {
            return d.GetHashCode() ^ normal.GetHashCode();
        }


        public override string ToString()
        {
            return $"{normal} ; {d}";
        }


        /// <summary>
        /// Returning the normal of this plane as-is
        /// </summary>
        public WideVector3 Normal => normal;


        public Plane Flipped => new Plane(-normal, -d, false);


        public double Dot(in Plane other) => normal.Dot(other.normal);


        public bool RoughlyEquals(in Plane other) => Math.Abs(d - other.d) <= 0.0001 && normal.Dot(other.normal) > 0.999;
        

        public bool IsRoughlyNormalized => Math.Abs(normal.Length - 1) < 0.0001;
        

        public bool IsExactlyNormalized => normal.LengthSquared == 1f;
        

        /// <summary>
        /// A triangle contained in this plane, representing the straight-up projection
        /// of the original triangle upon this.
        /// </summary>
        public WideVector3[] ProjectTriangleOntoPlane(IGroup<WideVector3> tri)
        {
            return new WideVector3[]
            {
                ProjectPointOnto(in tri.pos(0)),
                ProjectPointOnto(in tri.pos(1)),
                ProjectPointOnto(in tri.pos(2)),
            };
        }
        
        public WideVector3 ProjectPointOnto(in WideVector3 point) => point.ProjectedOnto(in this);

        /// <summary>
        /// The point of the plane nearest the origin (for any normal length).
        /// </summary>
        public WideVector3 ProjectOriginOnto() => WideVector3.Zero.ProjectedOnto(in this);

        public WideVector3 PointNearestOrigin => ProjectOriginOnto();

        /// <summary>
        /// The line where two planes meet, running along the cross product of their normals from
        /// the point of it nearest the origin; null for parallel planes.
        /// </summary>
        public static WideLine3? PlaneIntersectPlane(in Plane a, in Plane b)
        {
            var dir = a.normal.Cross(b.normal);
            double lenSq = dir.LengthSquared;
            if (lenSq < 1e-20) return null;
            var point = (a.normal * b.d - b.normal * a.d).Cross(dir) * (1 / lenSq);
            return new WideLine3(point, point + dir);
        }

        public bool Equals(Plane other) => d == other.d && normal.Equals(other.normal);

        public override bool Equals(object obj) => obj is Plane other && Equals(other);

        public Vector3 ProjectPointOnto(in Vector3 point)
        {
            return ProjectPointOnto(point.Wide).Narrow;
        }


        public WideVector3 PointNearestOriginAssumingUnit { get => ProjectOriginOnto(); }


        /// <summary>
        /// Assuming that Z is up, calculates "height" for points lying within the plane.
        /// </summary>
        /// <param name="x">x component of the 2-D point to be transformed</param>
        /// <param name="y">y component</param>
        /// <param name="z">the resulting Z, or zero when the plane is vertical</param>
        /// <returns>false if the plane is vertical, otherwise true</returns>
        public bool ZFromXY(double x, double y, out double z)
        {
            // A vertical plane has no unique height, so z is set to 0 and false is returned.
            if (0 == normal.Z)
            {
                z = 0;
                return false;
            }
            else
            {
                // From n dot p + d = 0. For example, normal (0, 0, 1) with d = -5 gives z = 5 for
                // any x and y.
                z = -(d + normal.X * x + normal.Y * y) / normal.Z;
                return true;
            }
        }


        public Plane(in Plane plane)
        {
            normal = plane.normal;
            d = plane.d;
        }


        public Plane(in WideVector3 normal, double d, bool normalize = true)
        {
            this.normal = normalize ? normal.Normalized : normal;
            this.d = d;
        }


        public Plane(in Vector4 equation)
        {
            normal = new WideVector3(equation.X, equation.Y, equation.Z);
            d = equation.W;
        }


        public Plane(in Vector3 normal, in Vector3 point, bool normalize = false)
        {
            this.normal = normalize ? normal.Wide.Normalized : normal.Wide;
            // Only this constructor rejects a NaN offset; the WideVector3 version below does not
            // check.
            var distance = -point.Wide.Dot(this.normal);
            if (double.IsNaN(distance)) throw new Exception("NaN");
            d = distance;
        }


        public Plane(in WideVector3 norm, in WideVector3 point, bool normalize = false)
        {
            normal = normalize ? norm.Normalized : norm;
            d = -point.Dot(normal);
        }


        public Plane(in Vector3 v1, in Vector3 v2, in Vector3 v3, bool normalize = true)
        {
            // Expanded cross product (v2 - v1) x (v3 - v1). Counter-clockwise points seen from the
            // normal side give the normal direction, and collinear points give a zero normal.
            var x = v1.Y * (v2.Z - v3.Z) + v2.Y * (v3.Z - v1.Z) + v3.Y * (v1.Z - v2.Z);
            var y = v1.Z * (v2.X - v3.X) + v2.Z * (v3.X - v1.X) + v3.Z * (v1.X - v2.X);
            var z = v1.X * (v2.Y - v3.Y) + v2.X * (v3.Y - v1.Y) + v3.X * (v1.Y - v2.Y);
            normal = normalize ? new WideVector3(x, y, z).Normalized : new WideVector3(x, y, z);
            d = -v1.Wide.Dot(normal);
        }


        public Plane(IGroup<WideVector3> tri, bool normalize = true) : this(tri.pos(0), tri.pos(1), tri.pos(2), normalize)
        { }

        public Plane(in WideLine3 v1v2, in WideVector3 v3, bool normalize = true) : this(v1v2.Start, v1v2.End, v3, normalize)
        { }


        public Plane(in WideVector3 v1, in WideVector3 v2, in WideVector3 v3, bool normalize = true)
        {
            var x = v1.Y * (v2.Z - v3.Z) + v2.Y * (v3.Z - v1.Z) + v3.Y * (v1.Z - v2.Z);
            var y = v1.Z * (v2.X - v3.X) + v2.Z * (v3.X - v1.X) + v3.Z * (v1.X - v2.X);
            var z = v1.X * (v2.Y - v3.Y) + v2.X * (v3.Y - v1.Y) + v3.X * (v1.Y - v2.Y);
            normal = normalize ? new WideVector3(x, y, z).Normalized : new WideVector3(x, y, z);
            d = -v1.Dot(normal);
        }


        /// <summary>
        /// Re-math d from a point that this plane (still) supposedly passes through.
        /// </summary>
        public void PassThrough(in WideVector3 point)
        {
            d = -point.Dot(normal);
            if (double.IsNaN(d)) throw new Exception("NaN");
        }


        /// <summary>
        /// A plane with this normal passing through the given point
        /// </summary>
        /// <returns>The new plane</returns>
        /// <param name="point">Location</param>
        public Plane PassingThrough(in WideVector3 point) => new Plane(normal, -point.Dot(normal), false);


        /// <summary>
        /// Checks if the length of the normal is within epsilon of 1.
        /// </summary>
        /// <returns><c>true</c>, if the length of the normal is close to 1, <c>false</c> otherwise.</returns>
        public bool IsNormalized(float epsilon)
        {
            return Math.Abs(normal.Length - 1) <= epsilon;
        }


        public bool IsPerfectlyNormalized => normal.LengthSquared == 1;


        /// <summary>
        /// Y decides first, then Z, then X. An all-zero normal counts as up.
        /// </summary>
        public bool IsSunnySideUp
        {
            get
            {
                var value = normal.Y;
                if (value == 0) value = normal.Z;
                if (value == 0) value = normal.X;
                return value >= 0;
            }
        }


        /// <summary>
        /// Flips the plane if its normal doesn't point to the positive side (checked on Y, then Z, then X).
        /// </summary>
        public Plane SunnySideUp => IsSunnySideUp ? this : Flipped;


        /// <summary>
        /// Calculating the distance from this plane to a given position
        /// </summary>
        /// <returns>The distance to point</returns>
        /// <param name="point">Position/location for this plane to be compared with</param>
        public double SignedDistanceToPoint(in WideVector3 point)
        {
            // This equals a true distance only for a unit normal. For example, normal (0, 0, 1)
            // with d = -5 gives 2 for a point at z = 7.
            return normal.X * point.X + normal.Y * point.Y + normal.Z * point.Z + d;
        }


        /// <summary>
        /// Calculating the distance from this plane to a given position
        /// </summary>
        /// <returns>The distance to point</returns>
        /// <param name="point">Position/location for this plane to be compared with</param>
        public double SignedDistanceToPoint(in Vector3 point)
        {
            return point.Wide.Dot(normal) + d;
        }


        public double SignedDistanceToCapsule(in WideLine3 segment, double radius)
        {
            // The endpoints are sorted, so only the nearer and the farther signed distances
            // matter.
            double distance0 = SignedDistanceToPoint(segment.Start), distance1 = SignedDistanceToPoint(segment.End);
            if (distance0 > distance1)
            {
                var temp = distance0;
                distance0 = distance1;
                distance1 = temp;
            }
            if (distance0 >= radius)
            {
                return distance0 - radius; // positive = fully outside
            }
            if (distance1 + radius <= 0)
            {
                return distance1 + radius; // negative = fully inside
            }
            // Zero means the capsule touches or straddles the plane.
            return 0;
        }


        public Frustum.ClipState ClipsCapsule(in WideLine3 segment, double radius)
        {
            double distance0 = SignedDistanceToPoint(segment.Start), distance1 = SignedDistanceToPoint(segment.End);
            if (distance0 > distance1)
            {
                var temp = distance0;
                distance0 = distance1;
                distance1 = temp;
            }
            // With both ends at least one radius out on the positive side, the capsule lies wholly
            // on that side.
            if (distance0 >= radius) return Frustum.ClipState.Offstage;
            if (distance1 <= -radius) return Frustum.ClipState.FullyVisible;
            return Frustum.ClipState.Borderline;
        }


        /// <summary>
        /// Determines whether the convex hull has at least one point on each side, or
        /// on the other hand the whole hull is either on top of or below <see cref="BSPTree.BspUnits.PlaneThickness"/>.
        /// </summary>
        public bool CutsHull(Vector3[] hullPoints)
        {
            bool hasPositive = false, hasNegative = false;
            var tolerance = BSPTree.BspUnits.PlaneThickness;
            for (int i = 0, end = hullPoints.Length; i < end; ++i)
            {
                var distance = SignedDistanceToPoint(hullPoints[i]);
                if (distance <= tolerance)
                {
                    hasPositive = true;
                    if (hasNegative)
                        return true;
                }
                if (distance >= -tolerance)
                {
                    hasNegative = true;
                    if (hasPositive)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Math the intersect point of a line comparing to this plane
        /// </summary>
        /// <returns>The line intersect</returns> 
        /// <param name="line">The line to intersect with this plane</param>
        public double? ParametricLineIntersect(in WideLine3 line)
        {
            var ip1 = SignedDistanceToPoint(line.Start);
            var ip2 = SignedDistanceToPoint(line.End);

            return ParametricLineIntersect(ip1, ip2);
        }


        public double? ParametricLineIntersect(in WideVector3 line0, in WideVector3 line1)
        {
            var ip1 = SignedDistanceToPoint(line0);
            var ip2 = SignedDistanceToPoint(line1);

            return ParametricLineIntersect(ip1, ip2);
        }


        public double? ParametricLineIntersect(in Vector3 line0, in Vector3 line1)
        {
            var ip1 = SignedDistanceToPoint(line0);
            var ip2 = SignedDistanceToPoint(line1);

            return ParametricLineIntersect(ip1, ip2);
        }


        public static double? ParametricLineIntersect(double signedDistFirst, double signedDistSecond, double epsilon = 1e-08)
        {
            // The result is the parameter t = d0 / (d0 - d1) along the segment. For example, d0 =
            // 2 and d1 = -2 give 0.5. Null is returned when the segment is nearly parallel to the
            // plane.
            var dist = signedDistFirst - signedDistSecond;
            if (Math.Abs(dist) < epsilon) return null;
            return signedDistFirst / dist;
        }


        /// <summary>
        /// Representing with a plane as transformation matrix, where X is the "normal" and the point
        /// closest to the origin is used as the translation. 
        /// </summary>
        /// <returns>A matrix based on the plane, if possible</returns>
        public WideMatrix43 GetExampleTransformMatrixAccidentallyFlippingHandedness()
        {
            // The squared length of the normal must be within 0.01 of 1, or this throws.
            if (Math.Abs(normal.LengthSquared - 1) > 0.01) throw new Exception("plane not normalized");
            var M = normal.GetExampleTransformMatrixAccidentallyFlippingHandedness(true);
            M.Translation = PointNearestOrigin;
            return M;
        }


        /// <summary>
        /// Representing with a plane as transformation matrix without changing handedness, where X is the "normal" and the point
        /// closest to the origin is used as the translation.
        /// </summary>
        /// <returns>A matrix based on the plane, if possible</returns>
        public WideMatrix43 GetExampleTransformMatrixGood()
        {
            if (Math.Abs(normal.LengthSquared - 1) > 0.01) throw new Exception("plane not normalized");
            var M = normal.GetExampleTransformMatrixGood(true);
            M.Translation = PointNearestOrigin;
            return M;
        }


        public Plane Transform(in WideMatrix43 matrix, bool normalize, in WideMatrix43 inverse)
        {
            // Normals are carried by the inverse transpose with translation removed, so they stay
            // perpendicular under non-uniform scale.
            var tempMatrix = inverse;
            tempMatrix.Translation = new WideVector3(0, 0, 0);
            tempMatrix.Transpose();

            var outNormal = tempMatrix.TransformNorm(normal);

            if (normalize)
            {
                outNormal = outNormal.Normalized;
            }
            // The point on the plane nearest the origin is moved with the full matrix, and the new
            // d is rebuilt from it.
            var pos = matrix.TransformCoord(PointNearestOrigin);
            return new Plane(outNormal, pos);
        }


        public Plane Transform(in WideMatrix43 matrix, bool normalize = true, WideMatrix43? inverse = null)
        {
            // The inverse is computed here only when the caller does not pass one.
            var m = inverse ?? matrix.Inverted;
            return Transform(matrix, normalize, m);
        }


        /// <summary>
        /// Shows the plane (normalised) as a square of side two round its point nearest the origin,
        /// with its normal as a line of length one.
        /// </summary>
        public void Render(DDC ddc, DisplayList displayList)
        {
            double length = normal.Length;
            if (length == 0) return;
            var frame = new Plane(normal * (1 / length), d / length, false).GetExampleTransformMatrixGood();
            var corners = new[] { new WideVector3(0, -1, -1), new WideVector3(0, 1, -1), new WideVector3(0, 1, 1), new WideVector3(0, -1, 1), new WideVector3(0, -1, -1) }
                .Select(c => frame.TransformCoord(c).Narrow).ToArray();
            displayList.PlacePolyLine(corners, false);
            displayList.PlaceLineSegment(frame.Translation.Narrow, frame.TransformCoord(new WideVector3(1, 0, 0)).Narrow);
        }


        public void Serialize(Archive archive)
        {
            normal.Serialize(archive);
            archive.Serialize(ref d);
        }


        public void Write(WritePacket packet)
        {
            packet
                .Write(normal)
                .Write(d);
        }


        public void Read(ReadPacket packet)
        {
            packet
                .Read(out normal)
                .Read(out d);
        }


        /// <summary>
        /// Checks whether two planes have parallel normals and nearly equal offsets.
        /// </summary>
        public static bool Coplanar(in Plane aPlane, in Plane bPlane)
        {
            // The absolute dot lets opposite normals pass the first test, and d is compared
            // with its sign matched to the normals' orientation.
            var dot = aPlane.normal.Dot(bPlane.normal);
            return Math.Abs(dot) > 0.999999 && Math.Abs(aPlane.d - Math.Sign(dot) * bPlane.d) < 1e-08;
        }
    }
}

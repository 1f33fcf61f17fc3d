/*
 * Computes barycentric weights of 3D points against a triangle. The corner, the edge vectors and
 * the inverse Gram determinant are computed once in the constructor, so each UV call costs two dot
 * products. The weights then feed the containment test and the height lookup.
 */
namespace Apex
{
    public partial class BarycentricTriangle3D
    {
        private WideVector3 origin;
        private WideVector3 v0;
        private WideVector3 v1;
        private double d00;
        private double d01;
        private double d11;
        private double denom;
        private double invDenom;

        public BarycentricTriangle3D(IGroup<WideVector3> triangle)
        {
            origin = triangle.pos(0);
            v0 = triangle.pos(1) - origin;
            v1 = triangle.pos(2) - origin;
            d00 = v0.Dot(v0);
            d01 = v0.Dot(v1);
            d11 = v1.Dot(v1);
            denom = d00 * d11 - d01 * d01;
            // Collinear or coincident corners make denom zero, so invDenom is infinite and later
            // weights come out infinite or NaN.
            invDenom = 1 / denom;
        }

        /// <summary>
        /// Barycentric weights of pos (projected onto the triangle's plane): U for the first
        /// corner, V for the second; W (1 - U - V) is the third's.
        /// </summary>
        public WideVector2 UV(in WideVector3 pos)
        {
            var v2 = pos - origin;
            double d20 = v2.Dot(v0), d21 = v2.Dot(v1);
            // Example: corners (0,0,0), (1,0,0) and (0,1,0) give d00 = d11 = 1 and d01 = 0. For
            // pos (0.25,0.5,0) this yields v = 0.25 and w = 0.5, so U = 0.25, V = 0.25 and W =
            // 0.5.
            double v = (d11 * d20 - d01 * d21) * invDenom;
            double w = (d00 * d21 - d01 * d20) * invDenom;
            return new WideVector2(1 - v - w, v);
        }

        public WideVector3 UnitNormal => WideVector3.Cross(v0, v1).Normalized;

        public double Y(in WideVector2 uv)
        {
            // Height on the triangle's plane: V scales the edge to the second corner and W the
            // edge to the third, in the same order UV returns them.
            return origin.Y + v0.Y * uv.V + v1.Y * uv.W;
        }

        public bool Contains(in WideVector3 pos, double epsilon = 1e-8)
        {
            var uv = UV(pos);
            if (double.IsNaN(uv.U) || uv.U < -epsilon || uv.V < -epsilon || uv.W < -epsilon)
            {
                return false;
            }
            return true;
        }
    }
}

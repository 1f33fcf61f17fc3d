/*
 * Maps 2D points to barycentric weights of a triangle stored as one corner, two edge vectors and
 * their dot products. Those weights then drive interpolation of corner values and a containment
 * test with a small tolerance.
 */
namespace Apex
{
    public partial class BarycentricTriangle2D
    {
        private WideVector2 origin;
        private WideVector2 v0;
        private WideVector2 v1;
        private double d00;
        private double d01;
        private double d11;
        private double denom;
        private double invDenom;

        /// <summary>
        /// Barycentric weights of pos: U for the first corner, V for the second; W (1 - U - V) is
        /// the third's.
        /// </summary>
        public WideVector2 UV(in WideVector2 pos)
        {
            var v2 = pos - origin;
            double d20 = v2.Dot(v0), d21 = v2.Dot(v1);
            // Cramer's rule on the 2×2 system of edge dot products: v weights the corner at origin
            // + v0, w the one at origin + v1, and U takes what is left.
            double v = (d11 * d20 - d01 * d21) * invDenom;
            double w = (d00 * d21 - d01 * d20) * invDenom;
            return new WideVector2(1 - v - w, v);
        }

        /// <summary>
        /// The cross of two in-plane vectors lies along Z, so a non-degenerate triangle gives
        /// (0,0,1) when counter-clockwise and (0,0,-1) when clockwise.
        /// </summary>
        public WideVector3 UnitNormal => WideVector3.Cross(v0.XY0, v1.XY0).Normalized;

        public double Interp(in double a, double b, double c, in WideVector2 uv)
        {
            return a * uv.U + b * uv.V + c * uv.W;
        }

        public float Interp(in float a, float b, float c, in WideVector2 uv)
        {
            return (float)((double)a * uv.U + (double)b * uv.V + (double)c * uv.W);
        }

        public bool Contains(in WideVector2 pos, double epsilon = 1e-8)
        {
            var uv = UV(pos);
            // A degenerate triangle can make the weights NaN, which is rejected. A weight down to
            // -epsilon still passes, so edges and corners test as inside.
            if (double.IsNaN(uv.U) || uv.U < -epsilon || uv.V < -epsilon || uv.W < -epsilon)
            {
                return false;
            }
            return true;
        }
    }
}

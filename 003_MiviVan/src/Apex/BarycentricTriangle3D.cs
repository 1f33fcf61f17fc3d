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

        public WideVector3 UnitNormal => WideVector3.Cross(v0, v1).Normalized;

        /// <summary>
        /// Height at a barycentric point: origin plus V along v0 plus W along v1.
        /// </summary>
        public double Y(in WideVector2 uv)
        {
            return origin.Y + v0.Y * uv.V + v1.Y * uv.W;
        }

        /// <summary>
        /// A degenerate triangle yields NaN weights and is rejected. The epsilon accepts points
        /// slightly outside an edge.
        /// </summary>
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

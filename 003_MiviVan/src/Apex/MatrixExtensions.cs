/*
 * Multiplies two to six Matrix44 values in one call by converting each to Matrix, and narrows the
 * product back to Matrix44.
 */
namespace Apex
{
    public static class MatrixExtensions
	{
        /// <summary>
        /// The int receiver's value is ignored, and the product is formed left to right, starting
        /// with a * b.
        /// </summary>
        public static Matrix44 Mul(this int _, in Matrix44 a, in Matrix44 b) { return (Matrix44)((Matrix)a * (Matrix)b); }
        public static Matrix44 Mul(this int _, in Matrix44 a, in Matrix44 b, in Matrix44 c) { return (Matrix44)((Matrix)a * (Matrix)b * (Matrix)c); }
        public static Matrix44 Mul(this int _, in Matrix44 a, in Matrix44 b, in Matrix44 c, in Matrix44 d) { return (Matrix44)((Matrix)a * (Matrix)b * (Matrix)c * (Matrix)d); }
        public static Matrix44 Mul(this int _, in Matrix44 a, in Matrix44 b, in Matrix44 c, in Matrix44 d, in Matrix44 e) { return (Matrix44)((Matrix)a * (Matrix)b * (Matrix)c * (Matrix)d * (Matrix)e); }
        public static Matrix44 Mul(this int _, in Matrix44 a, in Matrix44 b, in Matrix44 c, in Matrix44 d, in Matrix44 e, in Matrix44 f)
        {
            return (Matrix44)((Matrix)a * (Matrix)b * (Matrix)c * (Matrix)d * (Matrix)e * (Matrix)f);
        }
    }
}

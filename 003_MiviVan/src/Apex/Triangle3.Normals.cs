namespace Apex
{
    // Kept apart from Triangle3.cs, which builds on its own before the rest of the viewer.
    public partial class Triangle3
    {
        public static bool HasArea(in Vector3 a, in Vector3 b, in Vector3 c) => WideTriangle3.HasArea(a.Wide, b.Wide, c.Wide);

        /// <summary>
        /// The unit normal of the counter-clockwise triangle; NaN for a degenerate one.
        /// </summary>
        public static Vector3 UnitNormalForExport(in Vector3 a, in Vector3 b, in Vector3 c)
        {
            var n = WideVector3.Cross((b - a).Wide, (c - a).Wide);
            return (n * (1 / n.Length)).Narrow;
        }
    }
}

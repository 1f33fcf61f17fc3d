/*
 * Extension methods on System.Drawing points.
 */
using System.Drawing;
using System.Numerics;
using V2 = System.Numerics.Vector2;
using V3 = System.Numerics.Vector3;

namespace Apex
{
    public static class PointExtensions
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static int DistanceSquared(this Point a, Point b)
        {
            // Returns the squared distance, with no square root: (0,0) to (3,4) gives 25.
            return (a.X - b.X) * (a.X - b.X) + (a.Y - b.Y) * (a.Y - b.Y);
        }
    }
}

/*
 * Line3 holds a 3D segment whose length, interpolation and sphere test are computed in wide
 * precision through WideVector3 and WideLine3.
 */
using System;
using System.Runtime.CompilerServices;

namespace Apex
{
    [Serializable]
    public  struct Line3
    {
        public Line3(in Vector3 start, in Vector3 end) { Start = start; End = end; }
        public WideLine3 Wide => new WideLine3(Start.Wide, End.Wide);
        public double Length => Math.Sqrt(LengthSquared);
        public double LengthSquared => End.DistanceSquared(in Start);
        /// <summary>
        /// Each axis has its own parameter: 0 gives Start and 1 gives End on that axis. The blend
        /// is done wide and then narrowed.
        /// </summary>
        internal Vector3 Lerp(in WideVector3 t) => 
            new WideVector3(
                Start.X * (1 - t.X) + End.X * t.X,
                Start.Y * (1 - t.Y) + End.Y * t.Y,
                Start.Z * (1 - t.Z) + End.Z * t.Z
                ).Narrow;

        /// <summary>
        /// Where the infinite line meets the sphere, as parameters; returns how many (0, 1 or 2).
        /// </summary>
        public int IntersectSphere(in Sphere sphere, out double t1, out double t2) =>
            WideLine3.IntersectSphere(Start.Wide, (End - Start).Wide, sphere.Centre.Wide, sphere.Radius, out t1, out t2);

        public Vector3 Start;
        public Vector3 End;
    }
}

/*
 * Models an unbounded straight line as an anchor point plus a direction vector whose magnitude
 * scales the parameter. Conversions between u, arc length, height and projected position all
 * multiply or divide by that magnitude, and the anchor coordinates are computed once and cached.
 * Edge trimming takes the edge curve's own endpoints rather than sampling the line.
 */
using MiviVan.IFC4x3rc2;
using Apex;
using System;


namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcLine4)]
    public class IfcLine : IfcCurve, IIfcCurveSegmentCurve
    {
        public const string TypeName = "IFCLINE";

        private WideVector3? point;

        public override int Dim => Pnt.Dim;

        [ApexResource(310)]
        public IfcCartesianPoint Pnt => this.GetChild<IfcCartesianPoint>();
        [ApexResource(311)]
        public IfcVector Dir => this.GetChild<IfcVector>();

        /// <summary>
        /// Caches the anchor on first read, so later changes to Pnt are not seen through this
        /// property.
        /// </summary>
        WideVector3 Point
        {
            get
            {
                if (point == null)
                    point = Pnt.ToWideVector3();
                return point.Value;
            }
        }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }

        internal override WideVector3[] CurvePoints3D(
            RenderContext context, bool backwards, double tStart, double tEnd, out double[] t)
        {
            t = null;
            // Only the endpoints at tStart and tEnd are returned, because a straight span needs no
            // samples in between; no parameter array is produced.
            return new[] {UToPoint(context, tStart), UToPoint(context, tEnd)};
        }

        /// <summary>
        /// Example: anchor Y = 1, unit direction Y = 0.6 and magnitude 5 give a ratio of 3, so u =
        /// 2 yields Y = 7.
        /// </summary>
        internal double UToY(RenderContext context, double u) => Point.Y + UToYRatio(context) * u;
        /// <summary>
        /// This is the vertical change per unit parameter. It keeps the sign of the direction, so
        /// UToY decreases with u when the direction points downward.
        /// </summary>
        internal double UToYRatio(RenderContext context) => Dir.Orientation.UnitDirection.Y * Dir.Magnitude;

        public double PointToU(in WideVector3 pos)
        {
            var dir = Dir.Orientation.UnitDirection;
            var pnt = Point;
            var plane = new Plane(in dir, in pnt);
            // Projects pos onto the line as its signed distance from the plane through the anchor
            // with the unit direction as normal, divided by the magnitude. Example: anchor at the
            // origin, direction (1,0,0) with magnitude 2 and pos (4,3,0) give a distance of 4 and
            // u = 2.
            var u = plane.SignedDistanceToPoint(in pos) / Dir.Magnitude;
            return u;
        }

        /// <summary>
        /// Inverse of UToArcLength: with magnitude 5, an arc length of 10 maps to u = 2; a zero
        /// magnitude yields infinity or NaN.
        /// </summary>
        internal override double ArcLengthToU(RenderContext context, double s) => s / UToArcLengthRatio(context);

        public double UToArcLength(RenderContext context, double u) => UToArcLengthRatio(context) * u;

        public double UToArcLengthRatio(RenderContext context) => Dir.Magnitude;

        /// <summary>
        /// The full travel per unit u is the magnitude, the same for every s.
        /// </summary>
        internal override double BothTravelContributions(double s) => Dir.Magnitude;

        internal override double HorizontalTravelContribution(double s)
        {
            var localDir = Dir.Orientation.UnitDirection;
            // When the unit direction has a Z part, the horizontal share is the XZ length and is
            // never negative; otherwise it is the signed X part. Example: (0.6, 0.8, 0) with
            // magnitude 5 gives 3.
            return localDir.Z != 0 ? localDir.XZ.Length * Dir.Magnitude : localDir.X * Dir.Magnitude;
        }

        internal override double VerticalTravelContribution(double s) =>
            Dir.Orientation.UnitDirection.Y * Dir.Magnitude;

        internal override void AddToMesh(RenderContext context)
        {
        }

        internal override WideVector3[] CurvePoints3DTrimToEdgeCurve(RenderContext context, IfcEdgeCurve edgeCurve,
            bool sameSense)
        {
            // Uses the edge's start and end, adds its midpoint when double sampling is on, and
            // flips the order when the sense is opposite.
            var edge = edgeCurve.EdgeAsWideLine3;
            if (context.DoubleSampling)
                return sameSense
                    ? new WideVector3[] {edge.Start, edge.Lerp(0.5), edge.End}
                    : new[] {edge.End, edge.Lerp(0.5), edge.Start};

            return sameSense
                ? new[] {edge.Start, edge.End}
                : new[] {edge.End, edge.Start};
        }
    }
}

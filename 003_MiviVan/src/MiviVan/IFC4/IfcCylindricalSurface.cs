/*
 * Maps between (u, v) parameters and points on a cylinder of the stored radius about the local z
 * axis of the surface's placement. GetSampleContext computes the placement matrix and its inverse
 * once, and UVToPoint and PointToUV then reuse them for every sample. u is the angle around the
 * axis in the model's angle units, and v is the height along the axis.
 */
using System;

using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcCylindricalSurface4)]
    public class IfcCylindricalSurface : IfcElementarySurface
    {
        /// <summary>
        /// Holds the placement and its inverse so that neither is recomputed for each point.
        /// </summary>
        private class LocalSampleContext : SampleContext
        {
            public WideMatrix43 Transform;
            public WideMatrix43 InvTransform;

            public LocalSampleContext(in WideMatrix43 transform, double angleUnitInRadians)
            {
                Transform = transform;
                InvTransform = transform.Inverted;
                AngleUnitInRadians = angleUnitInRadians;
            }
        }

        public const string TypeName = "IFCCYLINDRICALSURFACE";

        private double radius;

        public override int Dim { get { return 0; } }

        [ApexResource(320)]
        public double Radius { get { return radius; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            radius = GetDouble(this, 1, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref radius);
        }

        public override SampleContext GetSampleContext(RenderContext context)
        {
            var transform = Position.Transform(context);
            return new LocalSampleContext(transform, context.AngleUnitInRadians);
        }

        public override WideVector3 UVToPoint(in WideVector2 uv, SampleContext sampleContext)
        {
            // Example: with angles in degrees, u = 90 gives a = π/2 and the local point (0, r, v),
            // which is then moved by the placement.
            var a = uv.X * sampleContext.AngleUnitInRadians;
            var r = radius;
            var point = new WideVector3(r * Math.Cos(a), r * Math.Sin(a), uv.Y);
            return ((LocalSampleContext)sampleContext).Transform.TransformCoord(point);
        }

        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            // Moves the point into the cylinder's own frame, where the axis is z.
            var localPoint = ((LocalSampleContext)sampleContext).InvTransform.TransformCoord(point);
            var angle = localPoint.Atan2;
            var isNaN = double.IsNaN(angle);
            // Wraps the angle into [0, 2π): −π/2 becomes 3π/2 before it is converted to angle
            // units.
            angle %= Math.PI * 2;
            if (angle < 0)
                angle = (angle + Math.PI * 2) % (Math.PI * 2);
            var angleInAngleUnits = sampleContext.RadiansToAngleUnits(angle);
            return new WideVector2(angleInAngleUnits, localPoint.Z);
        }

        /// <summary>
        /// u covers a full turn, so sampling treats its two ends as meeting.
        /// </summary>
        public override bool WrapsInU { get { return true; } }
    }
}

using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// IfcToroidalSurface
    /// </summary>
    [Serializable]
    [ApexResource(ClassID.IfcToroidalSurface)]
    internal class IfcToroidalSurface : IfcElementarySurface
    {
        /// <summary>
        /// IFCTOROIDALSURFACE
        /// </summary>
        public const string TypeName = "IFCTOROIDALSURFACE";

        private double majorRadius;
        private double minorRadius;

        #region InterfaceProps Members

        [ApexResource(311)]
        public double MajorRadius { get { return majorRadius; } }

        [ApexResource(312)]
        public double MinorRadius { get { return minorRadius; } }

        #endregion

        /// <summary>
        /// Assign attributes from a list of unparsed attributes
        /// </summary>
        /// <param name="parent">The parent nod</param>
        /// <param name="context">The <see cref="AssignContext"/> that contains temporary information</param>
        /// <param name="compress">Compress (release information) after performed task</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Attributes 1 and 2 are the major and minor radius; attribute 0, the position, is
            // read by the base class.
            majorRadius = GetDouble(this, 1, 0);
            minorRadius = GetDouble(this, 2, 0);

            if (compress)
                CompressSubNodes(this);
        }

        /// <summary>
        /// Serialize the IfcToroidalSurface
        /// </summary>
        /// <param name="ar">The <see cref="Archive"/> used for serialization</param>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            // Read and write order must stay major, then minor.
            ar.Serialize(ref majorRadius);
            ar.Serialize(ref minorRadius);
        }

        /// <summary>
        /// Get the dim of representation
        /// </summary>
        public override int Dim
        {
            get { return 3; }
        }

        public override SampleContext GetSampleContext(RenderContext context)
        {
            WideMatrix43 positionWithActiveCoordinateOperation = Position.Transform(context);
            return new LocalSampleContext(positionWithActiveCoordinateOperation, context.AngleUnitInRadians);
        }

        /// <summary>
        /// Returns u as the angle around the torus axis and v as the angle around the tube, both
        /// wrapped to [0, 2π) before unit conversion.
        /// </summary>
        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            WideVector3 transformed = ((LocalSampleContext)sampleContext).InvTransform.TransformCoord(point);
            double u = transformed.Atan2;
            // Same wrap as u: for example -π/2 becomes 3π/2.
            u %= 2.0 * Math.PI;
            if (u < 0.0)
                u = (u + 2.0 * Math.PI) % (2.0 * Math.PI);
            double uAngle = sampleContext.RadiansToAngleUnits(u);

            double vx;

            // Where the sine is smaller than the cosine (near u = 0 or π), the distance from the
            // axis is taken from X instead of Y.
            if (Math.Abs(Math.Cos(u)) > Math.Abs(Math.Sin(u)))
                vx = transformed.X / Math.Cos(u);
            else
                vx = transformed.Y / Math.Sin(u);

            // Cosine of the tube angle: for a point on the outer equator, vx = major + minor gives
            // v1 = 1 and v = 0.
            double v1 = (vx - MajorRadius) / MinorRadius;

            // Atan2 of the tube sine and cosine gives the full 0..2π tube angle, unlike Asin.
            double v = Math.Atan2(transformed.Z / MinorRadius, v1);
            v %= 2.0 * Math.PI;
            if (v < 0.0)
                v = (v + 2.0 * Math.PI) % (2.0 * Math.PI);
            v = sampleContext.RadiansToAngleUnits(v);

            return new WideVector2(uAngle, v);
        }

        public override bool WrapsInU
        {
            get { return true; }
        }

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
    }
}

/*
 * Models a sphere placed by Position: AssignAttributes reads the radius and Serialize archives it
 * after the base data. GetSampleContext must supply the context given to PointToUV, since
 * PointToUV casts it to the private LocalSampleContext. PointToUV maps a point into the sphere's
 * local frame and returns longitude and latitude in the model's angle unit.
 */
using System;
using System.Linq;
using Apex;

namespace MiviVan.IFC4
{
    [Serializable]
    [ApexResource(ClassID.IfcSphericalSurface)]
    internal class IfcSphericalSurface : IfcElementarySurface
    {
        /// <summary>
        /// IFCSPHERICALSURFACE
        /// </summary>
        public const string TypeName = "IFCSPHERICALSURFACE";

        private double radius;

        /// <summary>
        /// Get the dim of representation
        /// </summary>
        public override int Dim
        {
            get { return 3; }
        }

        [ApexResource(311)]
        public double Radius { get { return radius; } }

        /// <summary>
        /// Assign attributes from a list of unparsed attributes
        /// </summary>
        /// <param name="parent">The parent nod</param>
        /// <param name="context">The <see cref="AssignContext"/> that contains temporary information</param>
        /// <param name="compress">Compress (release information) after performed task</param>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Radius is attribute 1, with the third argument as the fallback when it is absent.
            radius = GetDouble(this, 1, 0);

            if (compress)
                CompressSubNodes(this);
        }

        /// <summary>
        /// Serialize the IfcSphericalSurface
        /// </summary>
        /// <param name="ar">The <see cref="Archive"/> used for serialization</param>
        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);

            ar.Serialize(ref radius);
        }

        public override SampleContext GetSampleContext(RenderContext context)
        {
            WideMatrix43 positionWithActiveCoordinateOperation = Position.Transform(context);
            return new LocalSampleContext(positionWithActiveCoordinateOperation, context.AngleUnitInRadians);
        }

        public override WideVector2 PointToUV(in WideVector3 point, SampleContext sampleContext)
        {
            // The inverse placement moves the point into the local frame, where the sphere is
            // centred at the origin.
            WideVector3 transformed = ((LocalSampleContext)sampleContext).InvTransform.TransformCoord(point);
            double u = transformed.Atan2;
            u %= 2.0 * Math.PI;
            // Brings u into [0, 2π); for example, -π/2 becomes 3π/2.
            if (u < 0.0) u = (u + 2.0 * Math.PI) % (2.0 * Math.PI);

            u = sampleContext.RadiansToAngleUnits(u);

            // The point must lie on the sphere so that |Z| is at most the radius; with radius 2
            // and Z = 1, v is π/6 before unit conversion.
            double v = Math.Asin(transformed.Z / this.radius);
            v = sampleContext.RadiansToAngleUnits(v);

            return new WideVector2(u, v);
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
                // Inverted once per context rather than once per point.
                InvTransform = transform.Inverted;
                AngleUnitInRadians = angleUnitInRadians;
            }
        }
    }
}

/*
 * Builds the faces of a cylinder around the local z axis, from z = 0 up to the given height, and
 * then moves them by the placement. CirclePoints supplies the rim points here and also for the
 * cone.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRightCircularCylinder4)]
    public partial class IfcRightCircularCylinder : IfcCsgPrimitive3D
    {
        public const string TypeName = "IFCRIGHTCIRCULARCYLINDER";

        private double height;
        private double radius;

        [ApexResource(320)]
        public double Height { get { return height; } }

        [ApexResource(321)]
        public double Radius { get { return radius; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            height = GetDouble(this, 1, 0.0);
            radius = GetDouble(this, 2, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref height);
            ar.SerializeExFloat(ref radius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var transform = Position.Transform(context);

            return BuildFaceList(
                transform,
                height,
                radius,
                DiffuseOr(representationDiffuse),
                context);
        }

        /// <summary>
        /// The cylinder's faces: its base circle at the placement's origin, its top at the height
        /// on the z axis and the sides between, wound as the viewer winds faces (normals inwards).
        /// </summary>
        internal static Geometry BuildFaceList(in WideMatrix43 placement, double height, double radius, uint colour, RenderContext context)
        {
            var bottom = CirclePoints(radius, 0);
            // Both rims come from the same count and angles, so index i on the bottom lies
            // straight below index i on the top.
            var top = CirclePoints(radius, height);
            var geometry = new Geometry();
            for (int i = 0; i < bottom.Length; i++)
            {
                int next = (i + 1) % bottom.Length;
                // The side quad between rim points i and next; the modulo closes the loop at the
                // last point.
                geometry.Add(new Geometry.LoopyFace(bottom[i], top[i], top[next], bottom[next]) { Colour = colour });
                // The top and bottom caps are triangle fans to the centre of each rim, wound in
                // opposite orders because they face opposite ways.
                geometry.Add(new Geometry.LoopyFace(top[next], top[i], new WideVector3(0, 0, height), colour));
                geometry.Add(new Geometry.LoopyFace(bottom[i], bottom[next], new WideVector3(), colour));
            }
            geometry.Transform(placement);
            return geometry;
        }

        /// <summary>
        /// Points of a circle about the z axis at height z, anticlockwise seen from above.
        /// </summary>
        internal static WideVector3[] CirclePoints(double radius, double z)
        {
            // The count depends on the radius through PointCount, minus one.
            int count = MiviVan.IFC2x3.IfcConic.PointCount(2 * System.Math.PI, radius) - 1;
            var points = new WideVector3[count];
            for (int i = 0; i < count; i++)
            {
                // Angles run from 0 up to but not including 2π, so the seam point is not repeated.
                // Example: count 4 gives 0, π/2, π and 3π/2, and callers close the loop with a
                // modulo.
                double angle = 2 * System.Math.PI * i / count;
                points[i] = new WideVector3(radius * System.Math.Cos(angle), radius * System.Math.Sin(angle), z);
            }
            return points;
        }
    }
}

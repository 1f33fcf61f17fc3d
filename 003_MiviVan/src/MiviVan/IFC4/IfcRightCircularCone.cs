/*
 * Builds the faces of a cone with its base circle at the local origin and its apex at the given
 * height on the z axis. The rim points come from the cylinder's circle helper. The faces are moved
 * by the placement at the end.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRightCircularCone4)]
    public partial class IfcRightCircularCone : IfcCsgPrimitive3D
    {
        public const string TypeName = "IFCRIGHTCIRCULARCONE";

        private double height;
        private double bottomRadius;

        [ApexResource(320)]
        public double Height { get { return height; } }

        [ApexResource(321)]
        public double BottomRadius { get { return bottomRadius; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            height = GetDouble(this, 1, 0.0);
            bottomRadius = GetDouble(this, 2, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref height);
            ar.SerializeExFloat(ref bottomRadius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var transform = Position.Transform(context);

            return BuildFaceList(
                transform,
                height,
                bottomRadius,
                DiffuseOr(representationDiffuse),
                context);
        }

        /// <summary>
        /// The cone's faces: its base circle at the placement's origin and its sides up to the apex
        /// on the z axis, wound as the viewer winds faces (normals inwards).
        /// </summary>
        internal static Geometry BuildFaceList(in WideMatrix43 placement, double height, double bottomRadius, uint colour, RenderContext context)
        {
            // The rim is the same point set a cylinder of that radius uses, at z = 0.
            var rim = IfcRightCircularCylinder.CirclePoints(bottomRadius, 0);
            var apex = new WideVector3(0, 0, height);
            var geometry = new Geometry();
            for (int i = 0; i < rim.Length; i++)
            {
                var a = rim[i];
                var b = rim[(i + 1) % rim.Length];
                // The side triangle runs b, a, apex, while the base triangle below runs a, b,
                // centre. The two are wound in opposite orders because they face opposite ways. A
                // rim of n points gives 2n triangles.
                geometry.Add(new Geometry.LoopyFace(b, a, apex, colour));
                geometry.Add(new Geometry.LoopyFace(a, b, new WideVector3(), colour));
            }
            // Faces are built in local space and moved by the placement in one step.
            geometry.Transform(placement);
            return geometry;
        }
    }
}

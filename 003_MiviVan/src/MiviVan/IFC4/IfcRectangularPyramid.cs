/*
 * Builds the faces of a rectangular pyramid with the stored X length, Y length and height. The
 * pyramid is laid out in local space with a corner at the origin and is then moved by its
 * placement. The instance method supplies the placement matrix and the colour, and the static
 * method can be called without an entity.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcRectangularPyramid4)]
    public partial class IfcRectangularPyramid : IfcCsgPrimitive3D
    {
        public const string TypeName = "IFCRECTANGULARPYRAMID";

        private double xLength;
        private double yLength;
        private double height;

        [ApexResource(320)]
        public double XLength { get { return xLength; } }

        [ApexResource(321)]
        public double YLength { get { return yLength; } }

        [ApexResource(322)]
        public double Height { get { return height; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            xLength = GetDouble(this, 1, 0.0);
            yLength = GetDouble(this, 2, 0.0);
            height = GetDouble(this, 3, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref xLength);
            ar.SerializeExFloat(ref yLength);
            ar.SerializeExFloat(ref height);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var transform = Position.Transform(context);
            // DiffuseOr chooses the colour handed to the shared static builder.
            return BuildFaceList(transform, xLength, yLength, height, DiffuseOr(representationDiffuse));
        }

        /// <summary>
        /// The pyramid's faces: its base rectangle from the placement's origin along x and y, and
        /// its sides up to the apex over the middle of the base, wound as the viewer winds faces
        /// (normals inwards).
        /// </summary>
        internal static Geometry BuildFaceList(in WideMatrix43 placement, double xLength, double yLength, double height, uint colour)
        {
            // The base corners, in order around the rectangle: origin, +x, +x+y, +y.
            var corners = new[] { new WideVector3(0, 0, 0), new WideVector3(xLength, 0, 0), new WideVector3(xLength, yLength, 0), new WideVector3(0, yLength, 0) };
            var apex = new WideVector3(xLength / 2, yLength / 2, height);
            var geometry = new Geometry { new Geometry.LoopyFace(corners[0], corners[1], corners[2], corners[3]) { Colour = colour } };
            for (int i = 0; i < 4; i++)
                geometry.Add(new Geometry.LoopyFace(corners[(i + 1) % 4], corners[i], apex, colour));
            // All faces are built in local space and moved by the placement in one pass.
            geometry.Transform(placement);
            return geometry;
        }
    }
}

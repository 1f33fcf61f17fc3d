/*
 * A CSG block. Its three edge lengths are read from attributes 1 to 3 and archived as extended
 * floats. When drawn, it becomes six quads spanning the placement origin to (x, y, z), which are
 * then moved by the Position transform. The static builder can be called with any matrix, size and
 * colour.
 */
using Apex;

namespace MiviVan.IFC4
{
    // ENTITY IfcBlock
    // SUBTYPE OF(IfcCsgPrimitive3D);
    //  XLength: IfcPositiveLengthMeasure;
    //  YLength: IfcPositiveLengthMeasure;
    //  ZLength: IfcPositiveLengthMeasure;
    // END_ENTITY;

    [ApexResource(ClassID.IfcBlock4)]
    public class IfcBlock : IfcCsgPrimitive3D
    {
        public const string TypeName = "IFCBLOCK";

        private double xLength;

        [ApexResource(320)]
        public double XLength { get { return xLength; } }

        private double yLength;

        [ApexResource(321)]
        public double YLength { get { return yLength; } }

        private double zLength;

        [ApexResource(322)]
        public double ZLength { get { return zLength; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            // Position 0 is the placement, which is reached as a child through Position, so the
            // lengths start at position 1.
            this.xLength = IfcNode.GetDouble(this, 1);
            this.yLength = IfcNode.GetDouble(this, 2);
            this.zLength = IfcNode.GetDouble(this, 3);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref xLength);
            ar.SerializeExFloat(ref yLength);
            ar.SerializeExFloat(ref zLength);
        }

        public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
        {
            // The block is built in its own local space and placed with this matrix only at the
            // end.
            var matPlacement = Position.Transform(context);

            return BuildFaceList(matPlacement, XLength, YLength, ZLength, DiffuseOr( representationDiffuse));
        }


        /// <summary>
        /// The block's six faces, from the placement's origin along x, y and z, wound as the viewer
        /// winds faces (normals inwards).
        /// </summary>
        internal static Apex.Geometry BuildFaceList(in Apex.WideMatrix43 placement, double x, double y, double z, uint colour)
        {
            // p scales unit-cube corner flags by the edge lengths; for x=2, y=3, z=4, p(1, 0, 1)
            // gives (2, 0, 4).
            Apex.WideVector3 p(double i, double j, double k) => new Apex.WideVector3(i * x, j * y, k * z);
            // The faces in order are z=0, z=z, y=0, y=y, x=0 and x=x, each with its corners listed
            // in the winding the summary describes.
            var faces = new[]
            {
                new Apex.Geometry.LoopyFace(p(1, 0, 0), p(1, 1, 0), p(0, 1, 0), p(0, 0, 0)),
                new Apex.Geometry.LoopyFace(p(0, 1, 1), p(1, 1, 1), p(1, 0, 1), p(0, 0, 1)),
                new Apex.Geometry.LoopyFace(p(0, 0, 1), p(1, 0, 1), p(1, 0, 0), p(0, 0, 0)),
                new Apex.Geometry.LoopyFace(p(1, 1, 0), p(1, 1, 1), p(0, 1, 1), p(0, 1, 0)),
                new Apex.Geometry.LoopyFace(p(0, 1, 0), p(0, 1, 1), p(0, 0, 1), p(0, 0, 0)),
                new Apex.Geometry.LoopyFace(p(1, 0, 1), p(1, 1, 1), p(1, 1, 0), p(1, 0, 0)),
            };
            var geometry = new Apex.Geometry();
            foreach (var face in faces)
            {
                face.Colour = colour;
                geometry.Add(face);
            }
            // Corners are made in block coordinates and moved together here, so all six faces
            // share one transform.
            geometry.Transform(placement);
            return geometry;
        }
    }
}

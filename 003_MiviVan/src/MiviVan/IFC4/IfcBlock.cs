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

        /// <summary>
        /// Attribute 0 is Position, read as a child, so the lengths start at index 1.
        /// </summary>
        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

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

        /// <summary>
        /// Passes the placement frame and the three edge lengths to the shared box builder, with
        /// the representation colour unless the item has its own.
        /// </summary>
        public override Apex.Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, Apex.RenderContext context)
        {
            var matPlacement = Position.Transform(context);

            return BuildFaceList(matPlacement, XLength, YLength, ZLength, DiffuseOr( representationDiffuse));
        }

    }
}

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
            // Height is attribute 1 and radius attribute 2; both default to 0.
            height = GetDouble(this, 1, 0.0);
            radius = GetDouble(this, 2, 0.0);

            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Archive order height then radius must not change.
            ar.SerializeExFloat(ref height);
            ar.SerializeExFloat(ref radius);
        }

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            var cpr = Position;
            var transform = cpr.Transform(context);

            // The tessellation is delegated to the overload that takes the transform and
            // dimensions.
            return BuildFaceList(
                transform,
                height,
                radius,
                DiffuseOr(representationDiffuse),
                context);
        }
    }
}

/*
 * Describes a sphere of the stored radius. Its faces are built by the shared sphere builder, which
 * is given the placement, the colour and the BSP units.
 */
using Apex;

namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcSphere4)]
    public class IfcSphere : IfcCsgPrimitive3D
    {
        public const string TypeName = "IFCSPHERE";

        private double radius;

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

        public override Geometry BuildFaceList(uint representationDiffuse, double scaleGuideline, RenderContext context)
        {
            // The placement is computed on each call and passed straight to the builder.
            return Solids.BuildSphere(Position.Transform(context), DiffuseOr(representationDiffuse), BSPTree.BspUnits, radius);
        }
    }
}

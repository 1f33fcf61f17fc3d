using Apex;

namespace MiviVan.IFC4
{
    /// <summary>
    /// Base for solid primitives placed by a 3D axis placement; all subtypes share the Position
    /// child.
    /// </summary>
    public abstract class IfcCsgPrimitive3D : IfcGeometricRepresentationItem
    {
        //IfcCsgPrimitive3D
        //        SUBTYPE OF (IfcGeometricRepresentationItem);
        //            Position: IfcAxis2Placement3D;
        //        SUPERTYPE OF (ONEOF(IfcBlock, IfcRectangularPyramid, IfcRightCircularCone, IfcRightCircularCylinder, IfcSphere))
        //           DERIVE
        //            Dim: IfcDimensionCount := 3;
        //        END_ENTITY;

        [ApexResource(310)]
        public IfcAxis2Placement3D Position { get { return IfcNode.GetChild<IfcAxis2Placement3D>(this); } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

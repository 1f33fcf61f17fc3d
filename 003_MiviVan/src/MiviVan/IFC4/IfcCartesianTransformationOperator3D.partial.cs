/*
 * A 3D Cartesian transformation operator that adds an optional third axis. The axis is read from
 * attribute 4 on each access and is null when absent, and the archive form is the base's alone.
 */
using Apex;


namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcCartesianTransformationOperator3D4)]
    public class IfcCartesianTransformationOperator3D : IfcCartesianTransformationOperator
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR3D";

        [ApexResource(310)]
        public IfcDirection Axis3 => IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 4) as IfcDirection;

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            IfcNull.SetOptionalValueAsNull<IfcDirection>(this, 4);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
        }
    }
}

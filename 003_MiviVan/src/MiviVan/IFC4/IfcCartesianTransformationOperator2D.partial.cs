/*
 * A 2D Cartesian transformation operator that adds nothing to its base except deferring node
 * compression until the base attributes have been read.
 */
using Apex;


namespace MiviVan.IFC4
{
    [ApexResource(ClassID.IfcCartesianTransformationOperator2D4)]
    public class IfcCartesianTransformationOperator2D : IfcCartesianTransformationOperator
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR2D";

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);

            if (compress)
                CompressSubNodes();
        }
    }
}

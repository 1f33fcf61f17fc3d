/*
 * Adds a second, optional scale to the 2D Cartesian transformation operator. It is read from
 * attribute 4 after the base attributes and written to the archive after the base fields as a
 * nullable extended float.
 */
using System;
using Apex;


namespace MiviVan.IFC4
{
    //IfcCartesianTransformationOperator
    //  SUBTYPE OF IfcGeometricRepresentationItem;
    //  ABSTRACT SUPERTYPE OF (ONEOF(IfcCartesianTransformationOperator2D, IfcCartesianTransformationOperator3D))

    // IfcCartesianTransformationOperator2DnonUniform
    // SUBTYPE OF (IfcCartesianTransformationOperator2D);

    [ApexResource(ClassID.IfcCartesianTransformationOperator2DnonUniform4)]
    public class IfcCartesianTransformationOperator2DnonUniform : IfcCartesianTransformationOperator2D
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR2DNONUNIFORM";

        private Nullable<double> scale2;

        /// <summary>
        /// Overriding the base property lets callers holding the base type see the stored second
        /// scale.
        /// </summary>
        [ApexResource(310)]
        public override Nullable<double> Scale2 { get { return scale2; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            base.AssignAttributes(parent, context, false);
            // Position 4 follows the base operator's four attributes (Axis1, Axis2, LocalOrigin,
            // Scale); when it is absent, Scale2 is null.
            this.scale2 = IfcNode.GetOptionalDouble(this, 4);
            if (compress)
                IfcNode.CompressSubNodes(this);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            ar.SerializeExFloat(ref scale2);
        }
    }
}

/*
 * Adds optional second and third scales to the 3D Cartesian transformation operator. They are read
 * from attributes 5 and 6 after the base attributes and written after the base fields as nullable
 * extended floats, Scale2 first.
 */
using System;
using Apex;

namespace MiviVan.IFC4
{
    //IfcCartesianTransformationOperator
    //  SUBTYPE OF IfcGeometricRepresentationItem;
    //  ABSTRACT SUPERTYPE OF (ONEOF(IfcCartesianTransformationOperator2D, IfcCartesianTransformationOperator3D))

    // IfcCartesianTransformationOperator3DnonUniform
    // SUBTYPE OF (IfcCartesianTransformationOperator3D);

    [ApexResource(ClassID.IfcCartesianTransformationOperator3DnonUniform4)]
    public class IfcCartesianTransformationOperator3DnonUniform : IfcCartesianTransformationOperator3D
    {
        public const string TypeName = "IFCCARTESIANTRANSFORMATIONOPERATOR3DNONUNIFORM";

        private Nullable<double> scale2;

        [ApexResource(320)]
        public override Nullable<double> Scale2 { get { return scale2; } }

        private Nullable<double> scale3;

        [ApexResource(321)]
        public override Nullable<double> Scale3 { get { return scale3; } }

        public override void AssignAttributes(IfcNode parent, AssignContext context, bool compress)
        {
            // This method does no compression of its own, whatever compress is.
            base.AssignAttributes(parent, context, false);

            // Positions 5 and 6 follow the five base attributes (Axis1, Axis2, LocalOrigin, Scale,
            // Axis3); an absent value leaves that scale null.
            this.scale2 = IfcNode.GetOptionalDouble(this, 5);
            this.scale3 = IfcNode.GetOptionalDouble(this, 6);
        }

        public override void Serialize(Archive ar)
        {
            base.Serialize(ar);
            // Scale2 must be written before Scale3, because both reading and writing use this
            // order.
            ar.SerializeExFloat(ref scale2);
            ar.SerializeExFloat(ref scale3);
        }
    }
}
